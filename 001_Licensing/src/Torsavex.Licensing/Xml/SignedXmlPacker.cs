/*
 * Turns XML into a byte array with every non-nested Signature element and its content left out, so
 * the bytes do not depend on the signature. Both public overloads wrap their input in an XmlReader
 * for ToBytes, which replays each node through WriteNode into an unindented writer with no
 * declaration. The skippingSignature flag is instance state shared across WriteNode calls.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Torsavex.Licensing
{
	internal sealed class SignedXmlPacker
	{
		private bool skippingSignature;
		
		public byte [] ToBytes (XContainer element)
		{
			using (var reader = element.CreateReader ()) {
				return ToBytes (reader);
			}
		}
		
		/// <summary>
		/// Comments and processing instructions are dropped while reading.
		/// </summary>
		public byte [] ToBytes (string xml)
		{
			var settings = new XmlReaderSettings ();
			settings.IgnoreProcessingInstructions = true;
			settings.IgnoreComments = true;
			using (var reader = XmlReader.Create (new StringReader (xml), settings)) {
				return ToBytes (reader);
			}
		}
		
		private byte [] ToBytes (XmlReader reader)
		{
			byte [] data;
			var settings = new XmlWriterSettings ();
			settings.OmitXmlDeclaration = true;
			settings.Encoding = Encoding.Unicode;
			settings.Indent = false;
			var backing = new StringBuilder ();
			using (var writer = XmlWriter.Create (backing, settings)) {
				while (reader.Read ())
					WriteNode (reader, writer);
			}
			// The bytes are the chars' in-memory form, two per char, so the array is twice the
			// text length.
			var charArray = backing.ToString ().ToCharArray ();
			data = new byte [charArray.Length * 2];
			Buffer.BlockCopy (charArray, 0, data, 0, data.Length);
			return data;
		}
		
		private void WriteNode (XmlReader reader, XmlWriter writer)
		{
			// While inside a signature, every node is discarded up to the closing Signature tag.
			if (skippingSignature) {
				if (reader.NodeType == XmlNodeType.EndElement &&
				    reader.LocalName == LicenseConstants.SignatureElement) {
					skippingSignature = false;
				}
				return;
			}
			
			switch (reader.NodeType) {
			case XmlNodeType.Element:
				if (reader.LocalName == LicenseConstants.SignatureElement) {
					// An empty Signature element has no end tag, so skipping is not entered.
					skippingSignature = !reader.IsEmptyElement;
					return;
				}
				writer.WriteStartElement (reader.Prefix, reader.LocalName, reader.NamespaceURI);
				if (reader.HasAttributes)
					writer.WriteAttributes (reader, true);
				// Self-closing elements produce no EndElement node, so they are closed here.
				if (reader.IsEmptyElement)
					writer.WriteEndElement ();
				break;
			case XmlNodeType.Text:
				writer.WriteString (reader.Value);
				break;
			case XmlNodeType.SignificantWhitespace:
				writer.WriteWhitespace (reader.Value);
				break;
			case XmlNodeType.CDATA:
				writer.WriteCData (reader.Value);
				break;
			case XmlNodeType.EntityReference:
				writer.WriteEntityRef (reader.Name);
				break;
			case XmlNodeType.ProcessingInstruction:
				writer.WriteProcessingInstruction (reader.Name, reader.Value);
				break;
			case XmlNodeType.DocumentType:
				writer.WriteDocType (reader.Name, reader.GetAttribute ("PUBLIC"), reader.GetAttribute ("SYSTEM"), reader.Value);
				break;
			case XmlNodeType.EndElement:
				// This writes an explicit closing tag even for an element with no content.
				writer.WriteFullEndElement ();
				break;
			// Any other node type, including insignificant whitespace, is left out of the output.
			default:
				return;
			}
		}
	}
}
