using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Torsavex.Licensing.Serialization
{
	/// <summary>
	/// Reads and writes the attributes of a restriction element for the built-in restrictions that do not serialize themselves.
	/// </summary>
	internal abstract class RestrictionAttributesXml : RestrictionXmlSerializer, IXmlSerializable
	{
		protected RestrictionAttributesXml(Restriction restriction)
			: base(restriction)
		{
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

				if (reader.Name == "restriction")
				{
					for (int index = 0; index < reader.AttributeCount; index++)
					{
						reader.MoveToAttribute(index);
						if (!ReadAttribute(reader))
							ReadValue(reader.Name, reader.Value);
					}
					continue;
				}

				ReadValue(reader.Name, ReadTextContent(reader));
			}
		}

		public abstract void WriteXml(XmlWriter writer);

		protected abstract void ReadValue(string name, string value);

		protected static void WriteAttribute(XmlWriter writer, string name, string value)
		{
			if (!string.IsNullOrWhiteSpace(value))
				writer.WriteAttributeString(name, value);
		}
	}

	internal sealed class BetaRestrictionSerializer : RestrictionAttributesXml
	{
		private readonly BetaRestriction restriction;

		public BetaRestrictionSerializer(BetaRestriction restriction)
			: base(restriction)
		{
			this.restriction = restriction;
		}

		protected override void ReadValue(string name, string value)
		{
			if (name == "buildType")
				restriction.BuildType = value;
			else if (name == "recentChanges")
				restriction.RecentChanges = value;
		}

		public override void WriteXml(XmlWriter writer)
		{
			WriteAttribute(writer, "buildType", restriction.BuildType);
			WriteAttribute(writer, "recentChanges", restriction.RecentChanges);
		}
	}

	internal sealed class DomainRestrictionSerializer : RestrictionAttributesXml
	{
		private readonly DomainRestriction restriction;

		public DomainRestrictionSerializer(DomainRestriction restriction)
			: base(restriction)
		{
			this.restriction = restriction;
		}

		protected override void ReadValue(string name, string value)
		{
			if (name == "domain")
				restriction.Domain = value;
			else if (name == "role")
				restriction.Role = value;
		}

		public override void WriteXml(XmlWriter writer)
		{
			WriteAttribute(writer, "domain", restriction.Domain);
			WriteAttribute(writer, "role", restriction.Role);
		}
	}

	internal sealed class HardwareRestrictionSerializer : RestrictionAttributesXml
	{
		private readonly HardwareRestriction restriction;

		public HardwareRestrictionSerializer(HardwareRestriction restriction)
			: base(restriction)
		{
			this.restriction = restriction;
		}

		protected override void ReadValue(string name, string value)
		{
			if (name == "hardwareKey")
				restriction.HardwareKey = value;
			else if (name == "data")
				restriction.Data = Convert.FromBase64String(value);
		}

		public override void WriteXml(XmlWriter writer)
		{
			WriteAttribute(writer, "hardwareKey", restriction.HardwareKey);
			if (restriction.Data != null && restriction.Data.Length != 0)
				writer.WriteElementString("data", Convert.ToBase64String(restriction.Data));
		}
	}
}
