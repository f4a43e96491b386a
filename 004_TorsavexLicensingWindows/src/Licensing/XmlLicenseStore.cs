/*
 * Turns an XML license document into XmlLicense objects and, when a licensing element is present,
 * sets up the signature provider and public key used with them. Load parses the text, and
 * ParseDocument then rebuilds the license list from each direct license child of the root, with
 * one Read helper per section of a license. ReadSettings runs last and only when the root has a
 * licensing element, so SignatureProvider and PublicKey can keep values from an earlier Load.
 * Restrictions are built by the injected factory and then filled from their own XML.
 */
using System.Xml.Serialization;
using Torsavex.Licensing;
using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;



/// <summary>
/// Holds the parsed licenses in one list that is cleared and refilled on each Load, plus the
/// settings taken from the licensing element.
/// </summary>
internal sealed class XmlLicenseStore : LicenseSourceBase

{
    private ISignatureProvider signatureProvider;
    private List<XmlLicense> licenses;
    private Byte[] publicKey;
    private IRestrictionFactory restrictionFactory;
    private XDocument document;
    public ISignatureProvider SignatureProvider { get { return signatureProvider; } }
    public Byte[] PublicKey { get { return publicKey; } }
    public XmlLicenseStore(IRestrictionFactory factory)
    {
        if (factory == null)
            throw new ArgumentNullException("null");
        licenses = new List<XmlLicense>();
        restrictionFactory = factory;
    }
    public IList<XmlLicense> Licenses { get { return licenses; } }
    IEnumerable<ILicense> LicenseSourceBase.Licenses { get { return licenses; } }
    /// <summary>
    /// The document field is assigned only after ParseDocument returns, so a parse or read
    /// exception leaves the previously stored document in place.
    /// </summary>
    public void Load(String xml)
    {
        XDocument parsed = XDocument.Parse(xml, LoadOptions.PreserveWhitespace);
        ParseDocument(parsed);
        document = parsed;
    }
    /// <summary>
    /// Licenses are read before settings. A document with no licensing element, or no setting
    /// inside it, leaves signatureProvider and publicKey as they were.
    /// </summary>
    private void ParseDocument(XDocument source)
    {
        licenses.Clear();
        foreach (XElement licenseElement in source.Root.Elements("license"))
        {
            XmlLicense license = ReadLicense(licenseElement);
            licenses.Add(license);
        }
        XElement licensing;
        if ((object)(licensing = GetLicensingElement(source.Root)) == null)
            return;
        ReadSettings(licensing);
    }
    /// <summary>
    /// The XmlLicense keeps its source element. Missing id and type attributes become empty strings
    /// rather than null.
    /// </summary>
    private XmlLicense ReadLicense(XElement element)
    {
        var license = new XmlLicense(element);
        license.Id = XmlValueReader.ReadString(element, "id", "");
        license.Type = XmlValueReader.ReadString(element, "type", "");
        license.IssueDate = ReadLicenseDate(element, "issueDate");
        license.ExpireDate = ReadLicenseDate(element, "expireDate");
        ReadLicensee(element, license);
        ReadProduct(element, license);
        ReadAssemblies(element, license.Assemblies);
        ReadComponents(element, license.Components);
        ReadRestrictions(element, license.Restrictions);
        ReadFeatures(element, license.Features);
        ReadFields(element, license.Fields);
        return license;
    }
    /// <summary>
    /// A license without a licensee element keeps whatever Licensee the XmlLicense starts with.
    /// Only data is read as text, while the other values are read by name with an empty-string
    /// default.
    /// </summary>
    private void ReadLicensee(XElement element, XmlLicense license)
    {
        XElement licenseeElement = element.Element("licensee");
        if (licenseeElement == null)
            return;
        var licensee = new Licensee();
        licensee.Id = XmlValueReader.ReadString(licenseeElement, "id", "");
        licensee.Name = XmlValueReader.ReadString(licenseeElement, "name", "");
        licensee.Company = XmlValueReader.ReadString(licenseeElement, "company", "");
        licensee.Url = XmlValueReader.ReadString(licenseeElement, "url", "");
        licensee.ContactInfo = XmlValueReader.ReadString(licenseeElement, "contactInfo", "");
        licensee.Data = XmlValueReader.ReadText(licenseeElement, "data");
        license.Licensee = licensee;
    }
    /// <summary>
    /// Like ReadLicensee, this assigns Product only when a product element exists. Description is
    /// read without a default, unlike the other values here.
    /// </summary>
    private void ReadProduct(XElement element, XmlLicense license)
    {
        XElement productElement = element.Element("product");
        if (productElement == null)
            return;
        var product = new Product();
        product.Id = XmlValueReader.ReadString(productElement, "id", "");
        product.Name = XmlValueReader.ReadString(productElement, "name", "");
        product.Version = XmlValueReader.ReadString(productElement, "version", "");
        product.Url = XmlValueReader.ReadString(productElement, "url", "");
        product.Copyright = XmlValueReader.ReadString(productElement, "copyright", "");
        product.Description = XmlValueReader.ReadString(productElement, "description");
        license.Product = product;
    }
    private DateTime? ReadLicenseDate(XElement element, String name)
    {
        DateTime? a = XmlValueReader.ReadDate(element, name);
        String o = "You updo not have a valid update license or maintenance agreement. Please contact the author";
        if (a.HasValue)
        {
            if (DateTime.Now > a.Value.AddDays(30.0))
                throw new TorsavexLicenseException(o + ".");
        }
        return a;
    }
    /// <summary>
    /// Descendants collects assembly elements at any depth under the license, not only inside one
    /// container element. Each one is stored as the string form of an AssemblyIdentity, whose
    /// token, culture and version default to null when absent.
    /// </summary>
    private void ReadAssemblies(XElement element, ICollection<String> assemblies)
    {
        foreach (XElement cf in element.Descendants("assembly"))
        {
            AssemblyIdentity o = new AssemblyIdentity();
            o.PublicKeyToken = XmlValueReader.ReadString(cf, "publicKeyToken", null);
            o.Name = XmlValueReader.ReadString(cf, "name", "");
            o.Culture = XmlValueReader.ReadString(cf, "culture", null);
            o.Version = XmlValueReader.ReadString(cf, "version", null);
            assemblies.Add(o.ToString());
        }
    }
    /// <summary>
    /// Every direct child of components contributes its text value, whatever the child's element
    /// name.
    /// </summary>
    private void ReadComponents(XElement element, ICollection<String> components)
    {
        XElement componentsElement = element.Element("components");
        if (componentsElement == null)
            return;
        foreach (XElement component in componentsElement.Elements())
        {
            if (component.Value != null)
                components.Add(component.Value);
        }
    }
    /// <summary>
    /// Each restriction element must carry an xsi:type attribute, whose value selects the
    /// restriction type from the factory. A null result from CreateRestriction skips that element,
    /// so it never reaches the collection.
    /// </summary>
    private void ReadRestrictions(XElement element, ICollection<Restriction> restrictions)
    {
        XElement cf = element.Element("restrictions");
        if (cf == null)
            return;
        foreach (XElement a in cf.Descendants("restriction"))
        {
            XAttribute by = a.Attribute(a.GetNamespaceOfPrefix("xsi") + "type");
            Restriction ce = CreateRestriction(a, by.Value);
            if (ce == null)
                continue;
            ce.Id = XmlValueReader.ReadString(a, "id", "");
            ce.ExpireDate = XmlValueReader.ReadDate(a, "expireDate");
            restrictions.Add(ce);
        }
    }
    /// <summary>
    /// A field must have a non-empty name, and the first nameless field aborts the whole Load with
    /// an InvalidOperationException.
    /// </summary>
    private void ReadFields(XElement element, ICollection<Field> fields)
    {
        XElement fieldsElement = element.Element("fields");
        if (fieldsElement == null)
            return;
        foreach (XElement fieldElement in fieldsElement.Elements())
        {
            String name = XmlValueReader.ReadString(fieldElement, "name", "");
            if (String.IsNullOrEmpty(name))
                throw new InvalidOperationException("A 'Field' with an empty name value was detected. This is not allowed.");
            var field = new Field(name, XmlValueReader.ReadString(fieldElement));
            field.Id = XmlValueReader.ReadString(fieldElement, "id", "");
            fields.Add(field);
        }
    }
    /// <summary>
    /// Feature names follow the same rule as field names. The key and data values are read as text,
    /// while id, expireDate and description are read by name.
    /// </summary>
    private void ReadFeatures(XElement element, ICollection<Feature> features)
    {
        XElement featuresElement = element.Element("features");
        if (featuresElement == null)
            return;
        foreach (XElement featureElement in featuresElement.Elements())
        {
            String name = XmlValueReader.ReadString(featureElement, "name", "");
            if (String.IsNullOrEmpty(name))
                throw new InvalidOperationException("Attempted to read a Feature from the license, but found a feature with no name.");
            var feature = new Feature(name);
            feature.Id = XmlValueReader.ReadString(featureElement, "id", "");
            feature.ExpireDate = XmlValueReader.ReadDate(featureElement, "expireDate");
            feature.Description = XmlValueReader.ReadString(featureElement, "description");
            feature.Data = XmlValueReader.ReadText(featureElement, "data");
            feature.Key = XmlValueReader.ReadText(featureElement, "key");
            features.Add(feature);
        }
    }
    /// <summary>
    /// The restriction is filled from XML by itself when it implements IXmlSerializable, and
    /// otherwise by the serializer that RestrictionXmlSerializer builds for it. If neither is
    /// available, it is returned as the factory created it.
    /// </summary>
    private Restriction CreateRestriction(XElement element, String type)
    {
        Restriction by = restrictionFactory.CreateRestriction(type);
        System.Xml.Serialization.IXmlSerializable o = by as IXmlSerializable;
        if (o == null)
            o = RestrictionXmlSerializer.CreateXmlSerializer(by);
        if (o != null)
        {
            using (var reader = element.CreateReader())
                o.ReadXml(reader);
        }
        return by;
    }
    /// <summary>
    /// A null root yields null, which ParseDocument treats the same as a missing licensing element.
    /// </summary>
    private static XElement GetLicensingElement(XElement root)
    {
        if (root == null)
            return null;
        return root.Element("licensing");
    }
    /// <summary>
    /// Only the first setting element counts, and its name attribute picks the algorithm. The
    /// provider then reads the whole licensing element, not just the setting. The key is read only
    /// when a setting exists, and Convert.FromBase64String throws FormatException on text that is
    /// not valid Base64.
    /// </summary>
    private void ReadSettings(XElement licensing)
    {
        XElement cf = licensing.Element("setting");
        if (cf == null)
            return;
        String a = XmlValueReader.ReadString(cf, "name", "");
        signatureProvider = CreateSignatureProvider(a);
        using (XmlReader ce = licensing.CreateReader())
            ReadSignature(signatureProvider, ce);
        XElement key = licensing.Element("key");
        if (key != null)
        {
            publicKey = Convert.FromBase64String(key.Value);
        }
    }
    /// <summary>
    /// The match is case-insensitive, so "RSA" and "Rsa" both give RSASignature. An empty or
    /// missing name throws NotSupportedException.
    /// </summary>
    private ISignatureProvider CreateSignatureProvider(String method)
    {
        if ("ecdsa".Equals(method, StringComparison.OrdinalIgnoreCase))
            return new ECDsaSignature();
        if ("rsa".Equals(method, StringComparison.OrdinalIgnoreCase))
            return new RSASignature();
        throw new NotSupportedException(String.Format("The provided signature method (\"{0}\") is not supported", method));
    }
    /// <summary>
    /// A provider that does not implement IXmlSerializable is left unconfigured, and no error is
    /// raised.
    /// </summary>
    private static void ReadSignature(ISignatureProvider provider, XmlReader reader)
    {
        IXmlSerializable o = provider as IXmlSerializable;
        if (o != null)
            o.ReadXml(reader);
    }
}
