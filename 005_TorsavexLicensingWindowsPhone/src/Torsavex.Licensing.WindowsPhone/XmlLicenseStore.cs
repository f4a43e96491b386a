/*
 * Parses license XML text into XmlLicense objects and reads the signature block that comes with
 * them. Load parses the text, and customParseBegin clears the list and builds one XmlLicense per
 * matching descendant through RestoreLicense and its Parse helpers. It then reads an optional
 * signature child of the root. Restrictions come from the injected IRestrictionFactory and are
 * filled by XML deserialization. The signature element picks a provider by name and lets that
 * provider read its own settings. The licenses, provider and signature bytes stay in fields that
 * the properties expose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Torsavex.Licensing;

sealed class XmlLicenseStore : LicenseCollectionBase
{
	#region Content
	/// <summary>
	/// Set only by ParseSignature and never reset, so a later Load of a document without a
	/// signature method element keeps the earlier provider.
	/// </summary>
	ISignatureProvider signatureProvider;
	List<XmlLicense> licenses;
	/// <summary>
	/// Like signatureProvider, this is written only when a signature value element is found, so it
	/// can outlive the document it came from.
	/// </summary>
	byte[] signature;
	IRestrictionFactory restrictionFactory;
	/// <summary>
	/// Assigned after customParseBegin returns, so a parse that throws leaves the earlier document
	/// here even though licenses may already be cleared.
	/// </summary>
	XDocument doc;

	public ISignatureProvider SignatureProvider { get { return signatureProvider; } }
	public byte[] Signature { get { return signature; } }

	#region Constructors
	public XmlLicenseStore(IRestrictionFactory restrictionFactory)
	{
		// The factory is required up front because ParseRestrictions calls it for every
		// restriction element.
		if (restrictionFactory == null)
			throw new ArgumentNullException(StringTable.GetString("", 59026));
		this.licenses = new List<XmlLicense>();
		this.restrictionFactory = restrictionFactory;
	}

	public IList<XmlLicense> Licenses
	{
		get
		{
			return licenses;
		}
	}

	/// <summary>
	/// Hands the same list to the base type as a sequence of ILicense, so changes made through
	/// Licenses are visible here.
	/// </summary>
	IEnumerable<ILicense> LicenseCollectionBase.AllLicenses { get { return licenses; } }
	#endregion

	#region Method
	public void Load(String content)
	{
		// PreserveWhitespace keeps whitespace text nodes exactly as they appear in content, so
		// element values and the stored document keep the original formatting.
		var doc = XDocument.Parse(content, LoadOptions.PreserveWhitespace);
		this.customParseBegin(doc);
		this.doc = doc;
	}

	void customParseBegin(XDocument doc)
	{
		this.licenses.Clear();
		//Parse licenses
		foreach (var licenseElement in doc.Descendants(StringTable.GetString("", 58738)))
		{
			var license = RestoreLicense(licenseElement);
			this.licenses.Add(license);
		}

		// Only a direct child of the root is looked up; when it is missing, parsing ends with the
		// licenses already loaded and no signature read.
		var signatureElement = doc.Root.Element(StringTable.GetString("", 58225));
		//Signature
		if (signatureElement == null)
			return;
		ParseSignature(signatureElement);
	}

	XmlLicense RestoreLicense(XElement licenseElement)
	{
		// Attributes read below fall back to an empty string when absent, so Id and Type are never
		// null.
		var license = new XmlLicense(licenseElement);
		//Id
		license.Id = XElementExtensions.GetAttributeValue(licenseElement, StringTable.GetString("", 61791), String.Empty);
		// Type
		license.Type = XElementExtensions.GetAttributeValue(licenseElement, StringTable.GetString("", 57786), String.Empty);

		//Issue Date
		license.IssueDate = ReadSafeDateTime(licenseElement, StringTable.GetString("", 57700));
		// Both dates go through ReadSafeDateTime, so either one can stop the whole Load with an
		// exception.
		license.ExpireDate = ReadSafeDateTime(licenseElement, StringTable.GetString("", 61716));

		ParseLicensee(licenseElement, license);
		ParseProduct(licenseElement, license);

		// Reads references from the whole license subtree into Assemblies, unlike the other
		// sections, which read one named child.
		ParseComponentReferencesElement(licenseElement, license.Assemblies);

		// Components
		ParseComponents(licenseElement, license.Components);

		ParseRestrictions(licenseElement, license.Restrictions);
		ParseFeatures(licenseElement, license.Features);
		ParseFields(licenseElement, license.Fields);

		return license;
	}

	void ParseLicensee(XElement licenseElement, XmlLicense license)
	{
		var licenseeElement = licenseElement.Element(StringTable.GetString("", 57878));
		if (licenseeElement == null)
			return;
		var licensee = new Licensee();
		licensee.Id = XElementExtensions.GetAttributeValue(licenseeElement, StringTable.GetString("", 61791), String.Empty);
		licensee.Name = XElementExtensions.GetAttributeValue(licenseeElement, StringTable.GetString("", 58910), String.Empty);
		licensee.Company = XElementExtensions.GetAttributeValue(licenseeElement, StringTable.GetString("", 59374), String.Empty);
		licensee.Url = XElementExtensions.GetAttributeValue(licenseeElement, StringTable.GetString("", 59219), String.Empty);
		licensee.ContactInfo = XElementExtensions.GetAttributeValue(licenseeElement, StringTable.GetString("", 61659), String.Empty);
		// Licensee data is read as bytes from a child element rather than from an attribute.
		licensee.Data = XElementExtensions.GetChildBytes(licenseeElement, StringTable.GetString("", 60286));
		license.Licensee = licensee;
	}

	void ParseComponents(XElement element, ICollection<String> components)
	{
		var componentsElement = element.Element(StringTable.GetString("", 60139));
		if (componentsElement == null)
			return;
		foreach (var componentElement in componentsElement.Elements())
		{
			// Every child counts whatever its name, and its Value is the concatenated text of the
			// element.
			var component = componentElement.Value;
			if (component == null)
				continue;
			components.Add(componentElement.Value);
		}
	}

	private void ParseProduct(XElement licenseElement, XmlLicense license)
	{
		var productElement = licenseElement.Element(StringTable.GetString("", 60498));
		if (productElement == null)
			return;
		var product = new Product(productElement);
		product.Id = XElementExtensions.GetAttributeValue(productElement, StringTable.GetString("", 61791), String.Empty);
		product.Name = XElementExtensions.GetAttributeValue(productElement, StringTable.GetString("", 58910), String.Empty);
		product.Version = XElementExtensions.GetAttributeValue(productElement, StringTable.GetString("", 62172), String.Empty);
		product.Url = XElementExtensions.GetAttributeValue(productElement, StringTable.GetString("", 59219), String.Empty);
		product.Copyright = XElementExtensions.GetAttributeValue(productElement, StringTable.GetString("", 63511), String.Empty);
		product.Description = XElementExtensions.GetChildValue(productElement, StringTable.GetString("", 60158));
		license.Product = product;
	}

	/// <summary>
	/// Returns null when the attribute is absent. When a date is present, it throws
	/// InvalidOperationException once the local time is more than 30 days past it. A date 10 days
	/// ago returns normally, a date 31 days ago throws, and a future date always passes.
	/// </summary>
	DateTime? ReadSafeDateTime(XElement element, string name)
	{
		var dt = XElementExtensions.GetAttributeDate(element, name);
		if (dt != null)
		{
			if (DateTime.Now > dt.Value.AddDays(30))
				throw new InvalidOperationException();
		}
		return dt;
	}

	void ParseComponentReferencesElement(XElement element, ICollection<String> references)
	{
		// Descendants searches at any depth, so matching elements nested inside other sections of
		// the license are collected too. Each one is stored as the string from
		// LicenseEntry.ToString.
		foreach (var reference in element.Descendants(StringTable.GetString("", 58668)))
		{
			var temp = new LicenseEntry();
			temp.Name = XElementExtensions.GetAttributeValue(reference, StringTable.GetString("", 58910), String.Empty);
			temp.Culture = XElementExtensions.GetAttributeValue(reference, StringTable.GetString("", 61731), String.Empty);
			temp.Version = XElementExtensions.GetAttributeValue(reference, StringTable.GetString("", 62172), String.Empty);
			temp.PublicKeyToken = XElementExtensions.GetAttributeValue(reference, StringTable.GetString("", 58402), String.Empty);
			references.Add(temp.ToString());
		}
	}

	void ParseRestrictions(XElement element, ICollection<Restriction> restrictions)
	{
		var restrictionsElement = element.Element(StringTable.GetString("", 59324));
		if (restrictionsElement == null)
			return;

		foreach (var restrictionElement in restrictionsElement.Descendants(StringTable.GetString("", 59485)))
		{
			// The type attribute is looked up under a namespace-qualified name, so an unqualified
			// attribute with the same local name does not match.
			var typeAttr = restrictionElement.Attribute(XName.Get(StringTable.GetString("", 57786), StringTable.GetString("", 59618)));
			var restriction = CreateRestriction(restrictionElement, typeAttr.Value);
			// A null result from CreateRestriction is skipped instead of being added.
			if (restriction == null)
				continue;
			restriction.Id = XElementExtensions.GetAttributeValue(restrictionElement, StringTable.GetString("", 61791), String.Empty);
			// Unlike the license dates, a restriction expiry gets no 30-day check.
			restriction.ExpireDate = XElementExtensions.GetAttributeDate(restrictionElement, StringTable.GetString("", 61716));
			restrictions.Add(restriction);
		}
	}

	Restriction CreateRestriction(XElement element, string restrictionType)
	{
		var restriction = restrictionFactory.CreateRestriction(restrictionType);
		// The restriction's own IXmlSerializable is preferred, and RestrictionXmlSerializer is the
		// fallback. If neither is available, the restriction is returned unread with its defaults.
		var serializable = restriction as IXmlSerializable;
		if (serializable == null)
			serializable = RestrictionXmlSerializer.Create(restriction);
		if (serializable != null)
		{
			// The reader starts at the restriction element itself, so ReadXml sees its start tag
			// and attributes. Id and ExpireDate set afterwards in ParseRestrictions replace
			// anything it read for them.
			using (var reader = element.CreateReader())
				serializable.ReadXml(reader);
		}
		return restriction;
	}

	void ParseFields(XElement element, ICollection<Field> fields)
	{
		var fieldsElement = element.Element(StringTable.GetString("", 58443));
		if (fieldsElement == null)
			return;
		foreach (var fieldElement in fieldsElement.Elements())
		{
			String key = XElementExtensions.GetAttributeValue(fieldElement, StringTable.GetString("", 58910), String.Empty);
			// A field without a name aborts the whole parse instead of being skipped.
			if (String.IsNullOrEmpty(key))
				throw new InvalidOperationException(StringTable.GetString("", 61714));
			// The field value is the element's content decoded as Base64.
			var field = new Field(key, XElementExtensions.DecodeBase64(fieldElement));
			field.Id = XElementExtensions.GetAttributeValue(fieldElement, StringTable.GetString("", 61791), String.Empty);
			fields.Add(field);
		}
	}

	void ParseFeatures(XElement element, ICollection<Feature> features)
	{
		var featuresElement = element.Element(StringTable.GetString("", 62672));
		if (featuresElement == null)
			return;
		foreach (var featureElement in featuresElement.Elements())
		{
			String name = XElementExtensions.GetAttributeValue(featureElement, StringTable.GetString("", 58910), String.Empty);
			// As with fields, a feature without a name throws instead of being dropped.
			if (String.IsNullOrEmpty(name))
				throw new InvalidOperationException(StringTable.GetString("", 58295));
			var feature = new Feature(name);
			feature.Id = XElementExtensions.GetAttributeValue(featureElement, StringTable.GetString("", 61791), String.Empty);
			feature.ExpireDate = XElementExtensions.GetAttributeDate(featureElement, StringTable.GetString("", 61716));
			feature.Description = XElementExtensions.GetChildValue(featureElement, StringTable.GetString("", 60158));
			feature.Data = XElementExtensions.GetChildBytes(featureElement, StringTable.GetString("", 60286));
			// Key and Data both come from child elements as bytes, while the expiry is read
			// without ReadSafeDateTime.
			feature.Key = XElementExtensions.GetChildBytes(featureElement, StringTable.GetString("", 57894));
			features.Add(feature);
		}
	}
	#endregion

	#region Signature
	void ParseSignature(XElement element)
	{
		// Without a method element, no provider is created and the signature value is not read
		// either.
		var methodElement = element.Element(StringTable.GetString("", 60437));
		if (methodElement == null)
			return;
		var signatureMethodName = XElementExtensions.GetAttributeValue(methodElement, StringTable.GetString("", 58910), String.Empty);
		this.signatureProvider = CreateSignatureProvider(signatureMethodName);
		// The provider reads from the whole signature element, including the method and value
		// children.
		using (var reader = element.CreateReader())
			ReadXmlSignatureProvider(this.signatureProvider, reader);
		var signatureValueElement = element.Element(StringTable.GetString("", 59111));
		if (signatureValueElement != null)
			this.signature = Convert.FromBase64String(signatureValueElement.Value);
	}

	private ISignatureProvider CreateSignatureProvider(string signatureType)
	{
		// The comparison ignores case, and only this one name produces a provider (an
		// ECDsaSignature); any other name throws NotSupportedException with the name in the
		// message.
		if (StringTable.GetString("", 63238).Equals(signatureType, StringComparison.OrdinalIgnoreCase))
			return new ECDsaSignature();
		throw new NotSupportedException(String.Format(StringTable.GetString("", 62662), signatureType));
	}

	static void ReadXmlSignatureProvider(ISignatureProvider provider, XmlReader reader)
	{
		// A provider that does not implement IXmlSerializable reads nothing and keeps its
		// defaults.
		var serializable = provider as IXmlSerializable;
		if (serializable != null)
			serializable.ReadXml(reader);
	}
	#endregion
	#endregion
}
