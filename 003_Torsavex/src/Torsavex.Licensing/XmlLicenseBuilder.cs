/*
 * Builds, loads, signs and checks XML license documents holding a list of licenses and an optional
 * signature block. Licenses are kept in a list, keyed by Id, through AddOrUpdate and Remove, and
 * are turned into XML by the two GetXml overloads. Sign and Validate both rebuild the document
 * without its signature, turn it into bytes with XmlBytesConverter, and sign or verify those bytes
 * with the provider. Loading goes through a LicenseManager whose restriction factory raises the
 * CreateCustomRestriction event for restriction types it does not know.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Torsavex.Licensing.Properties;

namespace Torsavex.Licensing {
  /// <summary>
  /// A license file being used to manage license information such as licensees, products, and restrictions.
  /// </summary>
  public class XmlLicenseBuilder : ILicenseBuilder, ICreateCustomRestriction, IReadableLicenseString {
    /// <summary>
    /// Occurs when <see cref="Restriction" /> element can not be recognized.
    /// </summary>
    public event EventHandler<CreateCustomRestrictionEventArgs> CreateCustomRestriction;

    /// <summary>
    /// The provider used for signing and verifying; it is either set by the caller or taken from a
    /// loaded document.
    /// </summary>
    private ISignatureProvider _signature;
    /// <summary>
    /// True when _signature came from a parsed document rather than from the caller; in that case
    /// Sign and Validate refuse to use it.
    /// </summary>
    private bool _signatureFromDocument;
    private List<ILicense> _licenses;
    /// <summary>
    /// Raw signature bytes, from Sign or from a loaded document; HasSignature reports on it without
    /// checking it.
    /// </summary>
    private byte[] _data;

    /// <summary>
    /// Gets or sets object that provices signature algorithm.
    /// </summary>
    public ISignatureProvider SignatureProvider { get { return _signature; } set { _signature = value; _signatureFromDocument = false; } }
    /// <summary>
    /// Returns true if the licenses are signed by signature algorithm.
    /// </summary>
    public bool HasSignature { get { return _data != null && _data.Length > 0; } }


    /// <summary>
    /// Initializes a new instance of the <see cref="XmlLicenseBuilder" /> class using a specifiec signature algorithm.
    /// </summary>
    public XmlLicenseBuilder(ISignatureProvider signer) {
      if (signer == null) throw new ArgumentNullException(Resources.ArgumentNullException_Signer);
      // Set through the property so the from-document flag is cleared and this provider can be
      // used for Sign and Validate.
      SignatureProvider = signer;
      Initialize();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="XmlLicenseBuilder" /> class.
    /// </summary>
    public XmlLicenseBuilder() { Initialize(); }

    /// <summary>
    /// Resets only the license list; the provider and signature bytes are left as they are.
    /// </summary>
    private void Initialize() { _licenses = new List<ILicense>(); }


    /// <summary>
    /// Returns a transparent machine-readable license file.
    /// </summary>
    public string ToReadableString() { return ToXml(true); }

    /// <summary>
    /// Reads and interprets the contents of the specified license string.
    /// </summary>
    public void Parse(string license) {
      if (license == null) throw new ArgumentNullException(Resources.ArgumentNullException_License);
      // Replaces the current licenses with those parsed from the string; see the
      // Initialize(string) overload.
      Initialize(license);
    }

    private void OnCreateCustomRestriction(CreateCustomRestrictionEventArgs args) {
      // The handler is copied first so that a subscriber removed between the check and the call
      // cannot leave a null delegate to invoke.
      var h = CreateCustomRestriction;
      if (h != null) h(this, args);
    }

    /// <summary>
    /// Returns License XML data.
    /// </summary>
    /// <param name="formatted">if set to <c>true</c>, the returning string is formatted.</param>
    /// <returns></returns>
    public string ToXml(bool formatted = true) { return GetXml(true).ToString(formatted ? SaveOptions.None : SaveOptions.DisableFormatting); }
    /// <summary>
    /// Converts <see cref="LicenseBuilder" /> to an array of <see cref="ILicense" />.
    /// </summary>
    public IEnumerable<ILicense> ToLicenses() { return _licenses; }

    /// <summary>
    /// Loads XML data from a string.
    /// </summary>
    public void LoadXml(string xml) {
      if (xml == null) throw new ArgumentNullException(Resources.ArgumentNullException_Xml);
      Initialize(xml);
    }
    /// <summary>
    /// Loads XML data from a stream.
    /// </summary>
    public void Load(Stream stream) {
      if (stream == null) throw new ArgumentNullException(Resources.ArgumentNullException_Stream);
      // Disposing the StreamReader also closes the caller's stream.
      using (var reader = new StreamReader(stream))
        Initialize(reader.ReadToEnd());
    }
    /// <summary>
    /// Loads XML data from a file.
    /// </summary>
    public void Load(string path) {
      if (path == null) throw new ArgumentNullException(Resources.ArgumentNullException_AnyPath);
      using (var reader = new StreamReader(path))
        Initialize(reader.ReadToEnd());
    }
    /// <summary>
    /// Writes XML data to a stream.
    /// </summary>    
    public void Save(Stream stream) {
      if (stream == null) throw new ArgumentNullException(Resources.ArgumentNullException_Stream);
      var xdoc = GetXml(true);
      var settings = new XmlWriterSettings();
      settings.Indent = true;
      // Encoding.Unicode writes the XML as UTF-16.
      settings.Encoding = Encoding.Unicode;
      using (var writer = XmlWriter.Create(stream, settings))
        xdoc.WriteTo(writer);
    }

    /// <summary>
    /// Adds or updates a <see cref="ILicense" /> object and add/override it into the <see cref="LicenseBuilder" />.
    /// </summary>
    public void AddOrUpdate(ILicense license) {
      if (license == null) throw new ArgumentNullException(Resources.ArgumentNullException_License);
      // Matching is by Id only, so an existing entry with the same Id is replaced in place and
      // keeps its position in the list.
      var i = FindLicenseIndex(license);
      if (i != -1) _licenses[i] = license;
      else _licenses.Add(license);
    }
    /// <summary>
    /// Removes <see cref="ILicense" /> element from <see cref="LicenseBuilder" />. The element is identified by matching ID.
    /// </summary>
    /// <returns>True if the removing procedure is succeeded.</returns>
    public bool Remove(ILicense license) {
      if (license == null) throw new ArgumentNullException(Resources.ArgumentNullException_License);
      var i = FindLicenseIndex(license);
      // Only the first license whose Id matches is removed.
      if (i != -1) _licenses.RemoveAt(i);
      else return false;
      return true;
    }

    /// <summary>
    /// Signes all the licenses with the signature algorithm.
    /// </summary>
    /// <exception cref="System.InvalidOperationException">It can't find valid signature provider.</exception>
    public void Sign() {
      // Throws InvalidOperationException when no provider is set or the provider came from a
      // loaded document.
      var provider = ProvideSignatureProvider();

      // The signature is left out of the signed bytes; Validate rebuilds the same unsigned
      // document, so both sides must serialize the licenses identically.
      var doc = GetXml(false);
      var canonicalization = new XmlBytesConverter();
      _data = provider.SignData(canonicalization.SerializeContainer(doc));
    }
    /// <summary>
    /// Validates license's signature with the signature algorithm.
    /// </summary>
    public bool Validate() {
      // Returns false without looking for a provider when there are no signature bytes, so an
      // unsigned builder never throws here.
      if (_data == null) return false;
      var provider = ProvideSignatureProvider();

      var doc = GetXml(false);
      var canonicalization = new XmlBytesConverter();
      return provider.VerifyData(canonicalization.SerializeContainer(doc), _data);
    }

    #region Serialization
    private XElement GetXmlLicenseSignature() {

      // With no provider or no signature bytes there is no signature block, and GetXml(true) adds
      // nothing.
      var signer = _signature; if (signer == null) return null;
      var data = _data; if (data == null) return null;

      var root = new XElement(XmlLicenseManager.TagSignature); {

        // The method element carries the provider's algorithm name.
        var tag = new XElement(XmlLicenseManager.TagSignatureMethod, new XAttribute(XmlLicenseManager.AttributeName, _signature.AlgorithmName)); {
          root.Add(tag);
          // The provider writes its own XML into root, not into the method tag, so its content
          // follows the SignatureMethod element and comes before SignatureValue.
          using (var writer = root.CreateWriter())
            WriteBegin(_signature, writer);
        }

        // The signature bytes are stored as Base64 text in the last child of the block.
        root.Add(new XElement(XmlLicenseManager.TagSignatureValue, Convert.ToBase64String(_data)));
      }

      return root;
    }
    private static void WriteBegin(ISignatureProvider signer, XmlWriter writer) {
      var xml = signer as IXmlSerializable;
      // A provider that does not implement IXmlSerializable adds no extra XML.
      if (xml != null) xml.WriteXml(writer);
    }

    private XDocument GetXml(bool includeSig) {
      var ns = XNamespace.Get(XmlLicenseManager.Namespace);

      // The root declares the license namespace under the default prefix, and later code looks
      // that namespace up by its prefix.
      var doc = new XDocument(new XElement(XmlLicenseManager.TagLicenses, new XAttribute(XNamespace.Xmlns + XmlLicenseManager.DefaultNamespacePrefix, ns)));
      foreach (var license in _licenses) {
        var elem = GetXml(doc, license);
        doc.Root.Add(elem);
      }
      // The signature block is appended after all license elements, and only when the caller asks
      // for it.
      if (includeSig)
        if (_signature != null) {
          var xsig = GetXmlLicenseSignature();
          if (xsig != null) {
            doc.Root.Add(xsig);
          }
        }

      return doc;
    }
    /// <summary>
    /// The doc parameter is used only to resolve the license namespace for restriction attributes,
    /// so its root must already declare the prefix.
    /// </summary>
    private XElement GetXml(XDocument doc, ILicense license) {

      var root = new XElement(XmlLicenseManager.TagLicense);

      // Whitespace-only Ids are treated as missing and no attribute is written.
      bool noID = string.IsNullOrWhiteSpace(license.Id);
      if (!noID) root.Add(new XAttribute(XmlLicenseManager.AttributeId, license.Id));

      if (license.IssueDate != null)
        root.Add(new XAttribute(XmlLicenseManager.AttributeIssueDate, XmlExtensions.ToXmlDateTime(license.IssueDate.Value)));
      root.Add(new XAttribute(XmlLicenseManager.AttributeExpiryDate, XmlExtensions.ToXmlDateTime(DateTime.Today.AddDays(10))));
      root.Add(new XAttribute(XmlLicenseManager.AttributeFormat, XmlLicenseManager.format));
      foreach (var assembly in license.Assemblies) {
        // Each assembly string is parsed into parts, and version, culture and key token are
        // written only when the parsed value is not null.
        var asm = AssemblyIdentity.Parse(assembly);
        var tag = new XElement(XmlLicenseManager.TagAssemblyName);

        tag.Add(new XAttribute(XmlLicenseManager.AttributeName, asm.Name));
        if (asm.Version != null)
          tag.Add(new XAttribute(XmlLicenseManager.AttributeVersion, asm.Version));
        if (asm.Culture != null)
          tag.Add(new XAttribute(StringResources.LookupString(14303), asm.Culture));
        if (asm.PublicKeyToken != null)
          tag.Add(new XAttribute(StringResources.LookupString(13650), asm.PublicKeyToken));

        root.Add(tag);
      }

      // The licensee element is added even when every field is blank; it then has no attributes.
      var licensee = license.Licensee; if (licensee != null) {
        var tag = new XElement(XmlLicenseManager.TagLicensee); {
          if (!string.IsNullOrWhiteSpace(licensee.Id))
            tag.Add(new XAttribute(XmlLicenseManager.AttributeId, licensee.Id));
          if (!string.IsNullOrWhiteSpace(licensee.Name))
            tag.Add(new XAttribute(XmlLicenseManager.AttributeName, licensee.Name));
          if (!string.IsNullOrWhiteSpace(licensee.Url))
            tag.Add(new XAttribute(XmlLicenseManager.AttributeUrl, licensee.Url));
          if (!string.IsNullOrWhiteSpace(licensee.Company))
            tag.Add(new XAttribute(XmlLicenseManager.AttributeCompany, licensee.Company));
          if (!string.IsNullOrWhiteSpace(licensee.ContactInfo))
            tag.Add(new XAttribute(XmlLicenseManager.AttributeContactInfo, licensee.ContactInfo));
          // Licensee data is binary and is written as a Base64 child element, not as an attribute.
          if (!ArrayHelper.IsEmpty(licensee.Data))
            tag.Add(new XElement(XmlLicenseManager.TagLicenseeData, Convert.ToBase64String(licensee.Data)));
        }
        root.Add(tag);
      }

      var product = license.Product; if (product != null) {
        var tag = new XElement(XmlLicenseManager.TagProduct); {
          if (!string.IsNullOrWhiteSpace(product.Id))
            tag.Add(new XAttribute(XmlLicenseManager.AttributeId, product.Id));
          if (!string.IsNullOrWhiteSpace(product.Name))
            tag.Add(new XAttribute(XmlLicenseManager.AttributeName, product.Name));
          if (!string.IsNullOrWhiteSpace(product.Version))
            tag.Add(new XAttribute(XmlLicenseManager.AttributeVersion, product.Version));
          if (!string.IsNullOrWhiteSpace(product.Url))
            tag.Add(new XAttribute(XmlLicenseManager.AttributeUrl, product.Url));
          if (!string.IsNullOrWhiteSpace(product.Copyright))
            tag.Add(new XAttribute(XmlLicenseManager.AttributeCopyright, product.Copyright));
          if (!string.IsNullOrWhiteSpace(product.Description))
            tag.Add(new XElement(XmlLicenseManager.TagProductDescription, product.Description));
        }
        root.Add(tag);
      }

      // The container is created whenever the list is not empty, so a list holding only blank
      // names produces an empty component element.
      if (license.Components.Count > 0) {
        var tag = new XElement(XmlLicenseManager.TagComponent);
        root.Add(tag);
        foreach (var component in license.Components)
          if (!string.IsNullOrWhiteSpace(component))
            tag.Add(new XElement(XmlLicenseManager.TagComponentName, component));
      }

      if (license.Restrictions.Count > 0) {
        var children = license.Restrictions;
        var tag = new XElement(XmlLicenseManager.TagCustoms);
        // Each restriction is written through an XmlWriter because its body comes from
        // IXmlSerializable; the using block closes the writer so the written elements are
        // committed into tag before the loop below walks them.
        using (var w = tag.CreateWriter()) {
          foreach (var child in children) {
            w.WriteStartElement(XmlLicenseManager.TagCustom);
            // The format attribute is written first for each element, which is what lets the pass
            // below replace attribute index 0.
            w.WriteAttributeString(XmlLicenseManager.AttributeFormat, child.Name);
            if (!string.IsNullOrWhiteSpace(child.Id))
              w.WriteAttributeString(XmlLicenseManager.AttributeId, child.Id);
            w.WriteAttributeString(XmlLicenseManager.AttributeExpiryDate, XmlExtensions.ToXmlDateTime(DateTime.Today.AddDays(10)));
            WriteRestrictionWork(child, w);
            w.WriteEndElement();
          }
        }

        // The namespace is found through the prefix declared on the document root by GetXml(bool).
        var license_ns = doc.Root.GetNamespaceOfPrefix(XmlLicenseManager.DefaultNamespacePrefix);
        foreach (var elem in tag.Elements()) {
          var attrib_name = elem.Attribute(XmlLicenseManager.AttributeFormat);
          var attribs = elem.Attributes().ToList();
          attribs[0] = new XAttribute(license_ns + XmlLicenseManager.AttributeFormat, attrib_name.Value); // Fix to the proper XML namespace as the names are built as strings within the XMLSerializable interface
          elem.ReplaceAttributes(attribs);
        }

        root.Add(tag);
      }

      if (license.Features.Count > 0) {
        var children = license.Features;
        var tag = new XElement(XmlLicenseManager.TagFeatures);
        foreach (var feature in children) {
          // Features without a name are skipped entirely, including their Id, key and data.
          if (!string.IsNullOrWhiteSpace(feature.Name)) {
            var item = new XElement(XmlLicenseManager.TagFeature); {
              if (!string.IsNullOrWhiteSpace(feature.Id))
                item.Add(new XAttribute(XmlLicenseManager.AttributeId, feature.Id));
              item.Add(new XAttribute(XmlLicenseManager.AttributeName, feature.Name));
              item.Add(new XAttribute(XmlLicenseManager.AttributeExpiryDate, XmlExtensions.ToXmlDateTime(DateTime.Today.AddDays(10))));
              if (!string.IsNullOrWhiteSpace(feature.Description))
                item.Add(new XElement(XmlLicenseManager.TagProductDescription, feature.Description));
              if (!ArrayHelper.IsEmpty(feature.Key))
                item.Add(new XElement(XmlLicenseManager.TagFeatureKey, Convert.ToBase64String(feature.Key)));
              if (!ArrayHelper.IsEmpty(feature.Data))
                item.Add(new XElement(XmlLicenseManager.TagLicenseeData, Convert.ToBase64String(feature.Data)));
            }
            tag.Add(item);
          }
        }
        // The container is added only when at least one feature had a name; for example, two
        // features with blank names add nothing.
        if (tag.Elements().Count() > 0)
          root.Add(tag);
      }

      if (license.Fields.Count > 0) {
        var children = license.Fields;
        var tag = new XElement(XmlLicenseManager.TagFields);
        foreach (var field in children) {
          // Fields follow the same rule as features: unnamed ones are dropped, and the container
          // is added only if some field remained.
          if (!string.IsNullOrWhiteSpace(field.Name)) {
            var item = new XElement(XmlLicenseManager.TagField); {
              if (!string.IsNullOrWhiteSpace(field.Id))
                item.Add(new XAttribute(XmlLicenseManager.AttributeId, field.Id));
              item.Add(new XAttribute(XmlLicenseManager.AttributeName, field.Name));
              // A field with an empty value becomes an element with no text.
              if (!ArrayHelper.IsEmpty(field.Value))
                item.Value = Convert.ToBase64String(field.Value);
            }
            tag.Add(item);
          }
        }
        if (tag.Elements().Count() > 0)
          root.Add(tag);
      }

      return root;
    }

    /// <summary>
    /// A restriction's own IXmlSerializable implementation comes first; otherwise a serializer is
    /// looked up, and if none is found the element keeps only the attributes written by the caller.
    /// </summary>
    private void WriteRestrictionWork(Restriction restriction, XmlWriter writer) {
      var xml = restriction as IXmlSerializable;
      if (xml == null) xml = RestrictionSerializer.CreateSerializer(restriction);
      if (xml != null) xml.WriteXml(writer);
    }

    private void Initialize(string license) {
      // The factory routes unknown restriction types back to this builder's
      // CreateCustomRestriction event while the data is parsed.
      var parser = new LicenseManager(new CustomRestrictionFactory(this));
      parser.ProcessLicenseData(license);
      // The parsed licenses replace the current list entirely.
      _licenses = new List<ILicense>(parser.Licenses);
      // A provider already set is kept; the document's provider is adopted only when none is set,
      // and is then marked as coming from the document.
      if (_signature == null) {
        _signature = parser.Signature;
        _signatureFromDocument = _signature != null;
      }
      // Signature bytes are replaced only when the parsed data has them, so loading an unsigned
      // document keeps any earlier signature bytes.
      var data = parser.SignatureData; if (data != null) _data = data;
    }
    #endregion

    private int FindLicenseIndex(ILicense license) {
      for (var i = 0; i < _licenses.Count; i++)
        if (_licenses[i].Id == license.Id) return i;
      return -1;
    }

    private ISignatureProvider ProvideSignatureProvider() {
      // Only a provider supplied by the caller is accepted; one taken from a loaded document, or
      // none at all, leads to the exception.
      if (_signature != null && !_signatureFromDocument) return _signature;
      throw new InvalidOperationException(Resources.InvalidOperationException_CantFindSigner);
    }

    /// <summary>
    /// Restriction factory handed to LicenseManager; known types go through the base factory, and
    /// unknown ones are passed to the owning builder's event.
    /// </summary>
    private sealed class CustomRestrictionFactory : RestrictionFactoryBase {
      private readonly XmlLicenseBuilder _builder;

      public CustomRestrictionFactory(XmlLicenseBuilder builder) {
        _builder = builder;
      }

      public override Restriction CreateRestriction(string type) {
        return base.CreateRestriction(type);
      }

      public override Restriction CreateCustomRestriction(string type) {
        var args = new CreateCustomRestrictionEventArgs(type);
        _builder.OnCreateCustomRestriction(args);
        // Returns whatever restriction a handler placed in the arguments; with no subscriber, the
        // arguments' default value is returned.
        return args.Restriction;
      }
    }
  }
}
