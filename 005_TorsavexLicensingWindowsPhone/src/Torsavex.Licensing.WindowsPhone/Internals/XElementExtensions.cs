/*
 * Provides lenient helpers for reading LINQ to XML elements. A missing child or attribute yields
 * an empty array, an empty string, the caller's default or null instead of throwing. Dates are
 * read and written as round-trip ISO 8601 text.
 */
#region

using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

#endregion

internal static class XElementExtensions
{
    public static byte[] GetChildBytes(this XElement element, string name)
    {
        var tempElement = element.Element(name);
        if (tempElement != null)
            return tempElement.DecodeBase64();

        return new byte[] { };
    }

    public static byte[] DecodeBase64(this XElement element)
    {
        // Malformed Base64 text still throws FormatException from Convert.
        var value = element.Value;
        if (value != null)
            return Convert.FromBase64String(value);

        return new byte[] { };
    }

    public static string GetChildValue(this XElement element, string name)
    {
        var tempElement = element.Element(name);
        if (tempElement != null)
            return tempElement.Value;

        return string.Empty;
    }

    public static string GetAttributeValue(this XElement element, string name, string @default = "")
    {
        var attribute = element.Attribute(name);
        if (attribute != null)
        {
            return attribute.Value;
        }

        return @default;
    }

    public static DateTime? GetAttributeDate(this XElement element, string name)
    {
        var tempAttribute = element.Attribute(name);
        // Any parse failure is swallowed and returns null, just as a missing attribute does;
        // RoundtripKind keeps the Kind implied by a Z or offset suffix.
        try
        {
            if (tempAttribute != null)
            {
                return DateTime.Parse(tempAttribute.Value, null, System.Globalization.DateTimeStyles.RoundtripKind);
            }
        }
        catch (Exception) { }
        return null;
    }

    public static string FormatDateTime(DateTime dateTime)
    {
        // The DateTimeOffset constructor takes its offset from the value's Kind, UTC giving +00:00
        // and Local or Unspecified the local zone, so the text carries milliseconds and an offset.
        return XmlConvert.ToString(new DateTimeOffset(dateTime), "yyyy-MM-ddTHH:mm:ss.fffK");
    }
}
