/*
 * Maps a hardware restriction's key text and binary data to and from XML for IXmlSerializable.
 * ReadXml scans every remaining node. The attributes of one element go to the base's identity
 * reader, one child element's text becomes HardwareKey, and another's Base64 text is decoded into
 * Data. WriteXml writes the same two elements, Base64-encoding Data, and skips blank or empty
 * values.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

internal sealed class HardwareRestrictionSerializer : RestrictionSerializer, IXmlSerializable
{
    private readonly Torsavex.Licensing.HardwareRestriction restriction_;

    public HardwareRestrictionSerializer(Torsavex.Licensing.HardwareRestriction restriction)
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
                            // The result is not used, since no hardware-specific attributes are
                            // read from this element.
                            this.ReadIdentityElement(reader);
                        }
                    }
                    else if (reader.Name == StringResources.LookupString(13807))
                    {
                        this.restriction_.HardwareKey = ReadTextContent(reader);
                    }
                    else if (reader.Name == StringResources.LookupString(13811))
                    {
                        string data = ReadTextContent(reader);
                        // A blank element leaves Data untouched rather than setting an empty
                        // array, while non-blank text that is not valid Base64 makes
                        // Convert.FromBase64String throw FormatException.
                        if (!StringHelpers.IsNullOrWhiteSpace(data))
                        {
                            this.restriction_.Data = Convert.FromBase64String(data);
                        }
                    }

                    break;
            }
        }
    }

    public void WriteXml(XmlWriter writer)
    {
        if (!StringHelpers.IsNullOrWhiteSpace(this.restriction_.HardwareKey))
        {
            writer.WriteElementString(StringResources.LookupString(13807), restriction_.HardwareKey);
        }

        // The type pattern also filters out null, so a restriction without data writes nothing for
        // it, and a zero-length array is skipped as well.
        if (this.restriction_.Data is byte[] data)
        {
            if (data.Length > 0)
            {
                writer.WriteElementString(StringResources.LookupString(13811), Convert.ToBase64String(data));
            }
        }
    }
}
