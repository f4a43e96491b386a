using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Reads and writes the data of a <see cref="BetaRestriction"/>.
	/// </summary>
	internal sealed class BetaRestrictionXmlSerializer : RestrictionXmlSerializer, IXmlSerializable
	{
		private readonly BetaRestriction restriction;

		public BetaRestrictionXmlSerializer(BetaRestriction restriction) : base(restriction)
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
				if (reader.NodeType != XmlNodeType.Element)
					continue;

				if (reader.Name == "Restriction")
				{
					while (reader.MoveToNextAttribute())
					{
						if (!ReadRestrictionElement(reader) && reader.Name == "BuildType")
							restriction.BuildType = reader.Value;
					}
				}
				else if (reader.Name == "RecentChanges")
				{
					restriction.RecentChanges = ReadTextContent(reader);
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			if (!string.IsNullOrEmpty(restriction.BuildType))
				writer.WriteAttributeString("BuildType", restriction.BuildType);

			if (!string.IsNullOrEmpty(restriction.RecentChanges))
				writer.WriteElementString("RecentChanges", restriction.RecentChanges);
		}
	}

	/// <summary>
	/// Reads and writes the data of a <see cref="DomainRestriction"/>.
	/// </summary>
	internal sealed class DomainRestrictionXmlSerializer : RestrictionXmlSerializer, IXmlSerializable
	{
		private readonly DomainRestriction restriction;

		public DomainRestrictionXmlSerializer(DomainRestriction restriction) : base(restriction)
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
				if (reader.NodeType != XmlNodeType.Element || reader.Name != "Restriction")
					continue;

				while (reader.MoveToNextAttribute())
				{
					if (ReadRestrictionElement(reader))
						continue;

					if (reader.Name == "Domain")
						restriction.Domain = reader.Value;
					else if (reader.Name == "Role")
						restriction.Role = reader.Value;
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			if (!string.IsNullOrEmpty(restriction.Domain))
				writer.WriteAttributeString("Domain", restriction.Domain);

			if (!string.IsNullOrEmpty(restriction.Role))
				writer.WriteAttributeString("Role", restriction.Role);
		}
	}

	/// <summary>
	/// Reads and writes the data of a <see cref="HardwareRestriction"/>.
	/// </summary>
	internal sealed class HardwareRestrictionXmlSerializer : RestrictionXmlSerializer, IXmlSerializable
	{
		private readonly HardwareRestriction restriction;

		public HardwareRestrictionXmlSerializer(HardwareRestriction restriction) : base(restriction)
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
				if (reader.NodeType != XmlNodeType.Element)
					continue;

				if (reader.Name == "Restriction")
				{
					while (reader.MoveToNextAttribute())
					{
						if (!ReadRestrictionElement(reader) && reader.Name == "HardwareKey")
							restriction.HardwareKey = reader.Value;
					}
				}
				else if (reader.Name == "Data")
				{
					restriction.Data = Convert.FromBase64String(ReadTextContent(reader));
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			if (!string.IsNullOrEmpty(restriction.HardwareKey))
				writer.WriteAttributeString("HardwareKey", restriction.HardwareKey);

			if (!ArrayExtensions.IsNullOrEmpty(restriction.Data))
				writer.WriteElementString("Data", Convert.ToBase64String(restriction.Data));
		}
	}

	/// <summary>
	/// Reads and writes the data of a <see cref="TrialRestriction"/>.
	/// </summary>
	internal sealed class TrialRestrictionXmlSerializer : RestrictionXmlSerializer, IXmlSerializable
	{
		private readonly TrialRestriction restriction;

		public TrialRestrictionXmlSerializer(TrialRestriction restriction) : base(restriction)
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
				if (reader.NodeType != XmlNodeType.Element)
					continue;

				if (reader.Name == "Restriction")
				{
					while (reader.MoveToNextAttribute())
					{
						if (ReadRestrictionElement(reader))
							continue;

						switch (reader.Name)
						{
							case "ExpireDays":
								restriction.ExpireDays = XmlConvert.ToInt32(reader.Value);
								break;
							case "RunInstances":
								restriction.RunInstances = XmlConvert.ToInt32(reader.Value);
								break;
							case "RunCount":
								restriction.RunCount = XmlConvert.ToInt32(reader.Value);
								break;
							case "RunTime":
								restriction.RunTime = XmlConvert.ToTimeSpan(reader.Value);
								break;
						}
					}
				}
				else if (reader.Name == "Terms")
				{
					restriction.Terms = ReadTextContent(reader);
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			if (restriction.ExpireDays != null)
				writer.WriteAttributeString("ExpireDays", XmlConvert.ToString(restriction.ExpireDays.Value));

			if (restriction.RunInstances != null)
				writer.WriteAttributeString("RunInstances", XmlConvert.ToString(restriction.RunInstances.Value));

			if (restriction.RunCount != null)
				writer.WriteAttributeString("RunCount", XmlConvert.ToString(restriction.RunCount.Value));

			if (restriction.RunTime != null)
				writer.WriteAttributeString("RunTime", XmlConvert.ToString(restriction.RunTime.Value));

			if (!string.IsNullOrEmpty(restriction.Terms))
				writer.WriteElementString("Terms", restriction.Terms);
		}
	}

	/// <summary>
	/// Reads and writes the data of a <see cref="UsageRestriction"/>.
	/// </summary>
	internal sealed class UsageRestrictionXmlSerializer : RestrictionXmlSerializer, IXmlSerializable
	{
		private readonly UsageRestriction restriction;

		public UsageRestrictionXmlSerializer(UsageRestriction restriction) : base(restriction)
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
				if (reader.NodeType != XmlNodeType.Element || reader.Name != "Restriction")
					continue;

				while (reader.MoveToNextAttribute())
				{
					if (ReadRestrictionElement(reader))
						continue;

					if (reader.Name == "Usage")
						restriction.Usage = reader.Value;
					else if (reader.Name == "CanRunInVirtualEnvironment")
						restriction.CanRunInVirtualEnvironment = XmlConvert.ToBoolean(reader.Value);
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			if (!string.IsNullOrEmpty(restriction.Usage))
				writer.WriteAttributeString("Usage", restriction.Usage);

			if (restriction.CanRunInVirtualEnvironment != null)
				writer.WriteAttributeString("CanRunInVirtualEnvironment", XmlConvert.ToString(restriction.CanRunInVirtualEnvironment.Value));
		}
	}
}
