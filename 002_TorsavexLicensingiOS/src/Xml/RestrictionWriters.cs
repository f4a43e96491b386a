using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Torsavex.Licensing;

internal sealed class BetaRestrictionWriter : RestrictionSerializer, IXmlSerializable
{
	private readonly BetaRestriction _restriction;

	public BetaRestrictionWriter(BetaRestriction restriction) : base(restriction)
	{
		_restriction = restriction;
	}

	public XmlSchema GetSchema() { return null; }

	public void ReadXml(XmlReader reader)
	{
		for (; reader.Read(); )
		{
			if (reader.NodeType != XmlNodeType.Element) continue;

			if (reader.Name == "RecentChanges")
			{
				_restriction.RecentChanges = ReadTerms(reader);
				continue;
			}

			if (reader.Name == "restriction")
			{
				for (var index = 0; index < reader.AttributeCount; index++)
				{
					reader.MoveToAttribute(index);
					if (!ReadAttribute(reader) && reader.Name == "BuildType")
						_restriction.BuildType = reader.Value;
				}
			}
		}
	}

	public void WriteXml(XmlWriter writer)
	{
		if (!string.IsNullOrWhiteSpace(_restriction.BuildType))
			writer.WriteAttributeString("BuildType", _restriction.BuildType);

		if (!string.IsNullOrWhiteSpace(_restriction.RecentChanges))
			writer.WriteElementString("RecentChanges", _restriction.RecentChanges);
	}
}

internal sealed class DomainRestrictionWriter : RestrictionSerializer, IXmlSerializable
{
	private readonly DomainRestriction _restriction;

	public DomainRestrictionWriter(DomainRestriction restriction) : base(restriction)
	{
		_restriction = restriction;
	}

	public XmlSchema GetSchema() { return null; }

	public void ReadXml(XmlReader reader)
	{
		for (; reader.Read(); )
		{
			if (reader.NodeType != XmlNodeType.Element || reader.Name != "restriction") continue;

			for (var index = 0; index < reader.AttributeCount; index++)
			{
				reader.MoveToAttribute(index);
				if (ReadAttribute(reader))
					continue;

				switch (reader.Name)
				{
					case "Domain":
						_restriction.Domain = reader.Value;
						break;

					case "Role":
						_restriction.Role = reader.Value;
						break;
				}
			}
		}
	}

	public void WriteXml(XmlWriter writer)
	{
		if (!string.IsNullOrWhiteSpace(_restriction.Domain))
			writer.WriteAttributeString("Domain", _restriction.Domain);

		if (!string.IsNullOrWhiteSpace(_restriction.Role))
			writer.WriteAttributeString("Role", _restriction.Role);
	}
}

/// <summary>
/// Reads and writes a <see cref="HardwareRestriction"/>.
/// </summary>
internal sealed class HardwareRestrictionWriter : RestrictionSerializer, IXmlSerializable
{
	private readonly HardwareRestriction _restriction;

	public HardwareRestrictionWriter(HardwareRestriction restriction) : base(restriction)
	{
		_restriction = restriction;
	}

	public XmlSchema GetSchema() { return null; }

	public void ReadXml(XmlReader reader)
	{
		for (; reader.Read(); )
		{
			if (reader.NodeType != XmlNodeType.Element) continue;

			if (reader.Name == "restriction")
			{
				for (var index = 0; index < reader.AttributeCount; index++)
				{
					reader.MoveToAttribute(index);
					ReadAttribute(reader);
				}
			}
			else if (reader.Name == "HardwareKey")
			{
				_restriction.HardwareKey = ReadTerms(reader);
			}
			else if (reader.Name == "Data")
			{
				var data = ReadTerms(reader);
				if (!string.IsNullOrWhiteSpace(data))
					_restriction.Data = Convert.FromBase64String(data);
			}
		}
	}

	public void WriteXml(XmlWriter writer)
	{
		if (!string.IsNullOrWhiteSpace(_restriction.HardwareKey))
			writer.WriteElementString("HardwareKey", _restriction.HardwareKey);

		if (!ArrayExtensions.IsNullOrEmpty(_restriction.Data))
			writer.WriteElementString("Data", Convert.ToBase64String(_restriction.Data));
	}
}

internal sealed class UsageRestrictionWriter : RestrictionSerializer, IXmlSerializable
{
	private readonly UsageRestriction _restriction;

	public UsageRestrictionWriter(UsageRestriction restriction) : base(restriction)
	{
		_restriction = restriction;
	}

	public XmlSchema GetSchema() { return null; }

	public void ReadXml(XmlReader reader)
	{
		for (; reader.Read(); )
		{
			if (reader.NodeType != XmlNodeType.Element || reader.Name != "restriction") continue;

			for (var index = 0; index < reader.AttributeCount; index++)
			{
				reader.MoveToAttribute(index);
				if (ReadAttribute(reader))
					continue;

				switch (reader.Name)
				{
					case "Usage":
						_restriction.Usage = reader.Value;
						break;

					case "CanRunInVirtualEnvironment":
						_restriction.CanRunInVirtualEnvironment = XmlConvert.ToBoolean(reader.Value);
						break;
				}
			}
		}
	}

	public void WriteXml(XmlWriter writer)
	{
		if (!string.IsNullOrWhiteSpace(_restriction.Usage))
			writer.WriteAttributeString("Usage", _restriction.Usage);

		if (_restriction.CanRunInVirtualEnvironment.HasValue)
			writer.WriteAttributeString("CanRunInVirtualEnvironment", XmlConvert.ToString(_restriction.CanRunInVirtualEnvironment.Value));
	}
}
