/*
 * Reads and writes a UsageRestriction as XML attributes, for use with IXmlSerializable. Reading
 * handles identity attributes through the base serializer and also fills in the usage text and the
 * virtual-environment flag. Writing emits only the usage text and the flag, and each only when it
 * has a value.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Torsavex.Licensing;

internal sealed class UsageRestrictionSerializer : RestrictionSerializer, IXmlSerializable
{
    readonly UsageRestriction restriction;

    public UsageRestrictionSerializer(UsageRestriction restriction)
        : base(restriction)
    {
        this.restriction = restriction;
    }

    public XmlSchema GetSchema()
    {
        return (null);
    }

    /// <summary>
    /// Reads to the end of the reader, so every matching element is applied and later attribute
    /// values overwrite earlier ones.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        while (reader.Read())
        {
            if (reader.NodeType != XmlNodeType.Element)
            {
                continue;
            }

            if (reader.Name != StringResources.LookupString(13866))
            {
                continue;
            }

            for (int i = 0; (i < reader.AttributeCount); i++)
            {
                reader.MoveToAttribute(i);
                // Attributes handled by the base serializer are skipped here; names not recognised
                // below are ignored.
                if (this.ReadIdentityElement(reader))
                {
                    continue;
                }

                string name = reader.Name;
                // Two attribute names are accepted, but WriteXml emits only "AllowVE".
                // XmlConvert.ToBoolean takes "true", "false", "1" or "0" and throws a
                // FormatException for any other text.
                if (name == StringResources.LookupString(11260) || name == "AllowVE")
                {
                    this.restriction.CanRunInVirtualEnvironment = System.Xml.XmlConvert.ToBoolean(reader.Value);
                }
                else if (name == "Usage")
                {
                    this.restriction.Usage = reader.Value;
                }
            }
        }
    }

    /// <summary>
    /// Writes attributes only; the caller writes the enclosing element's start and end.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        if (!StringHelpers.IsNullOrWhiteSpace(this.restriction.Usage))
        {
            writer.WriteAttributeString("Usage", this.restriction.Usage);
        }

        // A null flag is left out, so reading the output back leaves the property unchanged.
        if ((this.restriction.CanRunInVirtualEnvironment != null))
        {
            writer.WriteAttributeString("AllowVE", System.Xml.XmlConvert.ToString(this.restriction.CanRunInVirtualEnvironment.Value));
        }
    }
}
