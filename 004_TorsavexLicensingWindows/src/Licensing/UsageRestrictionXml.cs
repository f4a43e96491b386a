/*
 * Converts a UsageRestriction's virtual-environment permission and usage string to and from XML
 * attributes. ReadXml reads only the attributes of one named element and passes each to the base
 * ReadAttribute first. WriteXml leaves out a blank usage and an unset permission.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Torsavex.Licensing;

internal sealed class
	UsageRestrictionXml :
	RestrictionXmlSerializer, IXmlSerializable
{
	private readonly UsageRestriction
		restriction;

	public UsageRestrictionXml (UsageRestriction
		usageRestriction) : base (usageRestriction)
	{
		restriction = usageRestriction;
	}

	public XmlSchema
		GetSchema ()
	{
		return null;
	}

	public void
		ReadXml (XmlReader reader)
	{
		while (reader.Read ()) {
			// Every matching element in the stream is processed, so a later one overwrites values
			// read from an earlier one.
			if (reader.NodeType == XmlNodeType.Element && reader.Name == StringDecoder.Decrypt ("", 61529)) {
				for (int index = 0; index < reader.AttributeCount; index++) {
					reader.MoveToAttribute (index);
					if (ReadAttribute (reader)) {
						continue;
					}

					string name = reader.Name;
					if (name == StringDecoder.Decrypt ("", 60365)) {
						restriction
							.CanRunInVirtualEnvironment =
							XmlConvert.ToBoolean (reader.Value);
					} else if (name == StringDecoder.Decrypt ("", 62687)) {
						restriction
							.CanRunInVirtualEnvironment =
							XmlConvert.ToBoolean (reader.Value);
					} else if (name == StringDecoder.Decrypt ("", 59880)) {
						restriction.Usage =
							reader.Value;
					}
				}
			}
		}
	}

	public void
		WriteXml (XmlWriter writer)
	{
		// A blank usage is not written, so reading that output back leaves Usage at whatever value
		// it already held.
		if (!HashUtility.IsBlank (restriction.Usage)) {
			writer
				.WriteAttributeString (StringDecoder.Decrypt ("", 59880),
				restriction.Usage);
		}

		if (restriction
			.CanRunInVirtualEnvironment
			!= null) {
			writer.WriteAttributeString (StringDecoder.Decrypt ("", 62687),
			XmlConvert.ToString (restriction
			.CanRunInVirtualEnvironment.Value));
		}
	}
}
