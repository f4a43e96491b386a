/*
 * Maps a domain restriction's domain and role to and from XML attributes for IXmlSerializable,
 * reusing the base's identity attribute handling. ReadXml walks all remaining nodes. For each
 * element with the matching name, it offers every attribute to ReadIdentityElement before matching
 * the attribute by name. WriteXml writes the domain and role attributes only when they are
 * non-blank.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

internal sealed class DomainRestrictionSerializer : RestrictionSerializer, IXmlSerializable
{
    private readonly Torsavex.Licensing.DomainRestriction restriction_;

    public DomainRestrictionSerializer(Torsavex.Licensing.DomainRestriction restriction)
        : base(restriction)
    {
        this.restriction_ = restriction;
    }

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        while (reader.Read())
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    if (reader.Name == StringResources.LookupString(13866))
                    {
                        for (int i = 0; i < reader.AttributeCount; ++i)
                        {
                            reader.MoveToAttribute(i);
                            // Attributes claimed by the base as identity are skipped here, so a
                            // name shared with an identity attribute never reaches the checks
                            // below.
                            if (!this.ReadIdentityElement(reader))
                            {
                                string name = reader.Name;
                                // The first matching name wins, and an attribute that matches none
                                // of the three looked-up names is ignored.
                                if (name == StringResources.LookupString(13846))
                                {
                                    this.restriction_.Domain = reader.Value;
                                }
                                else if (name == StringResources.LookupString(13855))
                                {
                                    this.restriction_.Role = reader.Value;
                                }
                                else if (name == StringResources.LookupString(13850))
                                {
                                    this.restriction_.Role = reader.Value;
                                }
                            }
                        }
                    }

                    break;
            }
        }
    }

    public void WriteXml(XmlWriter writer)
    {
        // Null or blank values are left out entirely, so reading the output back leaves those
        // properties at whatever the restriction already held.
        if (!StringHelpers.IsNullOrWhiteSpace(this.restriction_.Domain))
        {
            writer.WriteAttributeString(StringResources.LookupString(13846), this.restriction_.Domain);
        }

        if (!StringHelpers.IsNullOrWhiteSpace(this.restriction_.Role))
        {
            writer.WriteAttributeString(StringResources.LookupString(13855), this.restriction_.Role);
        }
    }
}
