/*
 * Builds, stores, signs and verifies an XML document that holds a list of licenses. Licenses sit
 * in an in-memory list, where AddOrUpdate and Remove match entries by Id, and
 * CreateLicenseDocument turns that list into a "Licenses" root with one "license" element per
 * entry. Sign and Validate both rebuild the document without its signature element, convert it to
 * bytes and hand it to the signature provider; ToXml and Save add the stored signature back as a
 * "signature" element. Loading goes through XmlLicenseReader with a nested factory whose
 * CreateCustomRestriction raises this builder's CreateCustomRestriction event so subscribers can
 * supply the Restriction object. A provider picked up from a loaded document is flagged, and
 * Validate refuses to use it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Torsavex.Licensing.Services;

namespace Torsavex.Licensing
{
    /// <summary>
    ///     Represents a builder for XML-based Torsavex licenses.
    /// </summary>
    public class XmlLicenseBuilder : ILicenseBuilder, ICreateCustomRestriction, IReadableLicenseString
    {
        /// <summary>
        /// Signature provider used for signing and verifying; set by the constructor or the
        /// SignatureProvider setter, or taken from a parsed document when it was still null at load
        /// time.
        /// </summary>
        private ISignatureProvider _signer;
        private List<ILicense> _licenses;
        /// <summary>
        /// Raw signature bytes produced by Sign or read from a loaded document; stays null until
        /// one of those supplies it.
        /// </summary>
        private byte[] _signature;
        /// <summary>
        /// True only when Initialize(string) adopted the provider found in the parsed document; the
        /// SignatureProvider setter clears it, and while it is true Validate throws instead of
        /// verifying.
        /// </summary>
        private bool _signerFromDocument;
        private EventHandler<CreateCustomRestrictionEventArgs> _createdRestrictionHandler;
        /// <summary>
        ///     Occurs when a restriction is created.
        /// </summary>
        public event EventHandler<CreateCustomRestrictionEventArgs> CreateCustomRestriction
        {
            // Lock-free subscribe: combine the new handler with a snapshot, then publish with
            // CompareExchange only if the field still holds that snapshot; if another thread
            // changed it in between, retry with the fresh value so no concurrent subscription is
            // lost.
            add
            {
                EventHandler<CreateCustomRestrictionEventArgs> original;
                EventHandler<CreateCustomRestrictionEventArgs> current = _createdRestrictionHandler;
                EventHandler<CreateCustomRestrictionEventArgs> combined;
                do
                {
                    original = current;
                    combined = (EventHandler<CreateCustomRestrictionEventArgs>) Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _createdRestrictionHandler, combined, original);
                }
                while (current != original);
            }
            // Same retry loop as add, using Delegate.Remove; when the last handler is removed the
            // combined delegate is null and the field goes back to null.
            remove
            {
                EventHandler<CreateCustomRestrictionEventArgs> original;
                EventHandler<CreateCustomRestrictionEventArgs> current = _createdRestrictionHandler;
                EventHandler<CreateCustomRestrictionEventArgs> combined;
                do
                {
                    original = current;
                    combined = (EventHandler<CreateCustomRestrictionEventArgs>) Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _createdRestrictionHandler, combined, original);
                }
                while (current != original);
            }
        }
        /// <summary>
        ///     Gets or sets the signature provider used for license verification and signing.
        /// </summary>
        /// <value>
        ///     The signature provider.
        /// </value>
        /// <seealso cref="RsaCryptoServiceProviderWrapper"/>
        public ISignatureProvider SignatureProvider
        {
            get { return _signer; }
            set
            {
                // An explicitly assigned provider clears the document flag so Validate will verify
                // with it, even when a document had supplied one earlier.
                _signer = value;
                _signerFromDocument = false;
            }
        }
        /// <summary>
        ///     Determines if the builder has a signature that it can use to verify validity on licenses it contains.
        /// </summary>
        public bool HasSignature
        {
            // An empty array counts as no signature here, but Validate only checks for null, so an
            // empty array still reaches VerifyData.
            get { return _signature != null && _signature.Length > 0; }
        }
        /// <summary>
        ///     Initializes a new instance of the <see cref="XmlLicenseBuilder" /> class.
        /// </summary>
        /// <param name="signer">The signature provider used to verify and sign licenses.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="signer"/> is <c>null</c>.</exception>
        /// <seealso cref="RsaCryptoServiceProviderWrapper" />
        public XmlLicenseBuilder(ISignatureProvider signer)
        {
            // The parameterless constructor leaves the provider null, so Sign and Validate throw
            // until a provider is set or a loaded document supplies one.
            if (signer == null)
            {
                throw new ArgumentNullException("signer");
            }
            SignatureProvider = signer;
            Initialize();
        }
        /// <summary>
        ///     Initializes a new instance of the <see cref="XmlLicenseBuilder" /> class.
        /// </summary>
        public XmlLicenseBuilder()
        {
            Initialize();
        }
        /// <summary>
        /// Resets only the license list; the signer, the signature and the document flag are left
        /// as they were.
        /// </summary>
        private void Initialize()
        {
            _licenses = new List<ILicense>();
        }
        /// <summary>
        /// Converts the licenses in the builder to a human-readable string.
        /// </summary>
        /// <returns>
        /// The formatted license XML.
        /// </returns>
        /// <seealso cref="ToXml"/>
        public string ToReadableString()
        {
            return ToXml(true);
        }
        /// <summary>
        ///     Parses the specified license key.
        /// </summary>
        /// <param name="license">The license key.</param>
        /// <exception cref="System.ArgumentNullException">license</exception>
        /// <exception cref="System.ArgumentException">Invalid restriction.</exception>
        public void Parse(string license)
        {
            if (license == null)
            {
                throw new ArgumentNullException("license");
            }
            // The key string is handed to the same XML parsing path as LoadXml, so it must be a
            // license XML document.
            Initialize(license);
        }
        private void OnCreateRestriction(CreateCustomRestrictionEventArgs e)
        {
            // Copy the delegate to a local first so a concurrent unsubscribe between the null
            // check and the call cannot leave a null delegate to invoke.
            EventHandler<CreateCustomRestrictionEventArgs> handler = _createdRestrictionHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        /// <summary>
        /// Converts the licenses managed by the builder to XML representation.
        /// </summary>
        /// <param name="formatted">Determines if the returned XML should be formatted with indentation and new lines.</param>
        /// <returns>
        /// An XML representation of the licenses managed by the builder.
        /// </returns>
        /// <seealso cref="ToReadableString"/>
        public string ToXml(bool formatted = true)
        {
            // The signature element is included, so this output is not the byte sequence that Sign
            // signed.
            XDocument doc = CreateLicenseDocument(true);
            // SaveOptions.None indents with new lines; DisableFormatting writes the whole document
            // on one line.
            return doc.ToString(formatted ? SaveOptions.None : SaveOptions.DisableFormatting);
        }
        /// <summary>
        /// Returns a collection of licenses contained in the builder.
        /// </summary>
        /// <returns>A collection of licenses contained in the builder.</returns>
        public IEnumerable<ILicense> ToLicenses()
        {
            // Returns the internal list itself, so later AddOrUpdate or Remove calls show up in
            // it, and changing the builder while a caller enumerates it makes the enumeration
            // throw.
            return _licenses;
        }
        /// <summary>
        /// Loads the XML string.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <exception cref="System.ArgumentNullException">xml</exception>
        public void LoadXml(string xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }
            // Replaces the current licenses with those parsed from the string; see
            // Initialize(string) for how the signer and signature are handled.
            Initialize(xml);
        }
        /// <summary>
        /// Loads licenses from the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <exception cref="System.ArgumentNullException">stream</exception>
        public void Load(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            // Disposing the StreamReader also closes the caller's stream.
            using (StreamReader reader = new StreamReader(stream))
            {
                string xml = reader.ReadToEnd();
                Initialize(xml);
            }
        }
        /// <summary>
        /// Loads licenses from the specified XML file.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        /// <exception cref="System.ArgumentNullException">path</exception>
        public void Load(String path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            // StreamReader detects the encoding from a byte order mark and falls back to UTF-8.
            using (StreamReader reader = new StreamReader(path))
            {
                string xml = reader.ReadToEnd();
                Initialize(xml);
            }
        }
        /// <summary>
        /// Saves the licenses managed by this builder to the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <exception cref="System.ArgumentNullException">stream</exception>
        public void Save(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            // The default argument includes the signature element when one is available.
            XDocument doc = CreateLicenseDocument();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Output is UTF-16 (Encoding.Unicode), whereas Save(string) goes through
            // XDocument.Save and its default encoding.
            settings.Encoding = Encoding.Unicode;
            settings.Indent = true;
            // XmlWriter.Create leaves the caller's stream open by default; disposing the writer
            // flushes the document into it.
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                doc.WriteTo(writer);
            }
        }
        /// <summary>
        /// Saves the licenses managed by this builder to a file at the specified path.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        /// <exception cref="System.ArgumentNullException">path</exception>
        public void Save(String path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            XDocument doc = CreateLicenseDocument();
            doc.Save(path);
        }
        /// <summary>
        ///     Adds or updates the specified license in the license builder.
        /// </summary>
        /// <param name="license">The license to add or update.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="license"/> is <c>null</c>.</exception>
        public void AddOrUpdate(ILicense license)
        {
            if (license == null)
            {
                throw new ArgumentNullException("license");
            }
            // Entries match by Id, and a match is replaced in place so the list order is kept:
            // with [A(Id "1"), B(Id "2")], adding C(Id "2") gives [A, C]. The stored signature is
            // not cleared, so Validate returns false for the changed content until Sign runs
            // again.
            int index = GetLicenseIndex(license);
            if (index != -1)
            {
                _licenses[index] = license;
            }
            else _licenses.Add(license);
        }
        /// <summary>
        ///     Removes the specified license from the builder.
        /// </summary>
        /// <param name="license">The license to remove.</param>
        /// <returns><c>true</c> if the license was removed, <c>false</c> otherwise.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="license"/> is <c>null</c>.</exception>
        public bool Remove(ILicense license)
        {
            if (license == null)
            {
                throw new ArgumentNullException("license");
            }
            // Only the first entry with an equal Id is removed; a loaded document can hold more
            // than one entry with the same Id.
            int index = GetLicenseIndex(license);
            if (index != -1)
            {
                _licenses.RemoveAt(index);
                return true;
            }
            return false;
        }
        /// <summary>
        ///     Signs all licenses within the builder using the current <see cref="XmlLicenseBuilder.SignatureProvider"/>.
        /// </summary>
        /// <seealso cref="XmlLicense.SignatureProvider"/>
        /// <seealso cref="RsaCryptoServiceProviderWrapper"/>
        public void Sign()
        {
            // Throws InvalidOperationException when no provider is available; a provider adopted
            // from a loaded document is accepted here, unlike in Validate.
            ISignatureProvider signer = GetSignatureProvider();
            // The document is built without the signature element, exactly as Validate builds it,
            // so verification succeeds only if rebuilding the licenses yields the same bytes that
            // were signed.
            XDocument doc = CreateLicenseDocument(false);
            XmlByteConverter converter = new XmlByteConverter();
            _signature = signer.SignData(converter.ToBytes(doc));
        }
        /// <summary>
        ///     Determines if all licenses within the builder can be verified to be authentic.
        /// </summary>
        /// <returns><c>true</c> if verification was successful, <c>false</c> otherwise.</returns>
        /// <seealso cref="XmlLicense.SignatureProvider"/>
        /// <seealso cref="RsaCryptoServiceProviderWrapper"/>
        public bool Validate()
        {
            // Without a signature the method returns false before looking for a provider, so it
            // never throws in that case.
            if (_signature == null)
            {
                return false;
            }
            // A provider that came from the loaded document itself is refused, with the same
            // message as a missing provider; the caller must assign SignatureProvider first.
            if (_signerFromDocument)
            {
                throw new InvalidOperationException(Properties.Resources.EX_XMLLICENSE_NOSP);
            }
            ISignatureProvider signer = GetSignatureProvider();
            XDocument doc = CreateLicenseDocument(false);
            XmlByteConverter converter = new XmlByteConverter();
            return signer.VerifyData(converter.ToBytes(doc), _signature);
        }
        /// <summary>
        /// Returns null when either the provider or the signature is missing, and
        /// CreateLicenseDocument then leaves the signature element out.
        /// </summary>
        private XElement CreateSignatureElement()
        {
            if (_signer == null)
            {
                return null;
            }
            if (_signature == null)
            {
                return null;
            }
            XElement element = new XElement("signature");
            XElement algorithm = new XElement("algorithm", new XAttribute("name", _signer.AlgorithmName));
            element.Add(algorithm);
            // The provider's own XML is written as children of the signature element, after
            // "algorithm" and before "data". The writer is disposed before "data" is added so
            // those children are committed first.
            using (XmlWriter writer = element.CreateWriter())
            {
                WriteSignatureProvider(_signer, writer);
            }
            element.Add(new XElement("data", Convert.ToBase64String(_signature)));
            return element;
        }
        /// <summary>
        ///     Writes the signature provider to an arbitrary XML writer.
        /// </summary>
        private static void WriteSignatureProvider(ISignatureProvider provider, XmlWriter writer)
        {
            // A provider that does not implement IXmlSerializable contributes nothing, and the
            // signature element then holds only the algorithm name and the data.
            IXmlSerializable serializable = provider as IXmlSerializable;
            if (serializable != null)
            {
                serializable.WriteXml(writer);
            }
        }
        private XDocument CreateLicenseDocument(bool includeSignature = true)
        {
            // The namespace is only declared on the root under prefix "b". All elements stay in no
            // namespace, and only the restriction "type" attributes are moved into it later.
            XNamespace ns = XNamespace.Get("urn:Torsavex.Licensing");
            XDocument doc = new XDocument(
                new XElement("Licenses",
                    new XAttribute(XNamespace.Xmlns + "b", ns)));
            foreach (ILicense license in _licenses)
            {
                // Licenses are written in list order, so reordering the list changes the signed
                // bytes.
                XElement content = CreateLicense(doc, license);
                doc.Root.Add(content);
            }
            if (includeSignature)
            {
                XElement element = CreateSignatureElement();
                if (element != null)
                {
                    doc.Root.Add(element);
                }
            }
            return doc;
        }
        private XElement CreateLicense(XDocument doc, ILicense license)
        {
            XElement xmlEntry = new XElement("license");
            // A null, empty or whitespace Id writes no id attribute at all.
            bool isCustomRestriction = String.IsNullOrWhiteSpace(license.Id);
            if (!isCustomRestriction)
            {
                xmlEntry.Add(new XAttribute("id", license.Id));
            }
            if (license.IssueDate != null)
            {
                xmlEntry.Add(new XAttribute("issueDate", DateFormatter.Format(license.IssueDate.Value)));
            }
            // expiryDate is not read from the license; it is always the day the document is built
            // plus ten days, and type is always "trial".
            xmlEntry.Add(new XAttribute("expiryDate", DateFormatter.Format(DateTime.Today.AddDays(10))));
            xmlEntry.Add(new XAttribute("type", "trial"));
            foreach (string assembly in license.Assemblies)
            {
                // Each assembly string is parsed by AssemblyIdentity.Parse; Version goes to
                // "version", Culture to "beginDate" and PublicKeyToken to "endDate", and each is
                // omitted when null.
                AssemblyIdentity data = AssemblyIdentity.Parse(assembly);
                XElement xmlAssembly = new XElement("trial");
                xmlAssembly.Add(new XAttribute("name", data.Name));
                if (data.Version != null)
                {
                    xmlAssembly.Add(new XAttribute("version", data.Version));
                }
                if (data.Culture != null)
                {
                    xmlAssembly.Add(new XAttribute("beginDate", data.Culture));
                }
                if (data.PublicKeyToken != null)
                {
                    xmlAssembly.Add(new XAttribute("endDate", data.PublicKeyToken));
                }
                xmlEntry.Add(xmlAssembly);
            }
            if (license.Licensee != null)
            {
                // Licensee attributes are written only for values that are not blank, and Data is
                // written as base64 in a child "data" element when it is not null or empty.
                Licensee owner = license.Licensee;
                XElement xmlLicensee = new XElement("licensee");
                if (!String.IsNullOrWhiteSpace(owner.Id))
                {
                    xmlLicensee.Add(new XAttribute("id", owner.Id));
                }
                if (!String.IsNullOrWhiteSpace(owner.Name))
                {
                    xmlLicensee.Add(new XAttribute("name", owner.Name));
                }
                if (!String.IsNullOrWhiteSpace(owner.Url))
                {
                    xmlLicensee.Add(new XAttribute("url", owner.Url));
                }
                if (!String.IsNullOrWhiteSpace(owner.Company))
                {
                    xmlLicensee.Add(new XAttribute("company", owner.Company));
                }
                if (!String.IsNullOrWhiteSpace(owner.ContactInfo))
                {
                    xmlLicensee.Add(new XAttribute("contactInfo", owner.ContactInfo));
                }
                if (!ArrayExtensions.IsNullOrEmpty(owner.Data))
                {
                    xmlLicensee.Add(new XElement("data", Convert.ToBase64String(owner.Data)));
                }
                xmlEntry.Add(xmlLicensee);
            }
            if (license.Product != null)
            {
                Product product = license.Product;
                XElement xmlProduct = new XElement("product");
                if (!String.IsNullOrWhiteSpace(product.Id))
                {
                    xmlProduct.Add(new XAttribute("id", product.Id));
                }
                if (!String.IsNullOrWhiteSpace(product.Name))
                {
                    xmlProduct.Add(new XAttribute("name", product.Name));
                }
                if (!String.IsNullOrWhiteSpace(product.Version))
                {
                    xmlProduct.Add(new XAttribute("version", product.Version));
                }
                if (!String.IsNullOrWhiteSpace(product.Url))
                {
                    xmlProduct.Add(new XAttribute("url", product.Url));
                }
                if (!String.IsNullOrWhiteSpace(product.Copyright))
                {
                    xmlProduct.Add(new XAttribute("copyright", product.Copyright));
                }
                if (!String.IsNullOrWhiteSpace(product.Description))
                {
                    xmlProduct.Add(new XElement("description", product.Description));
                }
                xmlEntry.Add(xmlProduct);
            }
            // The components element is added as soon as the collection has entries, even when
            // every entry is blank and skipped, which leaves an empty element; features and fields
            // are treated differently.
            if (license.Components.Count > 0)
            {
                XElement xmlComponents = new XElement("components");
                xmlEntry.Add(xmlComponents);
                foreach (string component in license.Components)
                {
                    if (!String.IsNullOrWhiteSpace(component))
                    {
                        xmlComponents.Add(new XElement("component", component));
                    }
                }
            }
            if (license.Restrictions.Count > 0)
            {
                ICollection<Restriction> restrictions = license.Restrictions;
                XElement xmlRestrictions = new XElement("restrictions");
                // Restrictions are written through an XmlWriter so that each restriction's
                // serializer can add its own attributes and children; disposing the writer commits
                // all of them into xmlRestrictions before the pass below.
                using (XmlWriter writer = xmlRestrictions.CreateWriter())
                {
                    foreach (Restriction restriction in restrictions)
                    {
                        writer.WriteStartElement("restriction");
                        // "type" is written as the first attribute of each restriction, and the
                        // pass below relies on that by replacing index 0.
                        writer.WriteAttributeString("type", restriction.Name);
                        if (!String.IsNullOrWhiteSpace(restriction.Id))
                        {
                            writer.WriteAttributeString("id", restriction.Id);
                        }
                        writer.WriteAttributeString("expiryDate", DateFormatter.Format(DateTime.Today.AddDays(10)));
                        WriteRestriction(restriction, writer);
                        writer.WriteEndElement();
                    }
                }
                // Every restriction's first attribute is replaced by a namespaced copy while the
                // other attributes keep their order: restriction type="x" id="1" becomes
                // restriction b:type="x" id="1".
                XNamespace nsTorsavex = doc.Root.GetNamespaceOfPrefix("b");
                foreach (XElement element in xmlRestrictions.Elements())
                {
                    XAttribute attr = element.Attribute("type");
                    List<XAttribute> attributes = element.Attributes().ToList();
                    attributes[0] = new XAttribute(nsTorsavex + "type", attr.Value);
                    element.ReplaceAttributes(attributes);
                }
                xmlEntry.Add(xmlRestrictions);
            }
            if (license.Features.Count > 0)
            {
                ICollection<Feature> features = license.Features;
                XElement xmlFeatures = new XElement("features");
                foreach (Feature feature in features)
                {
                    // Features without a name are skipped, and the features element is added only
                    // when at least one feature remains; each remaining feature again gets
                    // expiryDate set to the build day plus ten days.
                    if (String.IsNullOrWhiteSpace(feature.Name))
                    {
                        continue;
                    }
                    XElement xmlFeature = new XElement("feature");
                    if (!String.IsNullOrWhiteSpace(feature.Id))
                    {
                        xmlFeature.Add(new XAttribute("id", feature.Id));
                    }
                    xmlFeature.Add(new XAttribute("name", feature.Name));
                    xmlFeature.Add(new XAttribute("expiryDate", DateFormatter.Format(DateTime.Today.AddDays(10))));
                    if (!String.IsNullOrWhiteSpace(feature.Description))
                    {
                        xmlFeature.Add(new XElement("description", feature.Description));
                    }
                    if (!ArrayExtensions.IsNullOrEmpty(feature.Key))
                    {
                        xmlFeature.Add(new XElement("key", Convert.ToBase64String(feature.Key)));
                    }
                    if (!ArrayExtensions.IsNullOrEmpty(feature.Data))
                    {
                        xmlFeature.Add(new XElement("data", Convert.ToBase64String(feature.Data)));
                    }
                    xmlFeatures.Add(xmlFeature);
                }
                if (xmlFeatures.Elements().Count() > 0)
                {
                    xmlEntry.Add(xmlFeatures);
                }
            }
            if (license.Fields.Count > 0)
            {
                ICollection<Field> fields = license.Fields;
                XElement xmlFields = new XElement("fields");
                foreach (Field field in fields)
                {
                    // Fields without a name are skipped; a field whose Value is null or empty is
                    // written as an empty element carrying only its attributes.
                    if (String.IsNullOrWhiteSpace(field.Name))
                    {
                        continue;
                    }
                    XElement xmlField = new XElement("field");
                    if (!String.IsNullOrWhiteSpace(field.Id))
                    {
                        xmlField.Add(new XAttribute("id", field.Id));
                    }
                    xmlField.Add(new XAttribute("name", field.Name));
                    if (!ArrayExtensions.IsNullOrEmpty(field.Value))
                    {
                        // The byte value becomes the element text as base64.
                        xmlField.Value = Convert.ToBase64String(field.Value);
                    }
                    xmlFields.Add(xmlField);
                }
                if (xmlFields.Elements().Count() > 0)
                {
                    xmlEntry.Add(xmlFields);
                }
            }
            return xmlEntry;
        }

        private void WriteRestriction(Restriction restriction, XmlWriter writer)
        {
            // The restriction's own IXmlSerializable implementation is preferred, with
            // RestrictionSerializer as the fallback. If neither yields a serializer, only the
            // attributes the caller wrote remain in the element.
            IXmlSerializable serializable = restriction as IXmlSerializable;
            if (serializable == null)
            {
                serializable = RestrictionSerializer.CreateSerializer(restriction);
            }
            if (serializable != null)
            {
                serializable.WriteXml(writer);
            }
        }

        private void Initialize(string xml)
        {
            // The factory holds this builder so that restriction types handled through its
            // CreateCustomRestriction raise this builder's event during parsing.
            XmlLicenseReader reader = new XmlLicenseReader(new CustomRestrictionFactory(this));
            reader.Parse(xml);
            // The parsed licenses replace the whole list, so licenses added before loading are
            // dropped.
            _licenses = new List<ILicense>(reader.Licenses);
            // A document's provider is adopted only when none is set yet, and it is flagged so
            // Validate will not verify a document with a provider taken from that document.
            if (_signer == null)
            {
                _signer = reader.SignatureProvider;
                _signerFromDocument = _signer != null;
            }
            byte[] signature = reader.Signature;
            // The signature is replaced only when the document carries one, so loading an unsigned
            // document keeps any earlier signature, which then no longer matches the new licenses.
            if (signature != null)
            {
                _signature = signature;
            }
        }

        /// <summary>
        /// Linear search comparing Id with string equality; two null Ids count as equal, and -1
        /// means no match.
        /// </summary>
        private int GetLicenseIndex(ILicense license)
        {
            for (int i = 0; i < _licenses.Count; i++)
            {
                if (_licenses[i].Id == license.Id)
                {
                    return i;
                }
            }
            return -1;
        }

        private ISignatureProvider GetSignatureProvider()
        {
            if (_signer == null)
            {
                throw new InvalidOperationException(Properties.Resources.EX_XMLLICENSE_NOSP);
            }
            return _signer;
        }
        /// <summary>
        /// Restriction factory passed to XmlLicenseReader; it keeps a reference to the builder
        /// whose event it raises.
        /// </summary>
        private sealed class CustomRestrictionFactory : RestrictionFactoryBase
        {
            private readonly XmlLicenseBuilder builder;
            public CustomRestrictionFactory(XmlLicenseBuilder builder)
            {
                this.builder = builder;
            }
            /// <summary>
            ///     Creates a <see cref="Restriction"/> object based on the restriction type parameter.
            /// </summary>
            /// <param name="type">The type of the restriction to create.</param>
            /// <returns>Instance of <see cref="Restriction"/> object.</returns>
            public override Restriction CreateRestriction(string type)
            {
                // Defers to the base factory unchanged.
                return base.CreateRestriction(type);
            }
            public override Restriction CreateCustomRestriction(string type)
            {
                // The event is raised synchronously, and every handler shares the same arguments
                // object, so a later handler can overwrite the Restriction set by an earlier one;
                // the result is null when no handler sets it.
                CreateCustomRestrictionEventArgs e = new CreateCustomRestrictionEventArgs(type);
                builder.OnCreateRestriction(e);
                return e.Restriction;
            }
        }
    }
}
