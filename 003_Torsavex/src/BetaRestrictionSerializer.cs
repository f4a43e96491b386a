/*
 * Maps a beta restriction's build type and recent-changes text to and from XML for
 * IXmlSerializable, sharing identity handling with the RestrictionSerializer base. ReadXml scans
 * every remaining node. It takes identity and build type from the attributes of one element, and
 * recent changes from the text of another. WriteXml emits only the non-blank values: build type as
 * an attribute and recent changes as a child element.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

internal sealed class BetaRestrictionSerializer : RestrictionSerializer, IXmlSerializable
{
    /// <summary>
    /// Same object passed to the base constructor, kept here with its concrete type so the reader
    /// and writer can reach beta-only properties.
    /// </summary>
    private readonly Torsavex.Licensing.BetaRestriction restriction_;

    public BetaRestrictionSerializer(Torsavex.Licensing.BetaRestriction restriction)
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
        // Loops until the reader is exhausted, not just to the end of the current element, so any
        // later element with a matching name is also taken.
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
                            // The base sees each attribute first, and only an attribute it does
                            // not claim is tested as the build type.
                            if (!this.ReadIdentityElement(reader))
                            {
                                if (reader.Name == StringResources.LookupString(13886))
                                {
                                    this.restriction_.BuildType = reader.Value;
                                }
                            }
                        }
                    }
                    else if (reader.Name == StringResources.LookupString(13828))
                    {
                        this.restriction_.RecentChanges = ReadTextContent(reader);
                    }

                    break;
            }
        }
    }

    public void WriteXml(XmlWriter writer)
    {
        if (!StringHelpers.IsNullOrWhiteSpace(this.restriction_.BuildType))
        {
            // The attribute must be written before the child element below, because an XmlWriter
            // cannot add attributes once child content has started.
            writer.WriteAttributeString(StringResources.LookupString(13886), restriction_.BuildType);
        }

        if (!StringHelpers.IsNullOrWhiteSpace(this.restriction_.RecentChanges))
        {
            writer.WriteElementString(StringResources.LookupString(13828), restriction_.RecentChanges);
        }
    }
}
