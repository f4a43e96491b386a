/*
 * Converts a TrialRestriction to and from XML, using the instance given to the constructor, which
 * is also passed to RestrictionXmlSerializer. ReadXml lets the base class claim each attribute
 * through TryReadCommonElement before matching the four trial-specific names. WriteXml emits only
 * the values that are set, so an unset nullable field produces no attribute and is left untouched
 * when read back.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Torsavex.Licensing;

internal sealed class TrialRestrictionSerializer : RestrictionXmlSerializer, IXmlSerializable
{
	private readonly TrialRestriction restriction;

	public TrialRestrictionSerializer(TrialRestriction restriction) : base(restriction)
	{
		this.restriction = restriction;
	}

	public XmlSchema GetSchema()
	{
		return null;
	}

	/// <summary>
	/// Reads to the end of the input rather than stopping at the current element's end tag. A
	/// repeated attribute or element overwrites the earlier value, and names that match nothing are
	/// ignored.
	/// </summary>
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
							// XmlConvert throws FormatException on a malformed value, such as
							// "abc" for an integer, and that ends the whole read.
							if (name == StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 63472)) restriction.ExpireDays = new Int32?(System.Xml.XmlConvert.ToInt32(reader.Value));
							else if (name == StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 58452)) restriction.RunInstances = new Int32?(System.Xml.XmlConvert.ToInt32(reader.Value));
							else if (name == StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 62573)) restriction.RunCount = new Int32?(System.Xml.XmlConvert.ToInt32(reader.Value));
							else if (name == StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 59515)) restriction.RunTime = new TimeSpan?(System.Xml.XmlConvert.ToTimeSpan(reader.Value));
						}
					}
				}
				else if (reader.Name == StringTable.Lookup("terms", 61300))
				{
					restriction.Terms = ReadTextContent(reader);
				}
			}
		}
	}

	public void WriteXml(XmlWriter writer)
	{
		if (restriction.ExpireDays.HasValue)
		{
			writer.WriteAttributeString(StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 63472), XmlConvert.ToString(restriction.ExpireDays.Value));
		}

		if (restriction.RunInstances.HasValue)
		{
			writer.WriteAttributeString(StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 58452), XmlConvert.ToString(restriction.RunInstances.Value));
		}

		if (restriction.RunCount.HasValue)
		{
			writer.WriteAttributeString(StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 62573), XmlConvert.ToString(restriction.RunCount.Value));
		}

		if (restriction.RunTime.HasValue)
		{
			// XmlConvert writes a TimeSpan as an ISO 8601 duration, so 90 minutes becomes
			// "PT1H30M".
			writer.WriteAttributeString(StringTable.Lookup("ancbewkwqqwtzhplbjehgforlikosy", 59515), XmlConvert.ToString(restriction.RunTime.Value));
		}

		// Attributes must all be written before the child element, because an XmlWriter rejects
		// attributes once element content has started. A null or empty Terms writes no element.
		if (string.IsNullOrEmpty(restriction.Terms))
		{
			return;
		}

		writer.WriteElementString(StringTable.Lookup("terms", 61300), restriction.Terms);
	}
}
