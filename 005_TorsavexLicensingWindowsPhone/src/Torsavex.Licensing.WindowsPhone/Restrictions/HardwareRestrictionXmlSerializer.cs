using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Torsavex.Licensing;

internal sealed class HardwareRestrictionXmlSerializer : RestrictionXmlSerializer, IXmlSerializable
{
    private readonly HardwareRestriction restriction;

    public HardwareRestrictionXmlSerializer(HardwareRestriction restriction)
        : base(restriction)
    {
        this.restriction = restriction;
    }

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        while (reader.Read())
        {
            if (reader.NodeType != XmlNodeType.Element)
                continue;

            if (reader.Name == SerializationStrings.Restrictions)
            {
                for (var index = 0; index < reader.AttributeCount; index++)
                {
                    reader.MoveToAttribute(index);
                    this.TryReadCommonElement(reader);
                }

                continue;
            }

            if (reader.Name == SerializationStrings.HardwareKey)
                this.restriction.HardwareKey = this.ReadTextContent(reader);
            else if (reader.Name == SerializationStrings.Data)
                this.restriction.Data = Convert.FromBase64String(this.ReadTextContent(reader));
        }
    }

    public void WriteXml(XmlWriter writer)
    {
        if (!string.IsNullOrEmpty(restriction.HardwareKey))
            writer.WriteElementString(SerializationStrings.HardwareKey, restriction.HardwareKey);

        if (!ArrayMerger.IsNullOrEmpty(restriction.Data))
            writer.WriteElementString(SerializationStrings.Data, Convert.ToBase64String(restriction.Data));
    }
}
