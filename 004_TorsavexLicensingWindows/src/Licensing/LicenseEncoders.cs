using System;
using System.Text;
using Org.BouncyCastle.Utilities.Encoders;

/// <summary>
/// Turns license bytes into text.
/// </summary>
internal abstract class LicenseEncoder
{
	public abstract string Encode(byte[] data);

	public abstract byte[] Decode(string text);
}

/// <summary>
/// Base32 with the letters A-Z and the digits 2-7 (lowercase is read too), five bits at a time from the low bits of each byte.
/// </summary>
internal sealed class Base32Encoder : LicenseEncoder
{
	public static bool IsValid(string text)
	{
		foreach (char c in text)
			if (ValueOf(c) < 0)
				return false;
		return true;
	}

	public override string Encode(byte[] data)
	{
		if (data == null)
			throw new ArgumentNullException("data");

		StringBuilder sb = new StringBuilder((data.Length * 8 + 4) / 5);
		int buffer = 0, bits = 0;
		foreach (byte b in data)
		{
			buffer |= b << bits;
			bits += 8;
			while (bits >= 5)
			{
				sb.Append(CharOf(buffer & 31));
				buffer >>= 5;
				bits -= 5;
			}
		}
		if (bits > 0)
			sb.Append(CharOf(buffer & 31));
		return sb.ToString();
	}

	public override byte[] Decode(string text)
	{
		if (text == null)
			throw new ArgumentNullException("text");

		byte[] result = new byte[text.Length * 5 / 8];
		int buffer = 0, bits = 0, index = 0;
		foreach (char c in text)
		{
			int value = ValueOf(c);
			if (value < 0)
				throw new FormatException("Invalid Base32 character.");
			buffer |= value << bits;
			bits += 5;
			if (bits >= 8)
			{
				if (index < result.Length)
					result[index++] = (byte)buffer;
				buffer >>= 8;
				bits -= 8;
			}
		}
		return result;
	}

	/// <summary>
	/// Turns the hex text of a key read from PEM into the Base32 key text the signature providers take.
	/// </summary>
	public string FromPem(string hex)
	{
		return Encode(Hex.Decode(hex));
	}

	private static char CharOf(int value)
	{
		return value < 26 ? (char)('A' + value) : (char)('2' + value - 26);
	}

	private static int ValueOf(char c)
	{
		if (c >= 'A' && c <= 'Z')
			return c - 'A';
		if (c >= 'a' && c <= 'z')
			return c - 'a';
		if (c >= '2' && c <= '7')
			return c - '2' + 26;
		return -1;
	}
}

/// <summary>
/// Base64 with the URL-safe '.' and '_' for '+' and '/', without padding: the denser text form of a license.
/// </summary>
internal sealed class AlternateEncoder : LicenseEncoder
{
	public override string Encode(byte[] data)
	{
		return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '.').Replace('/', '_');
	}

	public override byte[] Decode(string text)
	{
		string s = text.Replace('.', '+').Replace('_', '/');
		return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
	}
}
