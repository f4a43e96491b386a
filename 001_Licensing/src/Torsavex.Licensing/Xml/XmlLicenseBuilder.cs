using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;

namespace Torsavex.Licensing
{
	/// <summary>
	/// License file builder.
	/// </summary>
	public class XmlLicenseBuilder : ILicenseBuilder, ICreateCustomRestriction, IReadableLicenseString
	{
		private ISignatureProvider signatureProvider;
		private ISignatureProvider embeddedSignatureProvider;
		private List<ILicense> licenses;
		private byte[] signature;

		/// <summary>
		/// Occurs when custom restriction must be created.
		/// </summary>
		public event EventHandler<CreateCustomRestrictionEventArgs> CreateCustomRestriction;

		/// <summary>
		/// Gets or sets <see cref="ISignatureProvider"/> used to generate license signature.
		/// </summary>
		/// <value>
		/// The signature provider.
		/// </value>
		public ISignatureProvider SignatureProvider
		{
			get { return signatureProvider; }
			set { signatureProvider = value; }
		}

		/// <summary>
		/// Gets a value indicating whether license file has been signed.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if signed; otherwise, <see langword="false"/>.
		/// </value>
		public bool HasSignature
		{
			get { return signature != null && signature.Length > 0; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlLicenseBuilder"/> class using specified signature provider.
		/// </summary>
		/// <param name="signer">The signer.</param>
		/// <exception cref="ArgumentNullException"><paramref name="signer"/> is a <see langword="null" />.</exception>
		public XmlLicenseBuilder(ISignatureProvider signer)
		{
			if (signer == null)
				throw new ArgumentNullException("signer");

			SignatureProvider = signer;
			this.Init();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlLicenseBuilder" /> class.
		/// </summary>
		public XmlLicenseBuilder()
		{
			this.Init();
		}

		private void Init()
		{
			this.licenses = new List<ILicense>();
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents license.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents in human readable format of license.
		/// </returns>
		public string ToReadableString()
		{
			return this.ToXml();
		}

		/// <summary>
		/// Parses the specified license.
		/// </summary>
		/// <param name="license">The license, must be in XML or human readable format.</param>
		/// <exception cref="ArgumentNullException"><paramref name="license"/> is a <see langword="null" />.</exception>
		public void Parse(string license)
		{
			if (license == null)
				throw new ArgumentNullException("license");

			this.LoadXmlCore(license);
		}

		private void OnCreateCustomRestriction(CreateCustomRestrictionEventArgs e)
		{
			var handler = CreateCustomRestriction;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents XML format of license.
		/// </summary>
		/// <param name="formatted">if set to <c>true</c> returns formatted XML.</param>
		/// <returns>
		/// A <see cref="System.String" /> that represents XML format of license.
		/// </returns>
		public string ToXml(bool formatted = true)
		{
			var xml = this.CreateXDocument(true);
			return xml.ToString(formatted ? SaveOptions.None : SaveOptions.DisableFormatting);
		}

		/// <summary>
		/// Returns licenses into this builder.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<ILicense> ToLicenses()
		{
			return this.licenses;
		}

		/// <summary>
		/// Loads the XML.
		/// </summary>
		/// <param name="xml">The XML document.</param>
		/// <exception cref="ArgumentNullException"><paramref name="xml"/> is a <see langword="null" />.</exception>
		public void LoadXml(string xml)
		{
			if (xml == null)
				throw new ArgumentNullException("xml");

			this.LoadXmlCore(xml);
		}

		/// <summary>
		/// Loads the specified license from the stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <exception cref="ArgumentNullException"><paramref name="stream"/> is a <see langword="null" />.</exception>
		public void Load(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			using (var reader = new StreamReader(stream))
			{
				string xml = reader.ReadToEnd();
				this.LoadXmlCore(xml);
			}
		}

		/// <summary>
		/// Saves this builder to the stream using XML format.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <exception cref="ArgumentNullException"><paramref name="stream"/> is a <see langword="null" />.</exception>
		public void Save(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			XDocument xml = this.CreateXDocument(true);
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = System.Text.Encoding.Unicode;
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				xml.WriteTo(writer);
			}
		}

		/// <summary>
		/// Adds new or updates license to this builder. 
		/// If license with the same ID already exists it will be removed and the new version added at the end, otherwise new version will be added.
		/// </summary>
		/// <param name="license"></param>
		/// <exception cref="ArgumentNullException"><paramref name="license"/> is a <see langword="null" />.</exception>
		public void AddOrUpdate(ILicense license)
		{
			if (license == null)
				throw new ArgumentNullException("license");

			int index = this.FindIndexById(license);
			if (index != -1)
			{
				this.licenses.RemoveAt(index);
			}

			this.licenses.Add(license);
		}

		/// <summary>
		/// Removes the specified license from this builder.
		/// </summary>
		/// <param name="license">The license.</param>
		/// <returns>Returns <see langword="true" /> if license has been removed; otherwise <see langword="false" />.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="license"/> is a <see langword="null" />.</exception>
		public bool Remove(ILicense license)
		{
			if (license == null)
				throw new ArgumentNullException("license");

			int index = this.FindIndexById(license);
			if (index != -1)
			{
				this.licenses.RemoveAt(index);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Signs this instance with <see cref="ISignatureProvider" />.
		/// </summary>
		public void Sign()
		{
			var signer = GetSignatureProviderOrFail();
			var doc = this.CreateXDocument(false);

			SignedXmlPacker packer = new SignedXmlPacker();
			this.signature = signer.SignData(packer.ToBytes(doc));
		}

		/// <summary>
		/// Validates the signature of this licensing file.
		/// </summary>
		/// <returns>Returns <see langword="true" /> is signature is valid; otherwise <see langword="false" />.</returns>
		public bool Validate()
		{
			var signer = this.GetSignatureProviderOrFail();
			var doc = this.CreateXDocument(false);

			SignedXmlPacker packer = new SignedXmlPacker();
			return signer.VerifyData(packer.ToBytes(doc), this.signature);
		}

		private XElement SerializedSignatureProvider()
		{
			var provider = this.signatureProvider ?? this.embeddedSignatureProvider;
			if(provider == null)
				return null;

			if(this.signature == null)
				return null;

			var element = new XElement("SignatureProvider");
			var algorithm = new XElement("Algorithm", new XAttribute("Name", provider.AlgorithmName));
			element.Add(algorithm);

			using (var writer = element.CreateWriter())
			{
				Serialize(provider, writer);
			}
			element.Add(new XElement("Signature", Convert.ToBase64String(this.signature)));
			return element;
		}

		private static void Serialize(ISignatureProvider signatureProvider, XmlWriter writer)
		{
			var serializable = signatureProvider as IXmlSerializable;
			if (serializable != null)
			{
				serializable.WriteXml(writer);
			}
		}

		private XDocument CreateXDocument(bool includeSignature)
		{
			var ns = XNamespace.Get("urn:xml-license");
			XDocument doc = new XDocument(
				new XElement("Licenses", new XAttribute(XNamespace.Xmlns + "lic", ns)));

			foreach (ILicense license in this.licenses)
			{
				XElement element = this.BuildLicense(doc, license);
				doc.Root.Add(element);
			}

			if (includeSignature)
			{
				XElement signatureElement = this.SerializedSignatureProvider();
				if (signatureElement != null)
				{
					doc.Root.Add(signatureElement);
				}
			}

			return doc;
		}

		private XElement BuildLicense(XDocument doc, ILicense license)
		{
			XElement el = new XElement("License");

			bool hasId = !string.IsNullOrWhiteSpace(license.Id);
			if (hasId)
				el.Add(new XAttribute("Id", license.Id));

			if (license.IssueDate != null)
				el.Add(new XAttribute("Issued", XmlExtensions.FormatIsoDateTime(license.IssueDate.Value)));

			el.Add(new XAttribute("Expires", XmlExtensions.FormatIsoDateTime(DateTime.Today.AddDays(10))));
			el.Add(new XAttribute("Type", "Standard"));

			foreach (var item in license.Assemblies)
			{
				var assembly = AssemblyDescriptor.ParseDescriptor(item);
				var newItem = new XElement("Assembly");
				newItem.Add(new XAttribute("Name", assembly.Name));

				if (assembly.Version != null)
					newItem.Add(new XAttribute("Version", assembly.Version));

				if (assembly.Culture != null)
					newItem.Add(new XAttribute("Culture", assembly.Culture));

				if (assembly.PublicKeyToken != null)
					newItem.Add(new XAttribute("PublicKeyToken", assembly.PublicKeyToken));

				el.Add(newItem);
			}

			if (license.Licensee != null)
			{
				var licensee = license.Licensee;
				var item = new XElement("Licensee");
				if (!string.IsNullOrWhiteSpace(licensee.Id))
					item.Add(new XAttribute("Id", licensee.Id));

				if (!string.IsNullOrWhiteSpace(licensee.Name))
					item.Add(new XAttribute("Name", licensee.Name));

				if (!string.IsNullOrWhiteSpace(licensee.Url))
					item.Add(new XAttribute("Url", licensee.Url));

				if (!string.IsNullOrWhiteSpace(licensee.Company))
					item.Add(new XAttribute("Company", licensee.Company));

				if (!string.IsNullOrWhiteSpace(licensee.ContactInfo))
					item.Add(new XAttribute("ContactInfo", licensee.ContactInfo));

				if (!ArrayExtensions.IsNullOrEmpty(licensee.Data))
					item.Add(new XElement("Data", Convert.ToBase64String(licensee.Data)));

				el.Add(item);
			}

			if (license.Product != null)
			{
				var product = license.Product;
				var item = new XElement("Product");
				if (!string.IsNullOrWhiteSpace(product.Id))
					item.Add(new XAttribute("Id", product.Id));

				if (!string.IsNullOrWhiteSpace(product.Name))
					item.Add(new XAttribute("Name", product.Name));

				if (!string.IsNullOrWhiteSpace(product.Version))
					item.Add(new XAttribute("Version", product.Version));

				if (!string.IsNullOrWhiteSpace(product.Url))
					item.Add(new XAttribute("Url", product.Url));

				if (!string.IsNullOrWhiteSpace(product.Copyright))
					item.Add(new XAttribute("Copyright", product.Copyright));

				if (!string.IsNullOrWhiteSpace(product.Description))
					item.Add(new XElement("Description", product.Description));

				el.Add(item);
			}

			if (license.Components.Count > 0)
			{
				XElement components = new XElement("Components");
				el.Add(components);
				foreach (var item in license.Components)
				{
					if (!string.IsNullOrWhiteSpace(item))
					{
						components.Add(new XElement("Component", item));
					}
				}
			}

			if (license.Restrictions.Count > 0)
			{
				var restrictions = license.Restrictions;
				XElement container = new XElement("Restrictions");
				using (XmlWriter writer = container.CreateWriter())
				{
					foreach (var item in restrictions)
					{
						writer.WriteStartElement("Restriction");
						writer.WriteAttributeString("Type", item.Name);

						if (!string.IsNullOrWhiteSpace(item.Id))
							writer.WriteAttributeString("Id", item.Id);

						string expires = XmlExtensions.FormatIsoDateTime(DateTime.Today.AddDays(10));
						writer.WriteAttributeString("Expires", expires);

						this.WriteRestrictionData(item, writer);

						writer.WriteEndElement();
					}
				}

				var ns = doc.Root.GetNamespaceOfPrefix("lic");
				foreach (var item in container.Elements())
				{
					var attr = item.Attribute("Type");
					var attrs = item.Attributes().ToList();
					attrs[0] = new XAttribute(ns + "Type", attr.Value);
					item.ReplaceAttributes(attrs);
				}
				el.Add(container);
			}

			if (license.Features.Count > 0)
			{
				var features = license.Features;
				XElement container = new XElement("Features");
				foreach (var item in features)
				{
					if (!string.IsNullOrWhiteSpace(item.Name))
					{
						XElement feature = new XElement("Feature");
						if (!string.IsNullOrWhiteSpace(item.Id))
							feature.Add(new XAttribute("Id", item.Id));

						feature.Add(new XAttribute("Name", item.Name));
						feature.Add(new XAttribute("Expires", XmlExtensions.FormatIsoDateTime(DateTime.Today.AddDays(10))));

						if (!string.IsNullOrWhiteSpace(item.Description))
							feature.Add(new XElement("Description", item.Description));

						if (!ArrayExtensions.IsNullOrEmpty(item.Key))
							feature.Add(new XElement("Key", Convert.ToBase64String(item.Key)));

						if (!ArrayExtensions.IsNullOrEmpty(item.Data))
							feature.Add(new XElement("Data", Convert.ToBase64String(item.Data)));

						container.Add(feature);
					}
				}

				if (container.Elements().Count() > 0)
				{
					el.Add(container);
				}
			}

			if (license.Fields.Count > 0)
			{
				var attributes = license.Fields;
				XElement container = new XElement("Fields");
				foreach (var item in attributes)
				{
					if (!string.IsNullOrWhiteSpace(item.Name))
					{
						var field = new XElement("Field");
						if (!string.IsNullOrWhiteSpace(item.Id))
							field.Add(new XAttribute("Id", item.Id));

						field.Add(new XAttribute("Name", item.Name));

						if (!ArrayExtensions.IsNullOrEmpty(item.Value))
							field.Value = Convert.ToBase64String(item.Value);

						container.Add(field);
					}
				}

				if (container.Elements().Count() > 0)
				{
					el.Add(container);
				}
			}

			return el;
		}

		private void WriteRestrictionData(Restriction restriction, XmlWriter writer)
		{
			IXmlSerializable serializable = restriction as IXmlSerializable;
			if (serializable == null)
			{
				serializable = RestrictionXmlSerializer.CreateSerializer(restriction);
			}
			
			if (serializable != null)
			{
				serializable.WriteXml(writer);
			}
		}

		private void LoadXmlCore(string xml)
		{
			var loader = new LicenseLoader(new CustomRestrictionFactory(this));
			loader.Load(xml);
			this.licenses = new List<ILicense>(loader.Licenses);

			this.embeddedSignatureProvider = loader.SignatureProvider;
			var value = loader.Signature;
			if (value != null)
			{
				this.signature = value;
			}
		}

		private int FindIndexById(ILicense license)
		{
			for (int i = 0; i < this.licenses.Count; i++)
			{
				if (this.licenses[i].Id == license.Id)
				{
					return i;
				}
			}

			return -1;
		}

		private ISignatureProvider GetSignatureProviderOrFail()
		{
			if (this.signatureProvider == null)
				throw new InvalidOperationException("No signature provider");

			return this.signatureProvider;
		}

		/// <summary>
		/// Creates restrictions for the license loader, raising the builder event for custom ones.
		/// </summary>
		private sealed class CustomRestrictionFactory : RestrictionFactoryBase
		{
			private readonly XmlLicenseBuilder builder;

			/// <summary>
			/// Initializes a new instance of the <see cref="CustomRestrictionFactory"/> class.
			/// </summary>
			/// <param name="builder">The builder.</param>
			public CustomRestrictionFactory(XmlLicenseBuilder builder)
			{
				this.builder = builder;
			}

			/// <summary>
			/// Creates <see cref="Restriction" /> object by its name.
			/// </summary>
			/// <param name="type"></param>
			/// <returns>
			/// Restriction object.
			/// </returns>
			public override Restriction CreateRestriction(string type)
			{
				return base.CreateRestriction(type);
			}

			/// <summary>
			/// Creates a custom restriction by raising the builder's event.
			/// </summary>
			/// <param name="name">The name of the custom restriction.</param>
			/// <returns></returns>
			public override Restriction CreateRestrictionFromEvent(string name)
			{
				CreateCustomRestrictionEventArgs args = new CreateCustomRestrictionEventArgs(name);
				builder.OnCreateCustomRestriction(args);
				return args.Restriction;
			}
		}
	}
}
