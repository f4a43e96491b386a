using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Reads an XML license document as <see cref="XmlLicenseBuilder"/> writes it.
	/// </summary>
	internal sealed class LicenseLoader
	{
		private static readonly XNamespace LicenseNamespace = XNamespace.Get("urn:xml-license");

		private readonly IRestrictionFactory factory;
		private readonly List<XmlLicense> licenses = new List<XmlLicense>();

		public LicenseLoader(IRestrictionFactory factory)
		{
			if (factory == null)
				throw new ArgumentNullException("factory");

			this.factory = factory;
		}

		/// <summary>
		/// Gets the licenses read from the document.
		/// </summary>
		public IList<XmlLicense> Licenses
		{
			get { return licenses; }
		}

		/// <summary>
		/// Gets the signature provider embedded in the document, if any.
		/// </summary>
		public ISignatureProvider SignatureProvider { get; private set; }

		/// <summary>
		/// Gets the signature of the document, if any.
		/// </summary>
		public byte[] Signature { get; private set; }

		public void Load(string xml)
		{
			if (xml == null)
				throw new ArgumentNullException("xml");

			XElement root = XDocument.Parse(xml).Root;
			if (root.Name.LocalName != "Licenses")
				throw new InvalidOperationException("The document is not a license document.");

			foreach (XElement element in root.Elements("License"))
				licenses.Add(ReadLicense(element));

			XElement provider = root.Element(LicenseConstants.SignatureElement);
			if (provider != null)
				ReadSignatureProvider(provider);
		}

		private XmlLicense ReadLicense(XElement element)
		{
			var license = new XmlLicense(element);
			license.Id = element.GetAttributeValue(LicenseConstants.IdAttribute, null);
			license.IssueDate = element.GetAttributeDateTime("Issued");
			license.ExpireDate = element.GetAttributeDateTime(LicenseConstants.ExpireDateAttribute);
			license.Type = element.GetAttributeValue("Type", null);

			foreach (XElement item in element.Elements("Assembly"))
			{
				var assembly = new AssemblyDescriptor(item.GetAttributeValue("Name"), item.GetAttributeValue("Version", null))
				{
					Culture = item.GetAttributeValue("Culture", null),
					PublicKeyToken = item.GetAttributeValue("PublicKeyToken", null)
				};
				license.Assemblies.Add(assembly.ToString());
			}

			XElement licensee = element.Element("Licensee");
			if (licensee != null)
			{
				license.Licensee = new Licensee
				{
					Id = licensee.GetAttributeValue("Id"),
					Name = licensee.GetAttributeValue("Name"),
					Url = licensee.GetAttributeValue("Url"),
					Company = licensee.GetAttributeValue("Company"),
					ContactInfo = licensee.GetAttributeValue("ContactInfo"),
					Data = licensee.GetChildElementBytes("Data")
				};
			}

			XElement product = element.Element("Product");
			if (product != null)
			{
				license.Product = new Product
				{
					Id = product.GetAttributeValue("Id"),
					Name = product.GetAttributeValue("Name"),
					Version = product.GetAttributeValue("Version"),
					Url = product.GetAttributeValue("Url"),
					Copyright = product.GetAttributeValue("Copyright"),
					Description = product.GetChildElementValue("Description")
				};
			}

			foreach (XElement item in element.Elements("Components").Elements("Component"))
				license.Components.Add(item.Value);

			foreach (XElement item in element.Elements("Restrictions").Elements("Restriction"))
			{
				Restriction restriction = ReadRestriction(item);
				if (restriction != null)
					license.Restrictions.Add(restriction);
			}

			foreach (XElement item in element.Elements("Features").Elements("Feature"))
			{
				license.Features.Add(new Feature(item.GetAttributeValue("Name"))
				{
					Id = item.GetAttributeValue("Id"),
					ExpireDate = item.GetAttributeDateTime(LicenseConstants.ExpireDateAttribute),
					Description = item.GetChildElementValue("Description"),
					Key = item.GetChildElementBytes("Key"),
					Data = item.GetChildElementBytes("Data")
				});
			}

			foreach (XElement item in element.Elements("Fields").Elements("Field"))
				license.Fields.Add(new Field(item.GetAttributeValue("Name"), item.DecodeBase64Content()) { Id = item.GetAttributeValue("Id") });

			return license;
		}

		private Restriction ReadRestriction(XElement element)
		{
			string type = (string)element.Attribute(LicenseNamespace + "Type");
			Restriction restriction = type != null ? factory.CreateRestriction(type) : null;
			if (restriction == null)
				return null;

			IXmlSerializable serializable = restriction as IXmlSerializable ?? RestrictionXmlSerializer.CreateSerializer(restriction);
			if (serializable != null)
			{
				using (var reader = element.CreateReader())
				{
					serializable.ReadXml(reader);
				}
			}

			return restriction;
		}

		private void ReadSignatureProvider(XElement element)
		{
			XElement signature = element.Element("Signature");
			if (signature != null)
				Signature = signature.DecodeBase64Content();

			XElement algorithm = element.Element("Algorithm");
			if (algorithm == null || algorithm.GetAttributeValue("Name") != "ECDSA")
				return;

			IXmlSerializable provider = new ECDsaSignature();
			using (var reader = element.CreateReader())
			{
				provider.ReadXml(reader);
			}
			SignatureProvider = (ISignatureProvider)provider;
		}
	}
}
