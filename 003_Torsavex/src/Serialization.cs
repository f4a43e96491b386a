/*
 * Maps licence restriction objects to and from XML attributes and elements, and turns XML into a
 * byte array. RestrictionSerializer.CreateSerializer picks a serializer subclass by the
 * restriction's runtime type. The base class holds the shared attribute parsing and text reading
 * that TrialRestrictionSerializer.ReadXml calls while it walks the reader. XmlBytesConverter
 * copies nodes from a reader into a string while dropping one named element and everything inside
 * it, then returns the string's UTF-16 code units as bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Torsavex.Licensing;

class RestrictionSerializer
{
	/// <summary>
	/// Checks the types in order and returns the serializer for the first match. Any other
	/// Restriction, and null, gives null.
	/// </summary>
	public static IXmlSerializable CreateSerializer(Restriction rt)
	{
		if (rt is BetaRestriction)
			return new BetaRestrictionSerializer((BetaRestriction)rt);
		else if (rt is DomainRestriction)
			return new DomainRestrictionSerializer((DomainRestriction)rt);
		else if (rt is HardwareRestriction)
			return new HardwareRestrictionSerializer((HardwareRestriction)rt);
		else if (rt is TrialRestriction)
			return new TrialRestrictionSerializer((TrialRestriction)rt);
		else if (rt is UsageRestriction)
			return new UsageRestrictionSerializer((UsageRestriction)rt);
		else
			return null;
    }

    private readonly Restriction target;

    public RestrictionSerializer(Restriction target)
	{
		this.target = target;
	}

	/// <summary>
	/// Expects the reader to be on an attribute. Returns true only when the attribute was an
	/// identity field and has been stored, so callers can skip their own switch. For ExpireDate,
	/// the DateTimeOffset's DateTime keeps the written clock time and drops the offset.
	/// </summary>
	public bool ReadIdentityElement(XmlReader reader)
    {
        switch (reader.Name)
        {
            case "AddOnId":
                target.Id = reader.Value;
                break;
            case "ExpireDate":
                target.ExpireDate = XmlConvert.ToDateTimeOffset(reader.Value).DateTime;
                break;
            default:
                return false;
        }
        return true;
    }
    /// <summary>
    /// Joins consecutive text, CDATA and whitespace nodes and stops at the first node of any other
    /// kind, leaving the reader there. For example, &lt;Terms&gt;a&lt;![CDATA[b]]&gt;&lt;/Terms&gt;
    /// returns "ab" with the reader on the end tag.
    /// </summary>
    public string ReadTextContent(XmlReader reader)
    {
        // If the reader sits on an attribute, this returns it to the owning element so the element
        // checks below see it.
        reader.MoveToElement();

        if (reader.NodeType == XmlNodeType.Element)
        {
            if (reader.IsEmptyElement)
                return string.Empty;

            if (!reader.Read())
                throw new InvalidOperationException("Invalid xml format");

            if (reader.NodeType == XmlNodeType.EndElement) return string.Empty;
        }

        var sb = new StringBuilder();

        while (reader.NodeType == XmlNodeType.Text
            || reader.NodeType == XmlNodeType.CDATA
            || reader.NodeType == XmlNodeType.Whitespace
            || reader.NodeType == XmlNodeType.SignificantWhitespace)
        {
            sb.Append(reader.Value);
            if (!reader.Read())
                break;
        }

        return sb.ToString();
    }
}

sealed class TrialRestrictionSerializer : RestrictionSerializer, IXmlSerializable
{
	private readonly TrialRestriction target;

	public TrialRestrictionSerializer(TrialRestriction target)
        : base(target)
	{
		this.target = target;
	}

	public System.Xml.Schema.XmlSchema GetSchema()
	{
		return null;
	}

	/// <summary>
	/// Handles every node from the current position until the reader runs out. The lookup-named
	/// element supplies attributes, and the Terms element supplies text. Unknown attributes and
	/// elements are ignored, and malformed numbers or times throw from XmlConvert.
	/// </summary>
	public void ReadXml(System.Xml.XmlReader reader)
	{
		do
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					if (reader.Name == StringResources.LookupString(13866))
					{
						for (int i = 0; i < reader.AttributeCount; i++)
						{
							reader.MoveToAttribute(i);
							// Identity attributes are stored by the base class, so the switch
							// below only sees trial-specific names.
							if (ReadIdentityElement(reader)) continue;
							switch (reader.Name)
							{
                                case "Days":
                                    target.ExpireDays = XmlConvert.ToInt32(reader.Value);
                                    break;
                                case "RunInstances":
                                    target.RunInstances = XmlConvert.ToInt32(reader.Value);
                                    break;
                                case "RunCount":
                                    target.RunCount = XmlConvert.ToInt32(reader.Value);
                                    break;
                                case "RunTime":
                                    target.RunTime = XmlConvert.ToTimeSpan(reader.Value);
                                    break;
							}
						}
					}
					else if (reader.Name == "Terms")
						target.Terms = ReadTextContent(reader);
					break;
			}
		} while (reader.Read());
	}


	/// <summary>
	/// Null properties produce no attribute. All attributes must be written before the Terms child
	/// element, because XmlWriter does not accept attributes after content.
	/// </summary>
	public void WriteXml(System.Xml.XmlWriter writer)
	{
		if (target.ExpireDays != null)
			writer.WriteAttributeString("Days", XmlConvert.ToString(target.ExpireDays.Value));
		if (target.RunInstances != null)
			writer.WriteAttributeString("RunInstances", XmlConvert.ToString(target.RunInstances.Value));
		if (target.RunCount != null)
			writer.WriteAttributeString("RunCount", XmlConvert.ToString(target.RunCount.Value));
		if (target.RunTime != null)
			writer.WriteAttributeString("RunTime", XmlConvert.ToString(target.RunTime.Value));

		writer.WriteElementString("Terms", target.Terms);
	}
}

/// <summary>
/// The instance carries m_skipRoot between calls. If a reader ends inside a skipped element, the
/// next call on the same instance keeps skipping.
/// </summary>
sealed class XmlBytesConverter
{
	/// <summary>
	/// True while inside a non-empty element whose local name is LookupString(13818). It is set on
	/// that element's start and cleared at the first end element with the same name.
	/// </summary>
	bool m_skipRoot;

	public byte[] SerializeContainer(XContainer container)
	{
		using (var xr = container.CreateReader())
			return WriteToByte(xr);
	}

	public byte[] SerializeString(string str)
	{
		XmlReaderSettings rs = new XmlReaderSettings();
		rs.IgnoreComments = true;
		rs.IgnoreProcessingInstructions = true;
		using (XmlReader xw = XmlReader.Create(new StringReader(str), rs))
			return WriteToByte(xw);
	}

	/// <summary>
	/// Copies each node in turn. Comments, XML declarations and insignificant whitespace have no
	/// case in WriteTo, so they are dropped. No XML declaration is written, so the output starts at
	/// the first copied node.
	/// </summary>
	private byte[] WriteToByte(XmlReader xr)
	{
		StringBuilder sb = new StringBuilder();
		XmlWriterSettings ws = new XmlWriterSettings()
		{
			Encoding = Encoding.Unicode,
			Indent = false,
			OmitXmlDeclaration = true,
		};
		using (XmlWriter w = XmlWriter.Create(sb, ws))
		{
			while (xr.Read())
				WriteTo(xr, w);
		}
		// Copies the characters as raw UTF-16 code units in machine byte order, so each char
		// becomes 2 bytes. For example, "<a />" (5 chars) becomes 10 bytes.
		char[] chars = sb.ToString().ToCharArray();
		byte[] output = new byte[chars.Length * 2];
		System.Buffer.BlockCopy(chars, 0, output, 0, output.Length);
		return output;
	}

	void WriteTo(XmlReader reader, XmlWriter writer)
	{
		if (m_skipRoot)
		{
			if (reader.NodeType == XmlNodeType.EndElement
				&& reader.LocalName == StringResources.LookupString(13818))
			{
				m_skipRoot = false;
			}
			return;
		}

		switch (reader.NodeType)
		{
			case XmlNodeType.Element:
				if (reader.LocalName == StringResources.LookupString(13818))
				{
					// An empty skipped element has no end tag, so the flag stays false and nothing
					// after it is skipped.
					m_skipRoot = !reader.IsEmptyElement;

					return;
				}

				writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
				// The true argument also copies default attributes. A self-closing source element
				// is closed at once because no EndElement node will follow for it.
				writer.WriteAttributes(reader, true);
				if (reader.IsEmptyElement)
					writer.WriteEndElement();
				break;
			case XmlNodeType.Text:
				writer.WriteString(reader.Value);
				break;
			case XmlNodeType.SignificantWhitespace:
				writer.WriteWhitespace(reader.Value);
				break;
			case XmlNodeType.CDATA:
				writer.WriteCData(reader.Value);
				break;
			case XmlNodeType.EntityReference:
				writer.WriteEntityRef(reader.Name);
				break;
			case XmlNodeType.ProcessingInstruction:
				writer.WriteProcessingInstruction(reader.Name, reader.Value);
				break;
			case XmlNodeType.DocumentType:
				writer.WriteDocType(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"), reader.Value);
				break;
			case XmlNodeType.EndElement:
				writer.WriteFullEndElement();
				break;
		}
	}
}
