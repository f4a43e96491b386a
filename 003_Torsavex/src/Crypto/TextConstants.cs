/*
 * Builds a family of EncodedText values by appending looked-up resource strings to earlier ones,
 * so most values extend a shared stem. ConstantText01 is the root: ConstantText02 to 05, 06 and 28
 * each append one suffix to it, 07 to 27 append one to 06, and 29 to 32 append one to 28. Field
 * initializers set 01 to 05 first, then the static constructor assigns the rest in an order where
 * every stem exists before it is extended.
 */
#pragma warning disable 1591

/// <summary>
/// Sealed with a private constructor, so it is never instantiated and is used only through its
/// static fields.
/// </summary>
sealed class TextConstants {
    public static readonly EncodedText ConstantText01 = new EncodedText(StringResources.LookupString(17839));
    /// <summary>
    /// Relies on ConstantText01 being declared and initialized above it; static field initializers
    /// run in textual order, so moving this line above ConstantText01 would concatenate a null
    /// field.
    /// </summary>
    public static readonly EncodedText ConstantText02 = new EncodedText(string.Concat(ConstantText01, StringResources.LookupString(28293)));
    public static readonly EncodedText ConstantText03 = new EncodedText(string.Concat(ConstantText01, StringResources.LookupString(28288)));
    public static readonly EncodedText ConstantText04 = new EncodedText(string.Concat(ConstantText01, StringResources.LookupString(28351)));
    public static readonly EncodedText ConstantText05 = new EncodedText(string.Concat(ConstantText01, StringResources.LookupString(17812)));
    /// <summary>
    /// Declared without initializers so that the static constructor sets them; C# runs the
    /// initializers of ConstantText01 to 05 before the constructor body, so ConstantText01 is ready
    /// there.
    /// </summary>
    public static readonly EncodedText ConstantText06;
    public static readonly EncodedText ConstantText07;
    public static readonly EncodedText ConstantText08;
    public static readonly EncodedText ConstantText09;
    public static readonly EncodedText ConstantText10;
    public static readonly EncodedText ConstantText11;
    public static readonly EncodedText ConstantText12;
    public static readonly EncodedText ConstantText13;
    public static readonly EncodedText ConstantText14;
    public static readonly EncodedText ConstantText15;
    public static readonly EncodedText ConstantText16;
    public static readonly EncodedText ConstantText17;
    public static readonly EncodedText ConstantText18;
    public static readonly EncodedText ConstantText19;
    public static readonly EncodedText ConstantText20;
    public static readonly EncodedText ConstantText21;
    public static readonly EncodedText ConstantText22;
    public static readonly EncodedText ConstantText23;
    public static readonly EncodedText ConstantText24;
    public static readonly EncodedText ConstantText25;
    public static readonly EncodedText ConstantText26;
    public static readonly EncodedText ConstantText27;
    public static readonly EncodedText ConstantText28;
    public static readonly EncodedText ConstantText29;
    public static readonly EncodedText ConstantText30;
    public static readonly EncodedText ConstantText31;
    public static readonly EncodedText ConstantText32;

    private TextConstants() {
    }

    static TextConstants() {
        // Must stay first in the constructor: each of ConstantText07 to 27 reads ConstantText06,
        // so assigning it later would leave them built on a null stem.
        ConstantText06 = new EncodedText(string.Concat(ConstantText01, StringResources.LookupString(1429)));
        // Appends id 1429 a second time, since ConstantText06 already ends with it; the result is
        // ConstantText01's text followed by the string for 1429 twice.
        ConstantText07 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(1429)));
        ConstantText08 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(1426)));
        ConstantText09 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(1503)));
        ConstantText10 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(1497)));
        ConstantText11 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(1500)));
        ConstantText12 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(1456)));
        ConstantText13 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(1466)));
        ConstantText14 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(17796)));
        ConstantText15 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(18166)));
        ConstantText16 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(18170)));
        ConstantText17 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(18118)));
        ConstantText18 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(18122)));
        ConstantText19 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(18134)));
        ConstantText20 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(18162)));
        ConstantText21 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(17792)));
        ConstantText22 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(17823)));
        ConstantText23 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(17819)));
        ConstantText24 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(17804)));
        ConstantText25 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(17800)));
        ConstantText26 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(17852)));
        ConstantText27 = new EncodedText(string.Concat(ConstantText06, StringResources.LookupString(17848)));
        // Starts a second stem from ConstantText01 with id 1503, the same suffix ConstantText09
        // appends to ConstantText06, and it must precede ConstantText29 to 32, which extend it.
        ConstantText28 = new EncodedText(string.Concat(ConstantText01, StringResources.LookupString(1503)));
        // Suffix ids 1429, 1426, 1503 and 1497 repeat those used for ConstantText07 to 10, so
        // ConstantText29 to 32 mirror that run with ConstantText28 as the stem; ConstantText31,
        // for example, is ConstantText01 followed by the string for 1503 twice.
        ConstantText29 = new EncodedText(string.Concat(ConstantText28, StringResources.LookupString(1429)));
        ConstantText30 = new EncodedText(string.Concat(ConstantText28, StringResources.LookupString(1426)));
        ConstantText31 = new EncodedText(string.Concat(ConstantText28, StringResources.LookupString(1503)));
        ConstantText32 = new EncodedText(string.Concat(ConstantText28, StringResources.LookupString(1497)));
    }
}
