/*
 * Parses a license XML string into XmlLicense objects and the signature that accompanies them.
 * ProcessLicenseData parses the text. ReadLicenses then clears the list and builds one XmlLicense
 * per license element through ReadLicense and its Process helpers. Last, it reads the root's
 * signature child, if present, into a provider object and raw signature bytes. Restrictions come
 * from the injected IRestrictionFactory and are filled from their own XML through
 * IXmlSerializable. Any exception from a helper, such as the date check or a nameless field, stops
 * the whole read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Torsavex.Licensing;

/// <summary>
/// Holds the results of the most recent ProcessLicenseData call; before that call Licenses is empty
/// and Signature and SignatureData are null.
/// </summary>
internal sealed class LicenseManager : ILicenseContainer
{
    /// <summary>
    /// Set only when a signature node with a provider child is found; created by
    /// CreateSignatureProvider, then filled from the signature element's XML.
    /// </summary>
    private ISignatureProvider _signature;
    private List<XmlLicense> _licenses;
    /// <summary>
    /// Base64-decoded text of the signature value element; stays unchanged when that element is
    /// absent.
    /// </summary>
    private byte[] _signatureData;
    private IRestrictionFactory _restrictionFactory;
    /// <summary>
    /// Assigned only after ReadLicenses returns without throwing.
    /// </summary>
    private XDocument _document;

    public ISignatureProvider Signature
    {
        get { return _signature; }
    }

    public byte[] SignatureData
    {
        get { return _signatureData; }
    }

    public LicenseManager(IRestrictionFactory restrictionFactory)
    {
        if (restrictionFactory == null)
            throw new ArgumentNullException(StringResources.LookupString(13500));

        _licenses = new List<XmlLicense>();
        _restrictionFactory = restrictionFactory;
    }

    public IList<XmlLicense> Licenses
    {
        // Returns the live list, so callers can change it directly and see it replaced by the next
        // ProcessLicenseData call.
        get { return _licenses; }
    }

    IEnumerable<ILicense> ILicenseContainer.AllLicenses
    {
        // The same list, exposed through the interface as ILicense items.
        get { return _licenses; }
    }

    public void ProcessLicenseData(string licenseData)
    {
        // PreserveWhitespace keeps the text as given, including whitespace between elements;
        // malformed XML throws XmlException here, before any state changes.
        XDocument document = XDocument.Parse(licenseData, LoadOptions.PreserveWhitespace);
        ReadLicenses(document);

        // Stored after ReadLicenses, so a read that throws leaves the previous document in place,
        // although the license list will already have been cleared and possibly partly refilled.
        _document = document;
    }

    void ReadLicenses(XDocument licenseData)
    {
        // Clearing first makes each call replace earlier results rather than append to them.
        _licenses.Clear();

        // Descendants matches license elements at any depth, not only children of the root, in
        // document order.
        foreach (XElement licenseElement in licenseData.Descendants(StringResources.LookupString(13712)))
        {
            XmlLicense license = ReadLicense(licenseElement);
            _licenses.Add(license);
        }

        // Unlike licenses, the signature is looked up only as a direct child of the root.
        XElement signatureNode = GetSignatureNode(licenseData.Root);

        if (signatureNode == null)
            return;

        ProcessSignatureNode(signatureNode);
    }

    /// <summary>
    /// Reads one license element and returns all its data in a <see cref="XmlLicense"/> object.
    /// </summary>
    XmlLicense ReadLicense(XElement licenseElement)
    {
        // The license keeps its source element; every helper below reads from that same element
        // and writes into this object or its collections.
        XmlLicense license = new XmlLicense(licenseElement);
        XElement licenseNode = licenseElement;

        ProcessLicenseNodeAttributes(licenseNode, license);

        ProcessLicenseeNode(licenseNode, license);
        ProcessProductNode(licenseNode, license);

        ProcessAssemblyNodes(licenseNode, license.Assemblies);
        ProcessComponentNodes(licenseNode, license.Components);

        ProcessRestrictionsNode(licenseNode, license.Restrictions);
        ProcessFeaturesNode(licenseNode, license.Features);
        ProcessFieldsNode(licenseNode, license.Fields);

        return license;
    }

    #region Processing methods

    /// <summary>
    /// Process license Id, Type, IssueDate and ExpireDate
    /// </summary>
    void ProcessLicenseNodeAttributes(XElement licenseNode, XmlLicense license)
    {
        license.Id = XmlExtensions.GetAttributeValue(licenseNode, StringResources.LookupString(13720), "");
        license.Type = XmlExtensions.GetAttributeValue(licenseNode, StringResources.LookupString(13300), "");
        // Both dates pass through the same expiry check, so either one lying more than 30 days in
        // the past throws.
        license.IssueDate = ResolveTrialExpirationDate(licenseNode, StringResources.LookupString(13669));
        license.ExpireDate = ResolveTrialExpirationDate(licenseNode, StringResources.LookupString(13675));
    }

    /// <summary>
    /// Process license Licensee
    /// </summary>
    void ProcessLicenseeNode(XElement licenseNode, XmlLicense license)
    {
        XElement licenseeNode = licenseNode.Element(StringResources.LookupString(13603));
        // Without this child the Licensee property is left unset; each missing attribute becomes
        // an empty string.
        if (licenseeNode != null)
        {
            Licensee licensee = new Licensee();

            licensee.Id = XmlExtensions.GetAttributeValue(licenseeNode, StringResources.LookupString(13720), "");
            licensee.Name = XmlExtensions.GetAttributeValue(licenseeNode, StringResources.LookupString(13311), "");
            licensee.Company = XmlExtensions.GetAttributeValue(licenseeNode, StringResources.LookupString(13622), "");
            licensee.Url = XmlExtensions.GetAttributeValue(licenseeNode, StringResources.LookupString(13610), "");
            licensee.ContactInfo = XmlExtensions.GetAttributeValue(licenseeNode, StringResources.LookupString(13630), "");
            licensee.Data = XmlExtensions.GetElementBytes(licenseeNode, StringResources.LookupString(13811));

            license.Licensee = licensee;
        }
    }

    /// <summary>
    /// Process license Product
    /// </summary>
    void ProcessProductNode(XElement licenseNode, XmlLicense license)
    {
        XElement productNode = licenseNode.Element(StringResources.LookupString(13570));
        // Without this child the Product property is left unset; the description is read as
        // element text, not as an attribute.
        if (productNode != null)
        {
            Product product = new Product();

            product.Id = XmlExtensions.GetAttributeValue(productNode, StringResources.LookupString(13720), "");
            product.Name = XmlExtensions.GetAttributeValue(productNode, StringResources.LookupString(13311), "");
            product.Version = XmlExtensions.GetAttributeValue(productNode, StringResources.LookupString(14295), "");
            product.Url = XmlExtensions.GetAttributeValue(productNode, StringResources.LookupString(13610), "");
            product.Copyright = XmlExtensions.GetAttributeValue(productNode, StringResources.LookupString(13578), "");
            product.Description = XmlExtensions.GetElementValue(productNode, StringResources.LookupString(13584));

            license.Product = product;
        }
    }

    /// <summary>
    /// Reads a date attribute and rejects it once the current local time passes that date plus 30
    /// days. A date 29 days ago is returned; a date 31 days ago throws TorsavexLicenseException,
    /// with two string-table texts joined as the message. A null from GetAttributeDate skips the
    /// check, and null is returned.
    /// </summary>
    DateTime? ResolveTrialExpirationDate(XElement parentElem, string attribName)
    {
        DateTime? expireDate = XmlExtensions.GetAttributeDate(parentElem, attribName);
        string message = StringResources.LookupString(13444);

        if (expireDate != null)
        {
            if (DateTime.Now > expireDate.Value.AddDays(30))
                throw new TorsavexLicenseException(message + StringResources.LookupString(13455));
        }

        return expireDate;
    }

    /// <summary>
    /// Process license Assemblies
    /// </summary>
    void ProcessAssemblyNodes(XElement licenseNode, ICollection<string> destCollection)
    {
        // Descendants also picks up matching elements nested deeper in the license; each one is
        // turned into a single string through AssemblyIdentity.ToString.
        foreach (XElement node in licenseNode.Descendants(StringResources.LookupString(13643)))
        {
            AssemblyIdentity asm = new AssemblyIdentity();
            asm.Name = XmlExtensions.GetAttributeValue(node, StringResources.LookupString(13311), "");
            asm.Culture = XmlExtensions.GetAttributeValue(node, StringResources.LookupString(14303), "");
            asm.Version = XmlExtensions.GetAttributeValue(node, StringResources.LookupString(14295), "");
            asm.PublicKeyToken = XmlExtensions.GetAttributeValue(node, StringResources.LookupString(13650), "");

            destCollection.Add(asm.ToString());
        }
    }

    void ProcessComponentNodes(XElement licenseNode, ICollection<string> destCollection)
    {
        XElement xComponents = licenseNode.Element(StringResources.LookupString(13540));

        if (xComponents != null)
        {
            // Every child element counts, whatever its name; XElement.Value joins all descendant
            // text, so a child with no text adds an empty string.
            foreach (XElement node in xComponents.Elements())
            {
                string value = node.Value;

                if (value == null)
                    continue;

                destCollection.Add(node.Value);
            }
        }
    }

    /// <summary>
    /// Process license Restriction
    /// </summary>
    void ProcessRestrictionsNode(XElement licenseNode, ICollection<Restriction> destCollection)
    {
        XElement xRestrictions = licenseNode.Element(StringResources.LookupString(13567));

        if (xRestrictions != null)
        {
            // Each match needs the type attribute in the given namespace, and its value selects
            // the concrete class through the factory. A null from CreateNode skips the element.
            foreach (XElement node in xRestrictions.Descendants(StringResources.LookupString(13866)))
            {
                XAttribute restrictionTypeName = node.Attribute(XName.Get(StringResources.LookupString(13300), StringResources.LookupString(13735)));

                Restriction restriction = CreateNode(node, restrictionTypeName.Value);
                if (restriction == null)
                    continue;

                // Id and expiry are set after CreateNode, so they overwrite any values the
                // restriction's own ReadXml assigned to them.
                restriction.Id = XmlExtensions.GetAttributeValue(node, StringResources.LookupString(13720), "");
                restriction.ExpireDate = XmlExtensions.GetAttributeDate(node, StringResources.LookupString(13675));

                destCollection.Add(restriction);
            }
        }
    }

    /// <summary>
    /// Process license Field
    /// </summary>
    void ProcessFieldsNode(XElement licenseNode, ICollection<Field> destCollection)
    {
        XElement xFields = licenseNode.Element(StringResources.LookupString(13533));

        if (xFields != null)
        {
            foreach (XElement node in xFields.Elements())
            {
                string name = XmlExtensions.GetAttributeValue(node, StringResources.LookupString(13311), "");

                // A child with no non-empty name attribute aborts the whole read with
                // InvalidOperationException, not just this field.
                if (string.IsNullOrEmpty(name))
                    throw new InvalidOperationException(StringResources.LookupString(13461));

                // The element content is read as base64 through GetBase64Content and passed with
                // the name to the Field constructor.
                Field field = new Field(name, XmlExtensions.GetBase64Content(node));
                field.Id = XmlExtensions.GetAttributeValue(node, StringResources.LookupString(13720), "");

                destCollection.Add(field);
            }
        }
    }

    /// <summary>
    /// Process license Feature.
    /// </summary>
    void ProcessFeaturesNode(XElement licenseNode, ICollection<Feature> destCollection)
    {
        XElement xFeatures = licenseNode.Element(StringResources.LookupString(13506));

        if (xFeatures != null)
        {
            foreach (XElement node in xFeatures.Elements())
            {
                string name = XmlExtensions.GetAttributeValue(node, StringResources.LookupString(13311), "");

                // As with fields, one nameless feature element aborts the entire read.
                if (string.IsNullOrEmpty(name))
                    throw new InvalidOperationException(StringResources.LookupString(13419));

                Feature feature = new Feature(name);

                feature.Id = XmlExtensions.GetAttributeValue(node, StringResources.LookupString(13720), "");
                feature.ExpireDate = XmlExtensions.GetAttributeDate(node, StringResources.LookupString(13675));
                feature.Description = XmlExtensions.GetElementValue(node, StringResources.LookupString(13584));
                feature.Data = XmlExtensions.GetElementBytes(node, StringResources.LookupString(13811));
                // Data and Key come from child elements through GetElementBytes, while Description
                // is read as text.
                feature.Key = XmlExtensions.GetElementBytes(node, StringResources.LookupString(13521));

                destCollection.Add(feature);
            }
        }
    }

    Restriction CreateNode(XElement node, string typeName)
    {
        // The factory chooses the Restriction subtype from the type name.
        Restriction restriction = _restrictionFactory.CreateRestriction(typeName);

        // A restriction that reads its own XML is used directly; otherwise RestrictionSerializer
        // supplies a reader. If both are null, the restriction is returned with only the factory's
        // defaults.
        var xmlSerializable = restriction as IXmlSerializable ??
            RestrictionSerializer.CreateSerializer(restriction);

        if (xmlSerializable != null)
        {
            // The reader starts at the restriction element itself, so ReadXml sees the whole
            // element, including its attributes.
            using (XmlReader reader = node.CreateReader())
                xmlSerializable.ReadXml(reader);
        }

        return restriction;
    }

    #endregion

    #region Signature methods

    static XElement GetSignatureNode(XElement root)
    {
        // Returns null for a missing root or a missing signature child; ReadLicenses then leaves
        // the signature fields untouched.
        if (root == null)
            return null;
        return root.Element(StringResources.LookupString(13818));
    }

    void ProcessSignatureNode(XElement signatureNode)
    {
        XElement providerNode = signatureNode.Element(StringResources.LookupString(13760));
        // A signature element without a provider child is ignored entirely, including its value
        // element.
        if (providerNode == null)
            return;

        string providerName = XmlExtensions.GetAttributeValue(providerNode, StringResources.LookupString(13311), "");

        // An unknown provider name throws NotSupportedException here, ending the read after the
        // licenses were already loaded.
        _signature = CreateSignatureProvider(providerName);
        // The provider reads the whole signature element, not just the provider child.
        using (XmlReader reader = signatureNode.CreateReader())
            DeserializeSignature(_signature, reader);

        XElement signatureValueNode = signatureNode.Element(StringResources.LookupString(13782));
        if (signatureValueNode != null)
            _signatureData = Convert.FromBase64String(signatureValueNode.Value);
    }

    private ISignatureProvider CreateSignatureProvider(string providerName)
    {
        // Only one provider name is recognised, compared ordinally and ignoring case; any other
        // name falls through to the exception.
        if (StringResources.LookupString(16188).Equals(providerName, StringComparison.OrdinalIgnoreCase))
            return new ECDsaSignature();

        throw new NotSupportedException(string.Format(StringResources.LookupString(13391), providerName));
    }

    private static void DeserializeSignature(ISignatureProvider signature, XmlReader reader)
    {
        // A provider that does not implement IXmlSerializable keeps its constructed defaults.
        var xmlSerializable = signature as IXmlSerializable;
        if (xmlSerializable != null)
            xmlSerializable.ReadXml(reader);
    }

    #endregion
}
