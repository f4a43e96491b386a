/*
 * Keeps an in-memory list of licenses and turns it into an XML license document, which it can sign
 * and check. It also loads that document back from a string or stream. Sign and Validate both
 * serialize the document without its Signature element, so any license change after Sign makes
 * Validate return false until Sign is called again. ToXml, ToReadableString and Save serialize
 * with the Signature element, which appears only when a provider and a stored signature are both
 * present. Loading goes through XmlLicenseStore, and restriction types it cannot build itself are
 * passed to handlers of CreateCustomRestriction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Torsavex.Licensing
{
	public class XmlLicenseBuilder : ILicenseBuilder, ICreateCustomRestriction, IReadableLicenseString
	{
		/// <summary>
		/// Raised while loading, for each restriction type that the base factory leaves to
		/// CreateCustomRestriction; a handler supplies the object by setting the event args'
		/// Restriction.
		/// </summary>
		public event EventHandler<CreateCustomRestrictionEventArgs> CreateCustomRestriction;

		public ISignatureProvider SignatureProvider
		{
			get { return signer; }
			set { signer = value; }
		}

		/// <summary>
		/// Stays null when the parameterless constructor is used; Sign and Validate then throw
		/// until SignatureProvider is set or a loaded document supplies one.
		/// </summary>
		private ISignatureProvider signer;

		private List<ILicense> licenses;

		/// <summary>
		/// Set by Sign or by loading a signed document; BuildSignatureElement and Validate both
		/// treat null as unsigned.
		/// </summary>
		private byte[] signature;

		public bool HasSignature
		{
			// An empty array counts as no signature here, but Validate still passes it to
			// VerifyData because it only checks for null.
			get { return (this.signature != null && this.signature.Length > 0); }
		}

		static XmlLicenseBuilder()
		{
		}

		public XmlLicenseBuilder( ISignatureProvider signer )
		{
			if( signer == null )
				throw new ArgumentNullException( "signer" );

			this.SignatureProvider = signer;

			this.Initialize();
		}

		public XmlLicenseBuilder()
		{
			this.Initialize();
		}

		private void Initialize()
		{
			this.licenses = new List<ILicense>();
		}

		public string ToReadableString()
		{
			return ToXml( true );
		}

		private void OnCreateCustomRestriction( CreateCustomRestrictionEventArgs e )
		{
			var handler = this.CreateCustomRestriction;
			if( handler != null )
				handler( this, e );
		}

		public string ToXml( bool formatted = true )
		{
			XDocument xdoc = BuildDocument( true );
			return xdoc.ToString( formatted ? SaveOptions.None : SaveOptions.DisableFormatting );
		}

		public IEnumerable<ILicense> ToLicenses()
		{
			// Returns the live list itself, so callers see later AddOrUpdate, Remove and Load
			// changes.
			return this.licenses;
		}

		public void LoadXml( string xml )
		{
			if( xml == null )
				throw new ArgumentNullException( "xml" );

			Initialize( xml );
		}

		public void Load( Stream stream )
		{
			if( stream == null )
				throw new ArgumentNullException( "stream" );

			// Disposing the StreamReader also closes the caller's stream.
			using( var reader = new StreamReader( stream ) )
			{
				string input = reader.ReadToEnd();
				this.Initialize( input );
			}
		}

		public void Save( Stream stream )
		{
			if( stream == null )
				throw new ArgumentNullException( "stream" );

			var xdoc = BuildDocument( true );
			// Writes UTF-16 with indentation; XmlWriter's default settings leave the caller's
			// stream open after the writer is disposed.
			var settings = new XmlWriterSettings() { Indent = true, Encoding = Encoding.Unicode };
			using( var writer = XmlWriter.Create( stream, settings ) )
			{
				xdoc.WriteTo( writer );
			}
		}

		public void AddOrUpdate( ILicense license )
		{
			if( license == null )
				throw new ArgumentNullException( "license" );

			// Matches on Id alone, so a license with the same Id replaces the stored one in place
			// and keeps its position in the list.
			int index = this.FindLicense( license );
			if( index != -1 )
				this.licenses[ index ] = license;
			else
				this.licenses.Add( license );
		}

		public bool Remove( ILicense license )
		{
			if( license == null )
				throw new ArgumentNullException( "license" );

			int index = this.FindLicense( license );
			if( index != -1 )
			{
				this.licenses.RemoveAt( index );
				return true;
			}

			return false;
		}

		public void Sign()
		{
			ISignatureProvider signer = RequireSigner();
			// Builds without the Signature element so the signed bytes do not depend on the
			// signature itself; Validate rebuilds the same bytes to verify them.
			var xdoc = BuildDocument( false );
			var data = new XmlBytesConverter().ToBytes( xdoc );
			this.signature = signer.SignData( data );
		}

		public bool Validate()
		{
			// Checked before RequireSigner, so an unsigned builder returns false even when no
			// provider is attached.
			if( this.signature == null )
				return false;
			ISignatureProvider signer = RequireSigner();
			var xdoc = BuildDocument( false );
			var data = new XmlBytesConverter().ToBytes( xdoc );
			return signer.VerifyData( data, this.signature );
		}

		private XElement BuildSignatureElement()
		{
			ISignatureProvider signer = this.SignatureProvider;
			if( signer == null )
				return null;

			byte[] signature = this.signature;
			if( signature == null )
				return null;

			var elem = new XElement( "Signature" );

			var spElem = new XElement( "SignatureProvider", new XAttribute( "name", signer.AlgorithmName ) );
			elem.Add( spElem );

			// The writer appends the provider's own XML after the SignatureProvider child, so the
			// order is provider name, provider settings, then the Base64 signature in Data.
			using( var writer = elem.CreateWriter() )
			{
				WriteXml( signer, writer );
			}

			elem.Add( new XElement( "Data", Convert.ToBase64String( this.signature ) ) );

			return elem;
		}

		private static void WriteXml( ISignatureProvider signer, XmlWriter writer )
		{
			// Providers that do not implement IXmlSerializable add nothing beyond the name
			// attribute.
			var serializable = signer as IXmlSerializable;
			if( serializable != null )
			{
				serializable.WriteXml( writer );
			}
		}

		private XDocument BuildDocument( bool signed )
		{
			XDocument xdoc;

			XNamespace xmlns = XNamespace.Get( "http://schemas.microsoft.com/xlg/2009/XmlLicense" );

			// The root declares the xlg prefix; BuildLicenseElement looks it up again to qualify
			// each restriction's type attribute.
			object[] content = new object[]
					{
						new XElement("XmlLicense", new XAttribute(XNamespace.Xmlns + "xlg", xmlns)),
					};

			xdoc = new XDocument(content);

			foreach( var license in this.licenses )
			{
				var elem = BuildLicenseElement(xdoc, license);
				xdoc.Root.Add(elem);
			}

			// Only ToXml and Save pass true; signing and validation pass false.
			if( signed )
			{
				var sigElem = BuildSignatureElement();
				if( sigElem != null )
					xdoc.Root.Add(sigElem);
			}

			return xdoc;
		}

		private XElement BuildLicenseElement(XDocument xdoc, ILicense license)
		{
            var licenseElement = new XElement("License");
            if (!string.IsNullOrWhiteSpace(license.Id))
                licenseElement.Add(new XAttribute("id", license.Id));

            // Optional attributes are written only when they have a value; dates go through
            // XElementExtensions.FormatDateTime.
            if( license.IssueDate != null )
                licenseElement.Add(new XAttribute("issueDate", XElementExtensions.FormatDateTime(license.IssueDate.Value)));
            if( license.ExpireDate != null )
                licenseElement.Add(new XAttribute("expireDate", XElementExtensions.FormatDateTime(license.ExpireDate.Value)));
            if( !string.IsNullOrWhiteSpace(license.Type) )
                licenseElement.Add(new XAttribute("type", license.Type));

            foreach( var assembly in license.Assemblies )
            {
                // Each assembly string is parsed into parts, and the parsed PublicKeyToken is
                // written under the attribute name build.
                var entry = LicenseEntry.Parse(assembly);
                var element = new XElement("Assembly");
                element.Add(new XAttribute("name", entry.Name));
                if( entry.Version != null )
                    element.Add(new XAttribute("version", entry.Version));
                if( entry.Culture != null )
                    element.Add(new XAttribute("culture", entry.Culture));
                if( entry.PublicKeyToken != null )
                    element.Add(new XAttribute("build", entry.PublicKeyToken));
                licenseElement.Add(element);
            }

            var licensee = license.Licensee;
            if( licensee != null )
            {
                var elem = new XElement("Licensee");

                if( !string.IsNullOrWhiteSpace(licensee.Id) )
                    elem.Add(new XAttribute("id", licensee.Id));
                if( !string.IsNullOrWhiteSpace(licensee.Name) )
                    elem.Add(new XAttribute("name", licensee.Name));
                if( !string.IsNullOrWhiteSpace(licensee.Url) )
                    elem.Add(new XAttribute("url", licensee.Url));
                if( !string.IsNullOrWhiteSpace(licensee.Company) )
                    elem.Add(new XAttribute("company", licensee.Company));
                if( !string.IsNullOrWhiteSpace(licensee.ContactInfo) )
                    elem.Add(new XAttribute("contactInfo", licensee.ContactInfo));
                if( !ArrayMerger.IsNullOrEmpty(licensee.Data) )
                    elem.Add(new XElement("Data", Convert.ToBase64String(licensee.Data)));

                licenseElement.Add(elem);
            }

            var product = license.Product;
            if( product != null )
            {
                var elem = new XElement("Product");

                if( !string.IsNullOrWhiteSpace(product.Id) )
                    elem.Add(new XAttribute("id", product.Id));
                if( !string.IsNullOrWhiteSpace(product.Name) )
                    elem.Add(new XAttribute("name", product.Name));
                if( !string.IsNullOrWhiteSpace(product.Version) )
                    elem.Add(new XAttribute("version", product.Version));
                if( !string.IsNullOrWhiteSpace(product.Url) )
                    elem.Add(new XAttribute("url", product.Url));
                if( !string.IsNullOrWhiteSpace(product.Copyright) )
                    elem.Add(new XAttribute("copyright", product.Copyright));
                if( !string.IsNullOrWhiteSpace(product.Description) )
                    elem.Add(new XElement("Description", product.Description));

                licenseElement.Add(elem);
            }

            if( license.Components.Count > 0 )
            {
                // The container is attached before filtering, so a list holding only blank names
                // still yields an empty Components element.
                var elem = new XElement("Components");
                licenseElement.Add(elem);

                foreach( var item in license.Components )
                {
                    if( !string.IsNullOrWhiteSpace(item) )
                        elem.Add(new XElement("Component", item));
                }
            }

            if( license.Restrictions.Count > 0 )
            {
                var restrictions = license.Restrictions;

                var elem = new XElement("Restrictions");
                // Restrictions go through an XmlWriter because their custom content comes from
                // IXmlSerializable.WriteXml, which writes to a writer rather than building
                // XElements.
                using( var writer = elem.CreateWriter() )
                {
                    foreach( var item in restrictions )
                    {
                        writer.WriteStartElement("Restriction");
                        // Written first on purpose, so it is attribute zero when the type
                        // attribute is swapped for the namespaced one below.
                        writer.WriteAttributeString("type", item.Name);
                        if( !string.IsNullOrWhiteSpace(item.Id) )
                            writer.WriteAttributeString("id", item.Id);

                        if( item.ExpireDate != null )
                            writer.WriteAttributeString("expireDate", XElementExtensions.FormatDateTime(item.ExpireDate.Value));

                        WriteXml(item, writer);

                        writer.WriteEndElement();
                    }
                }

                //Qualify the type attribute with the license namespace
                XNamespace ns = xdoc.Root.GetNamespaceOfPrefix("xlg");
                foreach( var elem2 in elem.Elements() )
                {
                    var typeAttr = elem2.Attribute("type");
                    var restAttrs = elem2.Attributes().ToList();
                    // Replaces only the first attribute, which is type because it is written
                    // first, so id, expireDate and any serializer-written attributes keep their
                    // order.
                    restAttrs[0] = new XAttribute(ns + "type", typeAttr.Value);
                    elem2.ReplaceAttributes(restAttrs);
                }

                licenseElement.Add(elem);
            }

            if( license.Features.Count > 0 )
            {
                var fCollection = license.Features;

                var elem = new XElement("Features");
                // Features with a blank Name are skipped, and Features is attached only if at
                // least one survives; for example, two features with names " " and "Pro" yield one
                // Feature element.
                foreach( var item in fCollection )
                {
                    if( !string.IsNullOrWhiteSpace(item.Name) )
                    {
                        var elem2 = new XElement("Feature");
                        if( !string.IsNullOrWhiteSpace(item.Id) )
                            elem2.Add(new XAttribute("id", item.Id));
                        elem2.Add(new XAttribute("name", item.Name));
                        if( item.ExpireDate != null )
                            elem2.Add(new XAttribute("expireDate", XElementExtensions.FormatDateTime(item.ExpireDate.Value)));

                        if( !string.IsNullOrWhiteSpace(item.Description) )
                            elem2.Add(new XElement("Description", item.Description));
                        if( !ArrayMerger.IsNullOrEmpty(item.Key) )
                            elem2.Add(new XElement("Key", Convert.ToBase64String(item.Key)));
                        if( !ArrayMerger.IsNullOrEmpty(item.Data) )
                            elem2.Add(new XElement("Data", Convert.ToBase64String(item.Data)));

                        elem.Add(elem2);
                    }
                }

                if( elem.Elements().Count() > 0 )
                    licenseElement.Add(elem);
            }

            if( license.Fields.Count > 0 )
            {
                var fCollection = license.Fields;

                var elem = new XElement("Fields");
                foreach( var item in fCollection )
                {
                    if( !string.IsNullOrWhiteSpace(item.Name) )
                    {
                        var elem2 = new XElement("Field");
                        if( !string.IsNullOrWhiteSpace(item.Id) )
                            elem2.Add(new XAttribute("id", item.Id));
                        elem2.Add(new XAttribute("name", item.Name));
                        // The field value is stored as Base64 element text; a null or empty value
                        // leaves the Field element with no content.
                        if( !ArrayMerger.IsNullOrEmpty(item.Value) )
                            elem2.Value = Convert.ToBase64String(item.Value);

                        elem.Add(elem2);
                    }
                }

                if( elem.Elements().Count() > 0 )
                    licenseElement.Add(elem);
            }

			return licenseElement;
		}

		private void WriteXml(Restriction item, XmlWriter writer)
		{
			var serializable = item as IXmlSerializable;
			// Falls back to RestrictionXmlSerializer when the restriction cannot write itself; if
			// that also returns null, only the type, id and expireDate attributes are written.
			if (serializable == null)
				serializable = RestrictionXmlSerializer.Create(item);

			if (serializable != null)
				serializable.WriteXml(writer);
		}

		private void Initialize( string input )
		{
			// The factory keeps a reference to this builder so that unknown restriction types
			// raise this builder's event during the load.
			var reader = new XmlLicenseStore( new EventRestrictionFactory( this ) );
			reader.Load( input );

			// Replaces the whole list; licenses added before the load are discarded.
			this.licenses = new List<ILicense>( reader.Licenses );

			// Overwrites the existing provider and signature only when the input supplies them, so
			// values from before the load remain otherwise.
			if( reader.SignatureProvider != null )
				this.signer = reader.SignatureProvider;

			if( reader.Signature != null )
				this.signature = reader.Signature;
		}

		/// <summary>
		/// Attempts to find the specified license within the builder.
		/// </summary>
		/// <param name="license">The license to find.</param>
		/// <returns>The index of the license if found; -1 if not found.</returns>
		private int FindLicense(ILicense license)
		{
			for( int i = 0; i < this.licenses.Count; i++ )
			{
				ILicense temp = this.licenses[i];
				// Compares Ids with string equality, so two licenses with null Ids count as the
				// same license, and only the first match is returned.
				if( temp.Id == license.Id )
					return i;
			}

			return -1;
		}

		private ISignatureProvider RequireSigner()
		{
			if( this.SignatureProvider == null )
				throw new InvalidOperationException( "A signature provider is not attached to this license." );

			return this.SignatureProvider;
		}

		private sealed class EventRestrictionFactory : RestrictionFactory
		{
			private readonly XmlLicenseBuilder builder;

			public EventRestrictionFactory( XmlLicenseBuilder builder )
			{
				this.builder = builder;
			}

			public override Restriction CreateRestriction( string type )
			{
				// Leaves built-in types to the base factory unchanged.
				Restriction restriction = base.CreateRestriction( type );
				return restriction;
			}

			public override Restriction CreateCustomRestriction( string type )
			{
				var e = new CreateCustomRestrictionEventArgs( type );
				this.builder.OnCreateCustomRestriction( e );
				// Null unless some handler set Restriction, including when no handler is attached.
				return e.Restriction;
			}
		}
	}
}
