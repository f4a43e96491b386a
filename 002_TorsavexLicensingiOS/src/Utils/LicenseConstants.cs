using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

/// <summary>
/// Constants of the licenseable types.
/// </summary>
internal static class LicenseConstants
{
	internal static class ComponentIdentifiers
	{
		/// <summary>
		/// Every component of the licensed assemblies.
		/// </summary>
		public const string TorsavexLicensing = "*";
	}

	internal static class IdPrefixes
	{
		public const string Feature = "FEA";
		public const string Restriction = "RES";
	}
}

/// <summary>
/// Turns a trial state name into a key that can be a file name and stays the same from run to run.
/// </summary>
internal static class PathKeys
{
	public static string FromName(string name)
	{
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(name));
		return Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
	}
}

/// <summary>
/// Writes the dates of XML licenses, with their offset, as XmlConvert reads them back.
/// </summary>
internal static class DateFormatter
{
	public static string Format(DateTime value)
	{
		return XmlConvert.ToString(value, XmlDateTimeSerializationMode.Local);
	}
}

/// <summary>
/// Times of the running program.
/// </summary>
internal static class LicenseDates
{
	public static readonly DateTime ProgramStart = Process.GetCurrentProcess().StartTime;
}
