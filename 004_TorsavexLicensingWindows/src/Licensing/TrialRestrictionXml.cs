/*
 * Converts a TrialRestriction's trial limits to and from XML, letting the base
 * RestrictionXmlSerializer claim the attributes it knows. ReadXml scans every element: one
 * element's attributes fill the expiry-days, instance, run-count and run-time limits, and another
 * element's text becomes the terms. WriteXml emits only the limits that are set, then always
 * writes the terms element.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Torsavex.Licensing;

internal sealed class
	TrialRestrictionXml :
	RestrictionXmlSerializer, IXmlSerializable
{
	private readonly TrialRestriction
		restriction;

	public TrialRestrictionXml (TrialRestriction
		trialRestriction) : base (trialRestriction)
	{
		restriction = trialRestriction;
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
			if (reader.NodeType != XmlNodeType.Element) {
				continue;
			}

			if (reader.Name == StringDecoder.Decrypt ("", 61529)) {
				// ReadAttribute sees each attribute first, and a true result means the base class
				// took it, so it is not matched here. Unknown names are ignored, and malformed
				// numbers or time spans make XmlConvert throw.
				for (int index = 0; index < reader.AttributeCount; index++) {
					reader.MoveToAttribute (index);
					if (ReadAttribute (reader)) {
						continue;
					}

					string name = reader.Name;
					if (name == StringDecoder.Decrypt ("", 62663)) {
						restriction.ExpireDays = XmlConvert.ToInt32 (reader.Value);
					} else if (name == StringDecoder.Decrypt ("", 63606)) {
						restriction.RunInstances = XmlConvert.ToInt32 (reader.Value);
					} else if (name == StringDecoder.Decrypt ("", 63735)) {
						restriction.RunCount = XmlConvert.ToInt32 (reader.Value);
					} else if (name == StringDecoder.Decrypt ("", 59448)) {
						restriction.RunTime = XmlConvert.ToTimeSpan (reader.Value);
					}
				}
				continue;
			}

			if (reader.Name == StringDecoder.Decrypt ("", 63004)) {
				restriction.Terms =
					ReadTextContent (reader);
			}
		}
	}

	public void
		WriteXml (XmlWriter writer)
	{
		// These attributes must be written before the terms element below, because an XmlWriter
		// cannot add attributes once element content has started.
		if (restriction.ExpireDays
			!= null) {
			writer
				.WriteAttributeString (StringDecoder.Decrypt ("", 62663), XmlConvert.ToString (restriction.ExpireDays.Value));
		}

		if (restriction.RunInstances
			!= null) {
			writer
				.WriteAttributeString (StringDecoder.Decrypt ("", 63606), XmlConvert.ToString (restriction.RunInstances.Value));
		}

		if (restriction.RunCount
			!= null) {
			writer
				.WriteAttributeString (StringDecoder.Decrypt ("", 63735), XmlConvert.ToString (restriction.RunCount.Value));
		}

		if (restriction.RunTime
			!= null) {
			writer.WriteAttributeString (StringDecoder.Decrypt ("", 59448),
			XmlConvert.ToString (restriction.RunTime.Value));
		}

		// A null Terms is replaced by a decoded default, so every output contains this element.
		writer.WriteElementString (StringDecoder.Decrypt ("", 63004), restriction.Terms ?? StringDecoder.Decrypt ("", 60036));
	}
}
