using System;
using System.Text;

/// <summary>
/// Formats and parses numbers written with an arbitrary symbol alphabet.
/// </summary>
internal static class NumberBaseConverter
{
	/// <summary>
	/// Encodes a number using an arbitrary numeric system.
	/// </summary>
	/// <param name="num">The 32-bit integer to encode.</param>
	/// <param name="symbolify">A linear-indexed symbol table sequence.</param>
	/// <returns>An encoded string that uses the symbol table.</returns>
	public static string FormatNumber(Int32 num, string symbolify)
	{
		return FormatNumber((UInt64)num, symbolify);
	}

	/// <summary>
	/// Encodes a number using an arbitrary numeric system.
	/// </summary>
	/// <param name="num">The 64-bit integer to encode.</param>
	/// <param name="symbolify">A linear-indexed symbol table sequence.</param>
	/// <returns>An encoded string that uses the symbol table.</returns>
	public static string FormatNumber(UInt64 num, string symbolify)
	{
		ulong fulcrum = (ulong)symbolify.Length;
		StringBuilder builder = new StringBuilder();

		do
		{
			ulong step = num % fulcrum;
			num = (num - step) / fulcrum;
			builder.Insert(0, symbolify[(int)step]);
		} while (num > 0);

		return builder.ToString();
	}

	/// <summary>
	/// Decodes a number from an arbitrary numeric system.
	/// </summary>
	/// <param name="s">The encoded string to decode.</param>
	/// <param name="symbolify">A linear-indexed symbol table string.</param>
	/// <param name="result">The decoded 32-bit integer.</param>
	/// <returns><c>true</c> if the string was encoded correctly and fits in 32 bits; otherwise, <c>false</c>.</returns>
	public static bool TryParseNumber(string s, string symbolify, out Int32 result)
	{
		result = 0;

		ulong val;
		if (TryParseNumberWide(s, symbolify, out val) && val <= Int32.MaxValue)
		{
			result = (int)val;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Decodes a number from an arbitrary numeric system.
	/// </summary>
	/// <param name="num">The encoded string to decode.</param>
	/// <param name="symbolify">A linear-indexed symbol table sequence.</param>
	/// <param name="result">The decoded 64-bit integer.</param>
	/// <returns><c>true</c> if the string was encoded correctly and fits in 64 bits; otherwise, <c>false</c>.</returns>
	public static bool TryParseNumberWide(string num, string symbolify, out UInt64 result)
	{
		ulong fulcrum = (ulong)symbolify.Length;

		result = 0;

		for (int i = 0 ; i < num.Length ; ++i)
		{
			int step = symbolify.IndexOf(num[i]);
			if (step < 0)
				return false;

			try
			{
				checked
				{
					result *= fulcrum;
					result += (uint)step;
				}
			}
			catch (OverflowException)
			{
				return false;
			}
		}

		return true;
	}
}
