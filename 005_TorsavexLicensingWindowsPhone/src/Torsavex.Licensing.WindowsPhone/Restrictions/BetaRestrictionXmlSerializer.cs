/*
 * Reads and writes a BetaRestriction through IXmlSerializable, relying on the base class for Id
 * and expiry. Reading scans element by element. The restrictions element's attributes fill the
 * common fields and BuildType, and a RecentChanges element supplies its text. Writing emits only
 * non-empty BuildType and RecentChanges, and Id and ExpireDate are not written.
 */
#region

using System.Xml.Schema;
using System.Xml.Serialization;
using Torsavex.Licensing;

#endregion

internal sealed class BetaRestrictionXmlSerializer : RestrictionXmlSerializer, IXmlSerializable
{
    private readonly BetaRestriction restriction;

    public BetaRestrictionXmlSerializer(BetaRestriction restriction)
        : base(restriction)
    {
        this.restriction = restriction;
    }

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(System.Xml.XmlReader reader)
    {
        // Read continues until the end of input, so this consumes everything after the starting
        // position, not just one subtree.
        while (reader.Read())
        {
            if (reader.NodeType != System.Xml.XmlNodeType.Element)
                continue;

            #region Restriction

            if (reader.Name == SerializationStrings.Restrictions)
            {
                for (var index = 0; index < reader.AttributeCount; index++)
                {
                    reader.MoveToAttribute(index);

                    if (this.TryReadCommonElement(reader))
                        continue;

                    if (reader.Name == SerializationStrings.BuildType)
                    {
                        this.restriction.BuildType = reader.Value;
                    }
                }

                continue;
            }

            #endregion

            #region RecentChanges

            if (reader.Name == SerializationStrings.RecentChanges)
            {
                this.restriction.RecentChanges = this.ReadTextContent(reader);
            }

            #endregion
        }
    }

    public void WriteXml(System.Xml.XmlWriter writer)
    {
        // The attribute must be written before the child element, because an attribute cannot
        // follow element content.
        if (!string.IsNullOrEmpty(restriction.BuildType))
            writer.WriteAttributeString(SerializationStrings.BuildType, restriction.BuildType);

        if (!string.IsNullOrEmpty(restriction.RecentChanges))
            writer.WriteElementString(SerializationStrings.RecentChanges, restriction.RecentChanges);
    }
}
