namespace Torsavex.Licensing.Properties
{
    /// <summary>
    /// The texts of the library's argument and state errors.
    /// </summary>
    internal static class Resources
    {
        public const string XmlIsNull = "xml";
        public const string TypeIsNull = "type";
        public const string LicenseIsNull = "license";
        public const string ArgumentNullException_Signer = "signer";
        public const string ArgumentNullException_License = "license";
        public const string ArgumentNullException_Xml = "xml";
        public const string ArgumentNullException_Stream = "stream";
        public const string ArgumentNullException_AnyPath = "path";
        public const string InvalidOperationException_CantFindSigner = "No signature provider was given to sign or verify the licenses.";
    }
}
