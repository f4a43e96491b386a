/*
 * Missing-tolerant helpers for reading LINQ to XML elements and attributes, returning an empty
 * string, an empty array, a caller-chosen default or null when the node is absent, plus a
 * formatter for DateTime values.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

internal static class XmlExtensions
{
    public static string GetElementValue(this XElement element, string name)
    {
        if (element.Element(name) is XElement child)
        {
            return child.Value;
        }

        return string.Empty;
    }

    public static byte[] GetElementBytes(this XElement element, string name)
    {
        if (element.Element(name) is XElement child)
        {
            return GetBase64Content(child);
        }

        return new byte[0];
    }

    public static byte[] GetBase64Content(this XElement element)
    {
        // XElement.Value is never null, so an existing child always reaches the decode: empty text
        // gives an empty array, and malformed text throws FormatException.
        if (element.Value is string value)
        {
            return Convert.FromBase64String(value);
        }

        return new byte[0];
    }

    public static string GetAttributeValue(this XElement element, string name, string defaultValue = "")
    {
        if (element.Attribute(name) is XAttribute item)
        {
            return item.Value;
        }

        return defaultValue;
    }

    public static DateTime? GetAttributeDate(this XElement element, string name)
    {
        try
        {
            if (element.Attribute(name) is XAttribute attribute)
            {
                // RoundtripKind reads a trailing Z as Utc and an explicit offset as local time. A
                // value that fails to parse is swallowed by the catch and reported as null, the
                // same as a missing attribute.
                return DateTime.Parse(attribute.Value, null, DateTimeStyles.RoundtripKind);
            }
        }
        catch (Exception)
        {
        }

        return null;
    }

    public static string ToXmlDateTime(DateTime value)
    {
        // The DateTimeOffset conversion follows the value's Kind: Utc gives a zero offset, while
        // Local or Unspecified take the machine's local offset. For example, an Unspecified 10:00
        // on a UTC+2 machine is written with +02:00.
        return XmlConvert.ToString((DateTimeOffset)value, StringResources.LookupString(13868));
    }
}
