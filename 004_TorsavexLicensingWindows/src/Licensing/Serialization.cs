/*
 * Picks an XML serializer for a restriction from its runtime type, reads the shared Id and
 * expiration attributes, and collects element text; separately, it turns XML into a byte form that
 * leaves out any Signature element and its contents. ToBytes opens a reader, and Normalize feeds
 * each node through ProcessElement into an unindented writer backed by a StringBuilder. The
 * insideSignature field carries the skip state from one node to the next. The resulting UTF-16
 * characters are then copied into bytes.
 */
using System;
using Windows.Data.Xml.Dom;
using System.Xml.Linq;
using System.Xml;
using System.IO;
using Torsavex.Licensing;
using Torsavex.Licensing.Serialization;
using System.Xml.Serialization;
using System.Text;

#region Serialization Adapter

internal class RestrictionXmlSerializer
{
    private readonly Restriction _restriction;

    /// <summary>
    /// The checks run in order and the first match wins; a restriction of any other type yields
    /// null.
    /// </summary>
    internal static IXmlSerializable CreateXmlSerializer(Restriction restiction)
    {
        if (restiction is BetaRestriction) return new BetaRestrictionSerializer((BetaRestriction)restiction);
        if (restiction is DomainRestriction) return new DomainRestrictionSerializer((DomainRestriction)restiction);
        if (restiction is HardwareRestriction) return new HardwareRestrictionSerializer((HardwareRestriction)restiction);
        if (restiction is TrialRestriction) return new TrialRestrictionXml((TrialRestriction)restiction);
        if (restiction is UsageRestriction) return new UsageRestrictionXml((UsageRestriction)restiction);
        return null;
    }

    public RestrictionXmlSerializer(Restriction restriction)
    {
        _restriction = restriction;
    }

