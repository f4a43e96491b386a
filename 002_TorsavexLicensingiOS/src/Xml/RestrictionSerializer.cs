/*
 * Picks an XML serializer for each kind of licensing restriction and provides the attribute and
 * terms parsing those serializers share. It also turns XML into UTF-16 bytes with any signature
 * element and its contents left out. Subclasses of RestrictionSerializer pass their restriction to
 * the base, try ReadAttribute before their own attribute names, and call ReadTerms for element
 * text. XmlByteConverter copies reader nodes to an unindented writer and uses a flag to skip the
 * signature subtree.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Torsavex.Licensing;

internal class RestrictionSerializer
{
    private readonly Restriction _restriction;

    /// <summary>
    /// Types are tested in a fixed order and the first match wins; any other restriction type
    /// yields null, which callers must handle.
    /// </summary>
    public static IXmlSerializable CreateSerializer(Restriction restriction)
    {
        if (restriction is BetaRestriction)
            return new BetaRestrictionWriter((BetaRestriction)restriction);

        if (restriction is DomainRestriction)
            return new DomainRestrictionWriter((DomainRestriction)restriction);

        if (restriction is HardwareRestriction)
            return new HardwareRestrictionWriter((HardwareRestriction)restriction);

        if (restriction is TrialRestriction)
            return new TrialRestrictionSerializer((TrialRestriction)restriction);

        if (restriction is UsageRestriction)
            return new UsageRestrictionWriter((UsageRestriction)restriction);

        return null;
    }

    public RestrictionSerializer(Restriction restriction)
    {
        _restriction = restriction;
    }

	/// <summary>
	/// Expects the reader on an attribute and returns false for names other than id and expiryDate,
	/// so the subclass can try its own. The expiry keeps the clock time and drops the offset:
	/// 2030-01-01T10:00:00+02:00 becomes 10:00 with no zone.
	/// </summary>
	public bool ReadAttribute(XmlReader reader)
	{
		var name = reader.Name;
		switch (name)
		{
			default:
				return false;
			case "id":
				_restriction.Id = reader.Value;
				break;
			case "expiryDate":
				_restriction.ExpireDate = XmlConvert.ToDateTimeOffset(reader.Value).DateTime;
				break;
		}

		return true;
	}

	public string ReadTerms(XmlReader reader)
	{
		// Goes back from an attribute to its element so the empty-element test and the Read below
		// apply to the element.
		reader.MoveToElement();
		if (reader.NodeType == XmlNodeType.Element)
		{
			if (reader.IsEmptyElement)
				return string.Empty;

			//Just move to the content
			if (!reader.Read())
				throw new InvalidOperationException();

			if (reader.NodeType == XmlNodeType.EndElement)
				return string.Empty;
		}

		var sb = new System.Text.StringBuilder();
		// Joins consecutive text, CDATA and whitespace nodes, so <t>a<![CDATA[b]]></t> gives "ab".
		// It stops at the first other node, such as a child element or an end tag, and leaves the
		// reader there.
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


internal sealed class XmlByteConverter
{
    /// <summary>
    /// True while inside a non-empty signature element; it persists between ToBytes calls on the
    /// same instance.
    /// </summary>
    private bool _bFoundRoot;

    public byte[] ToBytes(XContainer pContainer)
    {
        using (var pReader = pContainer.CreateReader())
        {
            return ToBytes(pReader);
        }
    }

    public byte[] ToBytes(string sStringXML)
    {
        var pReaderSettings = new XmlReaderSettings
        {
            IgnoreProcessingInstructions = true,
            IgnoreComments = true
        };

        using (var pReader = XmlReader.Create(new System.IO.StringReader(sStringXML), pReaderSettings))
        {
            return ToBytes(pReader);
        }
    }

    private byte[] ToBytes(XmlReader pReader)
    {
        var pOut = new System.Text.StringBuilder();
        var pWriterSettings = new XmlWriterSettings();
        pWriterSettings.OmitXmlDeclaration = true;
        pWriterSettings.Indent = false;
        pWriterSettings.Encoding = System.Text.Encoding.Unicode;

        using (var pWriter = XmlWriter.Create(pOut, pWriterSettings))
        {
            while (pReader.Read())
                WriteNode(pReader, pWriter);
        }

        // The bytes are the string's chars copied two bytes each in memory order, with no byte
        // order mark.
        var pChars = pOut.ToString().ToCharArray();
        var bStreamBuffer = new byte[pChars.Length * sizeof(char)];
        Buffer.BlockCopy(pChars, 0, bStreamBuffer, 0, bStreamBuffer.Length);
        return bStreamBuffer;
    }

    private void WriteNode(XmlReader pIn, XmlWriter pOut)
    {
        // While skipping, every node is dropped up to the signature end tag, which ends skipping
        // and is not written either.
        if (_bFoundRoot)
        {
            if (pIn.NodeType == XmlNodeType.EndElement && pIn.LocalName == "signature")
            {
                _bFoundRoot = false;
            }
            return;
        }

        // Node types with no case, such as insignificant whitespace, comments and the XML
        // declaration, are dropped.
        switch (pIn.NodeType)
        {
            case XmlNodeType.Element:
                if (pIn.LocalName == "signature")
                {
                    // A self-closing signature has no end tag, so skipping starts only for the
                    // non-empty form.
                    _bFoundRoot = !pIn.IsEmptyElement;
                    return;
                }
                pOut.WriteStartElement(pIn.Prefix, pIn.LocalName, pIn.NamespaceURI);
                pOut.WriteAttributes(pIn, true);
                // A self-closing element produces no EndElement node, so it is closed here.
                if (pIn.IsEmptyElement)
                    pOut.WriteEndElement();
                break;

            case XmlNodeType.Text:
                pOut.WriteString(pIn.Value);
                break;

            case XmlNodeType.SignificantWhitespace:
                pOut.WriteWhitespace(pIn.Value);
                break;

            case XmlNodeType.CDATA:
                pOut.WriteCData(pIn.Value);
                break;

            case XmlNodeType.EntityReference:
                pOut.WriteEntityRef(pIn.Name);
                break;

            case XmlNodeType.ProcessingInstruction:
                pOut.WriteProcessingInstruction(pIn.Name, pIn.Value);
                break;

            case XmlNodeType.DocumentType:
                pOut.WriteDocType(pIn.Name, pIn.GetAttribute("PUBLIC"), pIn.GetAttribute("SYSTEM"), pIn.Value);
                break;

            case XmlNodeType.EndElement:
                pOut.WriteFullEndElement();
                break;
        }
    }
}
