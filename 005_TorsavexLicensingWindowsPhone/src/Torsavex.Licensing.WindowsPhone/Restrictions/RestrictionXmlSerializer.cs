/*
 * Base class and factory for the restriction serializers. Create checks a restriction's runtime
 * type against Beta, Domain, Hardware, Trial and Usage restrictions in that order and returns null
 * for any other type, so callers must check the result. Subclasses pass each attribute to
 * TryReadCommonElement to fill Id and ExpireDate, and call ReadTextContent to gather an element's
 * text.
 */
#region

using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Torsavex.Licensing;

#endregion

internal class RestrictionXmlSerializer
{
    private readonly Restriction restriction;

    public static IXmlSerializable Create(Restriction restriction)
    {
        var betaRestriction = restriction as BetaRestriction;
        if (betaRestriction != null)
            return new BetaRestrictionXmlSerializer(betaRestriction);

        var domainRestriction = restriction as DomainRestriction;
        if (domainRestriction != null)
            return new DomainRestrictionXmlSerializer(domainRestriction);

        if (restriction is HardwareRestriction)
            return new HardwareRestrictionXmlSerializer((HardwareRestriction)restriction);

        if (restriction is TrialRestriction)
            return new TrialRestrictionSerializer((TrialRestriction)restriction);

        if (restriction is UsageRestriction)
            return new UsageRestrictionSerializer((UsageRestriction)restriction);

        return null;
    }

    public RestrictionXmlSerializer(Restriction restriction)
    {
        this.restriction = restriction;
    }

    /// <summary>
    /// Expects the reader on an attribute and returns true only when it consumed that name as a
    /// shared field.
    /// </summary>
    public bool TryReadCommonElement(XmlReader reader)
    {
        switch (reader.Name)
        {
            case SerializationStrings.Id:
                this.restriction.Id = reader.Value;
                return true;
            case SerializationStrings.ExpireDate:
                // The offset is discarded: "T10:00:00+02:00" becomes 10:00 with Kind Unspecified.
                this.restriction.ExpireDate = XmlConvert.ToDateTimeOffset(reader.Value).DateTime;
                return true;
        }

        return false;
    }

    public string ReadTextContent(XmlReader reader)
    {
        // From an attribute this returns to the owning element; on any other node it does not
        // move, so collecting can start directly on a text node.
        reader.MoveToElement();

        if (reader.NodeType == XmlNodeType.Element)
        {
            if (reader.IsEmptyElement)
                return string.Empty;

            if (!reader.Read())
                throw new InvalidOperationException("Unexpected end of XML content.");

            if (reader.NodeType == XmlNodeType.EndElement)
                return string.Empty;
        }

        // Joins consecutive text, CDATA and whitespace nodes, so "a", CDATA "b" and "c" give
        // "abc". It stops at the first other node, such as an end tag or child element, and leaves
        // the reader positioned there.
        var builder = new StringBuilder();
        while (reader.NodeType == XmlNodeType.Text
            || reader.NodeType == XmlNodeType.CDATA
            || reader.NodeType == XmlNodeType.Whitespace
            || reader.NodeType == XmlNodeType.SignificantWhitespace)
        {
            builder.Append(reader.Value);
            if (!reader.Read())
                break;
        }

        return builder.ToString();
    }
}
