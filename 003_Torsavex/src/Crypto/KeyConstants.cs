/*
 * Holds twenty-one shared EncodedText values, each built once from the string that
 * StringResources.LookupString returns for a fixed numeric id. Callers read them through static
 * fields, not instances. The fields are set in declaration order when the type is first used, and
 * none of them reads another.
 */
#pragma warning disable 1591

/// <summary>
/// Marked abstract with only a protected constructor, so it cannot be created directly; callers use
/// the static fields, and a derived class can reach them too.
/// </summary>
abstract class KeyConstants {
    public static readonly EncodedText KeyText01 = new EncodedText(StringResources.LookupString(17767));
    public static readonly EncodedText KeyText02 = new EncodedText(StringResources.LookupString(17653));
    public static readonly EncodedText KeyText03 = new EncodedText(StringResources.LookupString(17636));
    public static readonly EncodedText KeyText04 = new EncodedText(StringResources.LookupString(17702));
    public static readonly EncodedText KeyText05 = new EncodedText(StringResources.LookupString(17572));
    public static readonly EncodedText KeyText06 = new EncodedText(StringResources.LookupString(17556));
    public static readonly EncodedText KeyText07 = new EncodedText(StringResources.LookupString(17621));
    public static readonly EncodedText KeyText08 = new EncodedText(StringResources.LookupString(17751));
    public static readonly EncodedText KeyText09 = new EncodedText(StringResources.LookupString(17670));
    public static readonly EncodedText KeyText10 = new EncodedText(StringResources.LookupString(17606));
    public static readonly EncodedText KeyText11 = new EncodedText(StringResources.LookupString(17476));
    public static readonly EncodedText KeyText12 = new EncodedText(StringResources.LookupString(17590));
    public static readonly EncodedText KeyText13 = new EncodedText(StringResources.LookupString(17685));
    public static readonly EncodedText KeyText14 = new EncodedText(StringResources.LookupString(17769));
    public static readonly EncodedText KeyText15 = new EncodedText(StringResources.LookupString(17541));
    public static readonly EncodedText KeyText16 = new EncodedText(StringResources.LookupString(17510));
    public static readonly EncodedText KeyText17 = new EncodedText(StringResources.LookupString(17784));
    public static readonly EncodedText KeyText18 = new EncodedText(StringResources.LookupString(17525));
    public static readonly EncodedText KeyText19 = new EncodedText(StringResources.LookupString(17719));
    /// <summary>
    /// Passes the same id as KeyText18, and KeyText21 repeats KeyText19's id, so each pair is built
    /// from the same looked-up string.
    /// </summary>
    public static readonly EncodedText KeyText20 = new EncodedText(StringResources.LookupString(17525));
    public static readonly EncodedText KeyText21 = new EncodedText(StringResources.LookupString(17719));

    protected KeyConstants() {
    }
}
