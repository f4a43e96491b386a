/// <summary>The XML names the restriction serializers read and write.</summary>
internal static class SerializationStrings
{
	public const string Restrictions = "Restriction";
	public const string Id = "id";
	public const string ExpireDate = "expireDate";
	public const string Domain = "domain";
	public const string Role = "role";
	public const string Issuer = "issuer";
	public const string BuildType = "buildType";
	public const string RecentChanges = "RecentChanges";
	public const string HardwareKey = "HardwareKey";
	public const string Data = "Data";
}

internal static class Const
{
	/// <summary>The component name that stands for every component.</summary>
	public const string Anything = "*";
}

internal static class SignatureProviders
{
	public const string ECDSA = "ECDSA";
}

internal static class Arguments
{
	/// <summary>A name that is safe in a file name and the same in every run: the hex of the MD5 of the text.</summary>
	public static string Prepare(string text)
	{
		var hash = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(text ?? string.Empty));
		return System.Convert.ToHexString(hash);
	}
}

/// <summary>A set of licenses read from a document.</summary>
internal interface LicenseCollectionBase
{
	System.Collections.Generic.IEnumerable<Torsavex.Licensing.ILicense> AllLicenses { get; }
}

/// <summary>A text encoding of bytes.</summary>
internal interface BaseCodec
{
	string Encode(byte[] data);

	byte[] Decode(string text);

	bool IsValidCharacter(char c);
}
