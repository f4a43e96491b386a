using System;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography.X509Certificates;
using System.Security;

/// <summary>
/// Xml license file helper class
/// </summary>
internal static class XmlExtensions
{
	/// <summary>Gets the element value.</summary>
	/// <param name="root">Root element.</param>
	/// <param name="elementName">element name.</param>
	public static string GetChildElementValue (this XElement root, string elementName)
	{
		var element = root.Element (elementName);
		
		return element != null ? element.Value : string.Empty;
	}
	
	/// <summary>Gets the element value as bytes.</summary>
	/// <param name="root">Root element</param>
	/// <param name="elementName">Element Name</param>
	public static byte[] GetChildElementBytes (this XElement root, string elementName)
	{
		var element = root.Element (elementName);
		
		return element != null ? element.DecodeBase64Content () : new byte[]{ };
	}
	
	/// <summary>Gets element value as a byte[].</summary>
	/// <param name="element">element.</param>
	public static byte[] DecodeBase64Content (this XElement element)
	{
		var value = element.Value;

		return value != null ? System.Convert.FromBase64String (value) : new byte[]{};

	}
	
	/// <summary>Gets a attribute string value.</summary>
	/// <param name="element">element.</param>
	/// <param name="attributeName">Attribute name.</param>
	/// <param name="defaultValue">Default value.</param>
	public static string GetAttributeValue (this XElement element, string attributeName, string defaultValue = "")
	{
		var elementValue = element.Attribute (attributeName);
		
		return elementValue != null ? elementValue.Value : defaultValue;
	}
	
	/// <summary>Gets a attribute date time value.</summary>
	/// <param name="element">element.</param>
	/// <param name="attributeName">Attribute name.</param>
	public static DateTime? GetAttributeDateTime (this XElement element, string attributeName)
	{
		var elementValue = element.Attribute (attributeName);

		try {
			if (elementValue != null) {
				return DateTime.Parse (elementValue.Value, null, System.Globalization.DateTimeStyles.RoundtripKind);
			}
		} catch (Exception) { 
			// Fail gracefully

		}

		return null;
	}
	
	/// <summary>Converts date time to string.</summary>
	/// <returns>The date time to string.</returns>
	/// <param name="dateTimeToConvert">Date time to convert.</param>
	public static string FormatIsoDateTime (DateTime dateTimeToConvert)
	{
		// Round tripping dates
		return System.Xml.XmlConvert.ToString (dateTimeToConvert, "yyyy-MM-ddTHH:mm:ss.fffffffzzzzzz");
	}
}
