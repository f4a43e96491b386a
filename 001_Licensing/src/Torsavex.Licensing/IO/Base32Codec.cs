using System;
using System.Text;

/// <summary>
/// Implements Base32, a character encoding that enables the translation of
/// arbitrary binary data into ASCII text. The encoder uses uppercase
/// characters and digits 2–7; the decoder also accepts lowercase characters.
/// </summary>
internal sealed class Base32Codec : TextCodec
{
	/// <summary>
	/// Determines whether a string is a valid Base32 string.
	/// </summary>
	/// <param name="s">The string to query.</param>
	/// <returns><c>true</c> if the string is Base32-conformant; otherwise, <c>false</c>.</returns>
	public static bool IsValid(string s)
	{
		if (s == null)
			throw new ArgumentNullException(StringDecoder.Decode("", 63202));

		for (int i = 0 ; i < s.Length ; i++)
			if (!IsBase32Char(s[i]))
				return false;

		return true;
	}

	/// <summary>
	/// Converts a binary bit sequence into a string, using Base32.
	/// </summary>
	/// <param name="val">A byte array to serialize.</param>
	/// <returns>A Base32-encoded string.</returns>
	public override string Encode(byte[] val)
	{
		if (val == null)
			throw new ArgumentNullException(StringDecoder.Decode("", 58355));

		StringBuilder ns = new StringBuilder();
		int pos = 5, index = 0;
		byte current = 0;

		while (index < val.Length)
		{
			if (pos > 8)
			{
				// Take the upper bits of this byte and the lower bits of the next one
				current = (byte)(val[index++] >> (pos - 5));
				if (index != val.Length)
					current = (byte)((byte)(val[index] << (16 - pos)) >> 3 | current);
				pos -= 3;
			}
			else if (pos == 8)
			{
				current = (byte)(val[index++] >> 3);
				pos = 5;
			}
			else
			{
				current = (byte)((byte)(val[index] << (8 - pos)) >> 3);
				pos += 5;
			}

			ns.Append(CharOf(current));
		}

		return ns.ToString();
	}

	/// <summary>
	/// Converts Base32 string into a byte array.
	/// </summary>
	/// <param name="val">A string to deserialize.</param>
	/// <returns>The original bit sequence.</returns>
	public override byte[] Decode(string val)
	{
		if (val == null)
			throw new ArgumentNullException(StringDecoder.Decode("", 63202));

		byte[] final = new byte[(val.Length * 5) / 8];

		if (val.Length < 3)
		{
			if (val.Length == 2)
				final[0] = (byte)(ValueOf(val[0]) | (ValueOf(val[1]) << 5));
			else if (val.Length == 1)
				final = new byte[] { (byte)ValueOf(val[0]) };

			return final;
		}

		int temp = ValueOf(val[0]) | (ValueOf(val[1]) << 5), pos = 10, pos2 = 2;

		for (int i = 0 ; i < final.Length ; i++)
		{
			final[i] = (byte)temp;
			temp >>= 8;
			pos -= 8;

			while (pos < 8 && pos2 < val.Length)
			{
				temp |= ValueOf(val[pos2++]) << pos;
				pos += 5;
			}
		}

		return final;
	}

	/// <summary>
	/// Determines whether a character can be used in Base32 text.
	/// </summary>
	/// <param name="c">The character to check.</param>
	/// <returns><c>true</c> if the character is valid; otherwise, <c>false</c>.</returns>
	public override bool IsValidChar(char c)
	{
		return IsBase32Char(c);
	}

	/// <summary>
	/// Calculates the numeric value of a Base32 character.
	/// </summary>
	/// <param name="c">The character to look up.</param>
	/// <returns>The numeric value of the character <paramref name="c"/>.</returns>
	private static int ValueOf(char c)
	{
		if (c <= 'Z' && c >= 'A')
			return c - 65;
		else if (c <= '7' && c >= '2')
			return c - 24;
		else if (c <= 'z' && c >= 'a')
			return c - 97;

		throw new ArgumentException(StringDecoder.Decode("", 58854));
	}

	/// <summary>
	/// Gets the Base32 character for a 5-bit value.
	/// </summary>
	/// <param name="val">The numeric value of the byte to encode.</param>
	/// <returns>The Base32 character equivalent to <paramref name="val"/>.</returns>
	private static char CharOf(byte val)
	{
		if (val < 26)								// Regular alphabet
			return (char)(val + 65);
		else if (val < 32)							// Digits 2-7
			return (char)(val + 24);
		else
			throw new ArgumentException(StringDecoder.Decode("", 58854));
	}

	/// <summary>
	/// Determines whether a character is understood by the serialization
	/// functions.
	/// </summary>
	/// <param name="c">The character to query.</param>
	/// <returns><c>true</c> if the character is recognized; otherwise, <c>false</c>.</returns>
	private static bool IsBase32Char(char c)
	{
		return	c >= '2' && c <= '7'
			||	c >= 'A' && c <= 'Z'
			||	c >= 'a' && c <= 'z';
	}
}
