/*
 * Picks a format-specific XML serializer for a restriction by checking its runtime type, and gives
 * those serializers shared helpers for reading common content. CreateSerializer returns null for a
 * restriction matching none of the checked types. ReadRestrictionElement handles the Id and
 * expire-date attributes where the reader is positioned. ReadTextContent collects an element's
 * text.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Torsavex.Licensing
{
	internal class RestrictionXmlSerializer
	{
		private readonly Restriction restriction;
		
		public static IXmlSerializable CreateSerializer (Restriction restriction)
		{
			var beta = restriction as BetaRestriction;
			if (beta != null)
				return new BetaRestrictionXmlSerializer (beta);
			
			var domain = restriction as DomainRestriction;
			if (domain != null)
				return new DomainRestrictionXmlSerializer (domain);
			
			if (restriction is HardwareRestriction)
				return new HardwareRestrictionXmlSerializer ((HardwareRestriction) restriction);
			if (restriction is TrialRestriction)
				return new TrialRestrictionXmlSerializer ((TrialRestriction) restriction);
			if (restriction is UsageRestriction)
				return new UsageRestrictionXmlSerializer ((UsageRestriction) restriction);
			
			return null;
		}
		
		public RestrictionXmlSerializer (Restriction restriction) {
			this.restriction = restriction;
		}
		
		/// <summary>
		/// Returns false for any attribute name other than Id or expire date, so the caller can
		/// handle it itself; the reader must be positioned on an attribute.
		/// </summary>
		public bool ReadRestrictionElement (XmlReader reader)
		{
			string attributeName = reader.Name;
			switch (attributeName) {
				case LicenseConstants.IdAttribute:
					restriction.Id = reader.Value;
					break;
				case LicenseConstants.ExpireDateAttribute: {
					// Keeps the clock time as written and drops the offset:
					// "2030-01-01T10:00:00+02:00" becomes 10:00.
					restriction.ExpireDate = XmlConvert.ToDateTimeOffset (reader.Value).DateTime;
					break;
				}
				default:
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// Returns to the owning element, steps inside it, and joins consecutive text, CDATA and
		/// whitespace nodes. It stops at the first other node, such as a child element or end tag,
		/// and leaves the reader there.
		/// </summary>
		public string ReadTextContent (XmlReader reader)
		{
			reader.MoveToElement ();
			switch (reader.NodeType) {
			case XmlNodeType.Element:
				bool isEmpty = reader.IsEmptyElement;
				if (isEmpty)
					return string.Empty;
				// Reading past a non-empty start tag must succeed.
				if (!reader.Read ())
					throw new InvalidOperationException ();
				if (reader.NodeType == XmlNodeType.EndElement)
					return string.Empty;
				break;
			case XmlNodeType.EndElement:
				return string.Empty;
			default:
				break;
			}
			
			var result = new StringBuilder ();
			while (reader.NodeType == XmlNodeType.Text ||
			       reader.NodeType == XmlNodeType.SignificantWhitespace ||
			       reader.NodeType == XmlNodeType.CDATA ||
			       reader.NodeType == XmlNodeType.Whitespace) {
				result.Append (reader.Value);
				if (!reader.Read ())
					break;
			}
			
			return result.ToString ();
		}
	}
}
