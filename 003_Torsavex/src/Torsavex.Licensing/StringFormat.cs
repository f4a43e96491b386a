namespace Torsavex.Licensing
{
    /// <summary>
    /// The text format of a serial: Base32, or the shorter Ascii85 text.
    /// </summary>
    public enum StringFormat
    {
        Base32,
        FormattedString
    }
}
