/*
 * Reads and writes a DomainRestriction through IXmlSerializable. Only the attributes of the
 * restrictions element are read, and other elements and their text are passed over until the input
 * ends. The base class claims Id and ExpireDate first. Writing emits Domain and then Role as
 * attributes, each only when non-empty.
 */
#region

using System.Xml.Schema;
using System.Xml.Serialization;
using Torsavex.Licensing;

#endregion

internal sealed class DomainRestrictionXmlSerializer : RestrictionXmlSerializer, IXmlSerializable
{
    private readonly DomainRestriction restriction;

    public DomainRestrictionXmlSerializer(DomainRestriction restriction)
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
        while (reader.Read())
        {
            if (reader.NodeType != System.Xml.XmlNodeType.Element)
                continue;

            // Elements with any other name are skipped without reading their attributes.
            if (reader.Name == SerializationStrings.Restrictions)
            {
                for (var index = 0; index < reader.AttributeCount; index++)
                {
                    reader.MoveToAttribute(index);

                    // A name the base class consumes never reaches the switch, so Id and
                    // ExpireDate cannot collide with these cases.
                    if (this.TryReadCommonElement(reader))
                        continue;

                    switch (reader.Name)
                    {
                        case SerializationStrings.Domain:
                            this.restriction.Domain = reader.Value;
                            break;
                        case SerializationStrings.Role:
                            this.restriction.Role = reader.Value;
                            break;
                        case SerializationStrings.Issuer:
                            this.restriction.Role = reader.Value;
                            break;
                    }
                }
            }
        }
    }

    public void WriteXml(System.Xml.XmlWriter writer)
    {
        // Omitting empty values means a later read leaves those properties untouched rather than
        // clearing them.
        if (!string.IsNullOrEmpty(restriction.Domain))
            writer.WriteAttributeString(SerializationStrings.Domain, restriction.Domain);

        if (!string.IsNullOrEmpty(restriction.Role))
            writer.WriteAttributeString(SerializationStrings.Role, restriction.Role);
    }
}
