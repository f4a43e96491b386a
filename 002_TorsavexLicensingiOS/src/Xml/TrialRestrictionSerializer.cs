/*
 * Reads and writes a trial restriction's limits and licence terms as XML, using the base class for
 * the shared id and expiry attributes and for reading terms. Reading fills the restriction in
 * place. Writing emits only the limits that are set, then the terms.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Torsavex.Licensing;

internal sealed class TrialRestrictionSerializer : RestrictionSerializer, IXmlSerializable
{
	private readonly TrialRestriction _subLicense;

    public TrialRestrictionSerializer(TrialRestriction subLicense) : base(subLicense)
	{
		_subLicense = subLicense;
	}

	public XmlSchema GetSchema() { return null; }

	/// <summary>
	/// Reads until the reader runs out, not only to the end of the current element, and acts on
	/// every LicenseTerms and restriction element it meets.
	/// </summary>
	public void ReadXml(XmlReader reader)
	{
		for (; reader.Read(); )
		{
			if (reader.NodeType != XmlNodeType.Element) continue;

			if (reader.Name == "LicenseTerms")
			{
				_subLicense.Terms = ReadTerms(reader);
				continue;
			}

			if (reader.Name == "restriction")
			{
				for (var index = 0; index < reader.AttributeCount; index++)
				{
					reader.MoveToAttribute(index);
					// Shared attributes are handled by the base first; names neither side knows
					// fall through the switch and are ignored.
					if (ReadAttribute(reader))
						continue;

					switch (reader.Name)
					{
						case "ExpireDays":
							_subLicense.ExpireDays = XmlConvert.ToInt32(reader.Value);
							break;

						case "RunInstances":
							_subLicense.RunInstances = XmlConvert.ToInt32(reader.Value);
							break;

						case "RunCount":
							_subLicense.RunCount = XmlConvert.ToInt32(reader.Value);
							break;

						case "RunTime":
							// The value is an xs:duration, so PT1H30M parses to one hour thirty
							// minutes.
							_subLicense.RunTime = XmlConvert.ToTimeSpan(reader.Value);
							break;
					}
				}
			}
		}
	}

	public void WriteXml(XmlWriter writer)
	{
		if (_subLicense.ExpireDays.HasValue)
			writer.WriteAttributeString("ExpireDays", XmlConvert.ToString(_subLicense.ExpireDays.Value));

		if (_subLicense.RunInstances.HasValue)
			writer.WriteAttributeString("RunInstances", XmlConvert.ToString(_subLicense.RunInstances.Value));

		if (_subLicense.RunCount.HasValue)
			writer.WriteAttributeString("RunCount", XmlConvert.ToString(_subLicense.RunCount.Value));

		if (_subLicense.RunTime.HasValue)
			writer.WriteAttributeString("RunTime", XmlConvert.ToString(_subLicense.RunTime.Value));

		// This comes after the attributes because the writer cannot add attributes once element
		// content has started.
		writer.WriteElementString("LicenseTerms", _subLicense.Terms);
	}
}
