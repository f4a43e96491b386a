/*
 * Maps a UsageRestriction to and from XML attributes. The base class gets first claim on each
 * attribute, and then Usage and CanRunInVirtualEnvironment are read or written. Only values that
 * are set are written.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Torsavex.Licensing;

internal sealed class UsageRestrictionSerializer : RestrictionXmlSerializer, IXmlSerializable
{
	private readonly UsageRestriction restriction;

	public UsageRestrictionSerializer(UsageRestriction restriction) : base(restriction)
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
			var nodeType = reader.NodeType;
			if (nodeType == XmlNodeType.Element)
			{
				if (reader.Name == StringTable.Lookup("attribute", 59485))
				{
					for (int index = 0; index < reader.AttributeCount; index++)
					{
						reader.MoveToAttribute(index);
						if (!TryReadCommonElement(reader))
						{
							string name = reader.Name;
							// Two different looked-up names both set CanRunInVirtualEnvironment,
							// while WriteXml emits only the second one. XmlConvert.ToBoolean
							// accepts "true", "false", "1" or "0" and throws on anything else.
							if (name == StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 57945)) restriction.CanRunInVirtualEnvironment = new Boolean?(System.Xml.XmlConvert.ToBoolean(reader.Value));
							else if (name == StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 59327)) restriction.CanRunInVirtualEnvironment = new Boolean?(System.Xml.XmlConvert.ToBoolean(reader.Value));
							else if (name == StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 61250)) restriction.Usage = reader.Value;
						}
					}
				}
			}
		}
	}

	public void WriteXml(XmlWriter writer)
	{
		// A null or empty Usage writes no attribute, so reading the XML back leaves Usage as it
		// was.
		if (!string.IsNullOrEmpty(restriction.Usage))
		{
			writer.WriteAttributeString(StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 61250), restriction.Usage);
		}

		if (restriction.CanRunInVirtualEnvironment.HasValue)
		{
			writer.WriteAttributeString(StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 59327), XmlConvert.ToString(restriction.CanRunInVirtualEnvironment.Value));
		}
	}
}
