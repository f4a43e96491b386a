namespace Torsavex.Licensing
{
    /// <summary>
    /// The element and attribute names of the XML license document, shared by the writer (XmlLicenseBuilder)
    /// and the reader (LicenseManager).
    /// </summary>
    public partial class XmlLicenseManager
    {
        internal static readonly string TagLicenses = "Licenses";
        internal static readonly string DefaultNamespacePrefix = "xsi";
        internal static readonly string Namespace = StringResources.LookupString(13735);
        internal static readonly string TagLicense = StringResources.LookupString(13712);
        internal static readonly string AttributeId = StringResources.LookupString(13720);
        internal static readonly string AttributeIssueDate = StringResources.LookupString(13669);
        internal static readonly string AttributeExpiryDate = StringResources.LookupString(13675);
        internal static readonly string AttributeFormat = StringResources.LookupString(13300);
        internal static readonly string AttributeName = StringResources.LookupString(13311);
        internal static readonly string AttributeVersion = StringResources.LookupString(14295);
        internal static readonly string AttributeUrl = StringResources.LookupString(13610);
        internal static readonly string AttributeCompany = StringResources.LookupString(13622);
        internal static readonly string AttributeContactInfo = StringResources.LookupString(13630);
        internal static readonly string AttributeCopyright = StringResources.LookupString(13578);
        internal static readonly string TagAssemblyName = StringResources.LookupString(13643);
        internal static readonly string TagLicensee = StringResources.LookupString(13603);
        internal static readonly string TagLicenseeData = StringResources.LookupString(13811);
        internal static readonly string TagProduct = StringResources.LookupString(13570);
        internal static readonly string TagProductDescription = StringResources.LookupString(13584);
        internal static readonly string TagComponent = StringResources.LookupString(13540);
        internal static readonly string TagComponentName = "Component";
        internal static readonly string TagCustoms = StringResources.LookupString(13567);
        internal static readonly string TagCustom = StringResources.LookupString(13866);
        internal static readonly string TagFeatures = StringResources.LookupString(13506);
        internal static readonly string TagFeature = "Feature";
        internal static readonly string TagFeatureKey = StringResources.LookupString(13521);
        internal static readonly string TagFields = StringResources.LookupString(13533);
        internal static readonly string TagField = "Field";
        internal static readonly string TagSignature = StringResources.LookupString(13818);
        internal static readonly string TagSignatureMethod = StringResources.LookupString(13760);
        internal static readonly string TagSignatureValue = StringResources.LookupString(13782);

        /// <summary>
        /// The license type every license of this evaluation build is written with.
        /// </summary>
        internal static readonly string format = "Evaluation";
    }
}
