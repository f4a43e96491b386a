/*
 * Writes a number in the base given by the length of the replacements string, where each character
 * stands for its index as a digit, and parses such text back.
 */
using System;
using System.Text;

internal static class NumberBaseConverter {
	public static string ConvertToBase(int x, string replacements) {
		return ConvertToBase((ulong)x, replacements);
	}

	public static string ConvertToBase(ulong number, string replacements) {
		ulong b = (ulong)replacements.Length;
		var builder = new StringBuilder();
		// A do-while so that zero still yields one digit, the first replacement character; 5 with
		// "01" gives "1", then "01", then "101".
		do {
			ulong index = number % b;
			builder.Insert(0, replacements[(int) index].ToString());
			number = (number - index) / b;
		} while (number > 0);

		return builder.ToString();
	}

	public static bool TryParseBase(string encoded, string replacements, out int o) {
		ulong x;
		o = 0;
		if (TryParseBase(encoded, replacements, out x) && x <= int.MaxValue) {
			o = (int) x;
			return true;
		} else {
			return false;
		}
	}
	
	public static bool TryParseBase(string encoded, string replacements, out ulong o) {
		ulong b = (ulong)replacements.Length;
		o = 0;
		for (int n = 0; n < encoded.Length; ++n) {
			int d = replacements.IndexOf(encoded[n]);
			if (d == -1) {
				return false;
			}
			try {
				// Checked arithmetic turns overflow past ulong.MaxValue into a false result, while
				// empty input returns true with 0.
				checked {
					o *= b;
					o += (uint)d;
				}
			} catch (OverflowException) {
				return false;
			}
		}
		return true;
	}
}
