using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Torsavex.Licensing;

/// <summary>
///     Reads the license documents that <see cref="XmlLicenseBuilder"/> writes: the licenses, the signature
///     provider named in the signature block and the signature itself.
/// </summary>
internal sealed class XmlLicenseReader
{
    private readonly IRestrictionFactory _restrictionFactory;
    private readonly List<XmlLicense> _licenses = new List<XmlLicense>();
    private ISignatureProvider _signatureProvider;
    private byte[] _signature;

    public XmlLicenseReader(IRestrictionFactory restrictionFactory)
    {
        if (restrictionFactory == null)
        {
            throw new ArgumentNullException("restrictionFactory");
        }
        _restrictionFactory = restrictionFactory;
    }

    public IList<XmlLicense> Licenses
    {
        get { return _licenses; }
    }

    public ISignatureProvider SignatureProvider
    {
        get { return _signatureProvider; }
    }

    public byte[] Signature
    {
        get { return _signature; }
    }

    public void Parse(string xml)
    {
        XDocument doc = XDocument.Parse(xml);
        _licenses.Clear();
        foreach (XElement element in doc.Root.Elements("license"))
        {
            _licenses.Add(ReadLicense(element));
        }
        XElement signature = doc.Root.Element("signature");
        if (signature != null)
        {
            ReadSignature(signature);
        }
    }

    private XmlLicense ReadLicense(XElement element)
    {
        XmlLicense license = new XmlLicense(element);
        license.Id = (string)element.Attribute("id");
        license.Type = (string)element.Attribute("type");
        license.IssueDate = ReadDate(element.Attribute("issueDate"));
        license.ExpireDate = ReadDate(element.Attribute("expiryDate"));
        foreach (XElement assembly in element.Elements("trial"))
        {
            AssemblyIdentity data = new AssemblyIdentity((string)assembly.Attribute("name"), (string)assembly.Attribute("version"));
            data.Culture = (string)assembly.Attribute("beginDate");
            data.PublicKeyToken = (string)assembly.Attribute("endDate");
            license.Assemblies.Add(data.Serialized);
        }
        XElement xmlLicensee = element.Element("licensee");
        if (xmlLicensee != null)
        {
            Licensee owner = new Licensee();
            owner.Id = (string)xmlLicensee.Attribute("id") ?? string.Empty;
            owner.Name = (string)xmlLicensee.Attribute("name") ?? string.Empty;
            owner.Url = (string)xmlLicensee.Attribute("url") ?? string.Empty;
            owner.Company = (string)xmlLicensee.Attribute("company") ?? string.Empty;
            owner.ContactInfo = (string)xmlLicensee.Attribute("contactInfo") ?? string.Empty;
            owner.Data = ReadBytes(xmlLicensee.Element("data"));
            license.Licensee = owner;
        }
        XElement xmlProduct = element.Element("product");
        if (xmlProduct != null)
        {
            Product product = new Product();
            product.Id = (string)xmlProduct.Attribute("id") ?? string.Empty;
            product.Name = (string)xmlProduct.Attribute("name") ?? string.Empty;
            product.Version = (string)xmlProduct.Attribute("version") ?? string.Empty;
            product.Url = (string)xmlProduct.Attribute("url") ?? string.Empty;
            product.Copyright = (string)xmlProduct.Attribute("copyright") ?? string.Empty;
            product.Description = (string)xmlProduct.Element("description") ?? string.Empty;
            license.Product = product;
        }
        foreach (XElement component in element.Elements("components").Elements("component"))
        {
            license.Components.Add(component.Value);
        }
        XNamespace nsTorsavex = XNamespace.Get("urn:Torsavex.Licensing");
        foreach (XElement xmlRestriction in element.Elements("restrictions").Elements("restriction"))
        {
            Restriction restriction = ReadRestriction(xmlRestriction, (string)xmlRestriction.Attribute(nsTorsavex + "type"));
            if (restriction != null)
            {
                license.Restrictions.Add(restriction);
            }
        }
        foreach (XElement xmlFeature in element.Elements("features").Elements("feature"))
        {
            Feature feature = new Feature((string)xmlFeature.Attribute("name"));
            feature.Id = (string)xmlFeature.Attribute("id") ?? string.Empty;
            feature.ExpireDate = ReadDate(xmlFeature.Attribute("expiryDate"));
            feature.Description = (string)xmlFeature.Element("description") ?? string.Empty;
            feature.Key = ReadBytes(xmlFeature.Element("key"));
            feature.Data = ReadBytes(xmlFeature.Element("data"));
            license.Features.Add(feature);
        }
        foreach (XElement xmlField in element.Elements("fields").Elements("field"))
        {
            Field field = new Field((string)xmlField.Attribute("name"), ReadBytes(xmlField));
            field.Id = (string)xmlField.Attribute("id") ?? string.Empty;
            license.Fields.Add(field);
        }
        return license;
    }

    private Restriction ReadRestriction(XElement element, string type)
    {
        Restriction restriction = _restrictionFactory.CreateRestriction(type);
        if (restriction == null)
        {
            return null;
        }
        IXmlSerializable serializable = restriction as IXmlSerializable;
        if (serializable == null)
        {
            serializable = RestrictionSerializer.CreateSerializer(restriction);
        }
        if (serializable != null)
        {
            using (XmlReader reader = element.CreateReader())
            {
                serializable.ReadXml(reader);
            }
        }
        restriction.Id = (string)element.Attribute("id") ?? string.Empty;
        restriction.ExpireDate = ReadDate(element.Attribute("expiryDate"));
        return restriction;
    }

    private void ReadSignature(XElement element)
    {
        string algorithm = (string)element.Element("algorithm").Attribute("name");
        if (algorithm == LiteralDecoder.DecodeLiteral("", 60759))
        {
            _signatureProvider = new RSASignature();
        }
        else if (algorithm == "ECDSA")
        {
            _signatureProvider = new ECDsaSignature();
        }
        else
        {
            throw new NotSupportedException(String.Format("The signature algorithm \"{0}\" is not supported.", algorithm));
        }
        using (XmlReader reader = element.CreateReader())
        {
            ((IXmlSerializable)_signatureProvider).ReadXml(reader);
        }
        _signature = ReadBytes(element.Element("data"));
    }

    private static DateTime? ReadDate(XAttribute attribute)
    {
        if (attribute == null)
        {
            return null;
        }
        return XmlConvert.ToDateTimeOffset(attribute.Value).LocalDateTime;
    }

    private static byte[] ReadBytes(XElement element)
    {
        if (element == null)
        {
            return new byte[0];
        }
        return Convert.FromBase64String(element.Value);
    }
}
