using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

/// <summary>
/// The element and attribute names of the XML license, and the messages of its builder.
/// </summary>
internal static class Strings
{
	public const string License = "license";
	public const string Id = "id";
	public const string Issued = "issueDate";
	public const string Expires = "expireDate";
	public const string Type = "type";
	public const string Assembly = "assembly";
	public const string Name = "name";
	public const string Version = "version";
	public const string Culture = "culture";
	public const string Token = "publicKeyToken";
	public const string Licensee = "licensee";
	public const string Url = "url";
	public const string Company = "company";
	public const string ContactInfo = "contactInfo";
	public const string Data = "data";
	public const string Product = "product";
	public const string Copyright = "copyright";
	public const string Description = "description";
	public const string Components = "components";
	public const string Component = "component";
	public const string Restrictions = "restrictions";
	public const string Restriction = "restriction";
	public const string xsi = "xsi";
	public const string Features = "features";
	public const string Feature = "feature";
	public const string Key = "key";
	public const string Signature = Constants.Signature;
	public const string Algorithm = "setting";
	public const string SignatureData = "key";
	public const string NoSignerSpecified = "No signature provider was specified.";
}

/// <summary>
/// Names the restriction serializers and the signing normaliser compare with.
/// </summary>
internal static class Constants
{
	public const string Id = "id";
	public const string ExpirationDate = "expireDate";
	public const string Signature = "licensing";
	public const string PublicId = "PUBLIC";
	public const string SystemId = "SYSTEM";
}

/// <summary>
/// The license type written by this build.
/// </summary>
internal static class LicenseContext
{
	public static readonly string Namespace = "trial";
}

/// <summary>
/// Reads attribute and element values of the XML license.
/// </summary>
internal static class XmlValueReader
{
	public static string ReadString(XElement element, string name, string defaultValue)
	{
		XAttribute attribute = element.Attribute(name);
		return attribute != null ? attribute.Value : defaultValue;
	}

	public static string ReadString(XElement element, string name)
	{
		XElement child = element.Element(name);
		return child != null ? child.Value : null;
	}

	public static byte[] ReadString(XElement element)
	{
		return Convert.FromBase64String(element.Value);
	}

	public static byte[] ReadText(XElement element, string name)
	{
		XElement child = element.Element(name);
		return child != null ? Convert.FromBase64String(child.Value) : null;
	}

	public static DateTime? ReadDate(XElement element, string name)
	{
		XAttribute attribute = element.Attribute(name);
		if (attribute == null)
			return null;
		return XmlConvert.ToDateTime(attribute.Value, XmlDateTimeSerializationMode.RoundtripKind);
	}
}

internal static class DateTimeExtensions
{
	/// <summary>
	/// Formats a date as ISO 8601 with milliseconds and its offset.
	/// </summary>
	public static string ToISO8601(this DateTime value)
	{
		return value.ToString("yyyy-MM-ddTHH:mm:ss.fffK", CultureInfo.InvariantCulture);
	}
}