    /// <summary>
    /// Returns true when the attribute was consumed, so the caller can handle other names when it
    /// returns false.
    /// </summary>
    public bool ReadAttribute(XmlReader reader)
    {
        switch (reader.Name)
        {
            case Constants.Id:
                _restriction.Id = reader.Value;
                break;

            case Constants.ExpirationDate:
                // The offset is parsed and then dropped: 10:00+02:00 becomes 10:00 with an
                // unspecified kind.
                _restriction.ExpireDate = XmlConvert.ToDateTimeOffset(reader.Value).DateTime;
                break;

            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// MoveToElement goes back to the owning element if the reader sits on an attribute. An empty
    /// or content-free element returns "". Otherwise adjacent text, whitespace and CDATA nodes are
    /// joined, so &lt;a&gt;x&lt;![CDATA[y]]&gt;&lt;/a&gt; gives "xy". The reader is left on the
    /// first node of another kind.
    /// </summary>
    public string ReadTextContent(XmlReader reader)
    {
        reader.MoveToElement();
        if (reader.NodeType == XmlNodeType.Element)
        {
            if (reader.IsEmptyElement)
                return string.Empty;
            if (!reader.Read())
                throw new InvalidOperationException();

            if (reader.NodeType == XmlNodeType.EndElement)
                return string.Empty;
        }

        StringBuilder sb = new StringBuilder();
        while (reader.NodeType == XmlNodeType.SignificantWhitespace ||
            reader.NodeType == XmlNodeType.Text ||
               reader.NodeType == XmlNodeType.Whitespace ||
               reader.NodeType == XmlNodeType.CDATA)
        {
            sb.Append(reader.Value);
            if (!reader.Read()) break;
        }

        return sb.ToString();
    }
}

#endregion Serialization Adapter

#region XML Element Extensions

internal sealed class RestrictionXmlConverter
{
    public RestrictionXmlConverter()
    { }

    #region Public Methods

    /// <summary>
    /// Returns the normalized bytes of the given xml container.
    /// </summary>
    /// <param name="container">The xml container should normalized.</param>
    /// <returns>The normalized bytes of the given xml container.</returns>
    public byte[] ToBytes(XContainer container)
    {
        // The finally block disposes the reader even when Normalize throws.
        XmlReader r = container.CreateReader();

        try
        {
            return this.Normalize(r);
        }
        finally
        {
            if (r != null)
                r.Dispose();
        }
    }

    /// <summary>
    /// Returns the normalized bytes of the given xml string.
    /// </summary>
    /// <param name="xml">The xml string should normalized.</param>
    /// <returns>The normalized bytes of the given xml string.</returns>
    public byte[] ToBytes(string xml)
    {
        // Comments and processing instructions are dropped here at read time. Comments are never
        // written on either path, because ProcessElement has no case for them.
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.IgnoreComments = true;
        settings.IgnoreProcessingInstructions = true;

        XmlReader r = XmlReader.Create(new StringReader(xml), settings);
        try
        {
            return this.Normalize(r);
        }
        finally
        {
            if (r != null)
                r.Dispose();
        }
    }

    #endregion Public Methods

    #region Private Fields

    /// <summary>
    /// Set from a Signature start tag until the first end tag with that local name. Matching uses
    /// LocalName only, so any namespace prefix is skipped alike.
    /// </summary>
    private bool insideSignature;

    #endregion Private Fields

    #region Private Methods

    private byte[] Normalize(XmlReader reader)
    {
        StringBuilder builder = new StringBuilder();
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.OmitXmlDeclaration = true;
        // The writer targets a StringBuilder, so this encoding has no effect on the output. The
        // bytes come from the block copy below.
        settings.Encoding = Encoding.Unicode;
        settings.Indent = false;

        using (XmlWriter writer = XmlWriter.Create(builder, settings))
        {
            while (reader.Read())
                ProcessElement(reader, writer);
        }
        char[] source = builder.ToString().ToCharArray();
        // Two bytes per UTF-16 char, with no byte-order mark. For example, "<a />" is 5 chars and
        // becomes 10 bytes in the platform's byte order.
        byte[] dest = new byte[source.Length * 2];
        Buffer.BlockCopy(source, 0, dest, 0, dest.Length);
        return dest;

    }

    private void ProcessElement(XmlReader reader, XmlWriter writer)
    {
        if (insideSignature)
        {
            // Every node up to and including the closing Signature tag is skipped.
            if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName == Constants.Signature) insideSignature = false;
            return;
        }
        switch (reader.NodeType)
        {
            case XmlNodeType.Element:
                if (reader.LocalName != Constants.Signature)
                {
                    writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
                    // Passing true also copies attributes that come from defaults.
                    writer.WriteAttributes(reader, true);

                    // An empty element has no EndElement node, so it is closed here as <a />.
                    if (reader.IsEmptyElement)
                        writer.WriteEndElement();
                }
                else insideSignature = !reader.IsEmptyElement;

                break;
            // Insignificant Whitespace nodes have no case, so formatting whitespace is dropped.
            case XmlNodeType.Text: writer.WriteString(reader.Value); break;
            case XmlNodeType.SignificantWhitespace: writer.WriteWhitespace(reader.Value); break;
            case XmlNodeType.CDATA: writer.WriteCData(reader.Value); break;
            case XmlNodeType.EntityReference: writer.WriteEntityRef(reader.Name); break;
            case XmlNodeType.ProcessingInstruction: writer.WriteProcessingInstruction(reader.Name, reader.Value); break;
            case XmlNodeType.DocumentType: writer.WriteDocType(reader.Name, reader.GetAttribute(Constants.PublicId), reader.GetAttribute(Constants.SystemId), reader.Value); break;
            // This always writes an explicit end tag, so <a></a> keeps its long form rather than
            // becoming <a />.
            case XmlNodeType.EndElement: writer.WriteFullEndElement(); break;
        }
    }
    #endregion Private Methods
}

#endregion XML Element Extensions
