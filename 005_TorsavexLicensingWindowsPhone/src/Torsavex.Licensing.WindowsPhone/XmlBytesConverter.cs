/*
 * Turns XML into a byte array of UTF-16 code units. Input from an XContainer or a string is read
 * node by node, and each node is copied through CopyNode into an unindented writer. Elements with
 * one looked-up local name are dropped together with their content. That drop is tracked in the
 * skipping field, so an instance carries state from node to node during a conversion.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Text;

internal sealed class XmlBytesConverter
{
	private bool skipping = false;

	public byte[] ToBytes(XContainer container)
	{
		using (var reader = container.CreateReader())
		{
			return ToBytes(reader);
		}
	}

	/// <summary>
	/// Unlike the XContainer overload, this reader drops comments, processing instructions and
	/// whitespace before CopyNode sees them.
	/// </summary>
	public byte[] ToBytes(string xml)
	{
		var settings = new XmlReaderSettings();
		{
			settings.IgnoreComments = true;
			settings.IgnoreProcessingInstructions = true;
			settings.IgnoreWhitespace = true;
		};

		using (var stringReader = new StringReader(xml))
		{
			using (var reader = XmlReader.Create(stringReader, settings))
			{
				return ToBytes(reader);
			}
		}
	}

	private byte[] ToBytes(XmlReader reader)
	{
		var settings = new XmlWriterSettings();
		{
			settings.Encoding = Encoding.Unicode;
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
		};

		var builder = new StringBuilder();
		using (var writer = XmlWriter.Create(builder, settings))
		{
			while (reader.Read())
			{
				CopyNode(reader, writer);
			}
		}

		// The Encoding setting does not apply to a StringBuilder target, so the bytes come from
		// copying the chars in the machine's byte order. A 5-character result gives 10 bytes.
		char[] chars = builder.ToString().ToCharArray();
		var bytes = new byte[chars.Length * 2];
		System.Buffer.BlockCopy(chars, 0, bytes, 0, bytes.Length);
		return bytes;
	}

	private void CopyNode(XmlReader reader, XmlWriter writer)
	{
		if (skipping)
		{
			if (reader.NodeType != XmlNodeType.EndElement || reader.LocalName != StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 58225))
			{
				return;
			}

			skipping = false;
			return;
		}

		// Node types without a case, such as the XML declaration and comments, are not copied.
		switch (reader.NodeType)
		{
			case XmlNodeType.Element:
			{
				if (reader.LocalName == StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 58225))
				{
					skipping = !reader.IsEmptyElement;
					return;
				}

				writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
				writer.WriteAttributes(reader, true);

				// An empty element is followed by no EndElement node, so it has to be closed here.
				if (reader.IsEmptyElement)
				{
					writer.WriteEndElement();
				}

				break;
			}

			case XmlNodeType.EndElement:
			{
				// WriteFullEndElement keeps a source element written as a start and end tag in
				// that form, even when it has no content.
				writer.WriteFullEndElement();
				break;
			}

			case XmlNodeType.Text:
			{
				writer.WriteString(reader.Value);
				break;
			}

			case XmlNodeType.Whitespace:
			{
				writer.WriteWhitespace(reader.Value);
				break;
			}

			case XmlNodeType.CDATA:
			{
				writer.WriteCData(reader.Value);
				break;
			}

			case XmlNodeType.EntityReference:
			{
				writer.WriteEntityRef(reader.Name);
				break;
			}

			case XmlNodeType.ProcessingInstruction:
			{
				writer.WriteProcessingInstruction(reader.Name, reader.Value);
				break;
			}

			case XmlNodeType.DocumentType:
			{
				writer.WriteDocType(reader.Name, reader.GetAttribute(StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 61749)), reader.GetAttribute(StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 60190)), reader.Value);
				break;
			}
		}
	}
}
