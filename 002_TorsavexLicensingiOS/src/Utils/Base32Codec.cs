using System;
using System.Text;

internal sealed class Base32Codec : ITextEncoder {
	/**
	 * Checks if a string is Base32-encoded.
	 */
	public static bool IsValidBase32String(string s) {
		if (s == null) {
			throw new ArgumentNullException(nameof(s));
		}
		for (int n = 0; n < s.Length; ++n) {
			if (!IsBase32Char(s[n])) {
				return false;
			}
		}
		return true;
	}

	/**
	 * Encodes a byte array into a Base32-encoded string.
	 */
	public string Encode(byte[] s) {
		if (s == null) {
			throw new ArgumentNullException(nameof(s));
		}
		var builder = new StringBuilder();

		// bit position inside the current byte where the next 5-bit group ends
		int end = 5;
		int n = 0;
		while (n < s.Length) {
			byte value;
			if (end > 8) {
				// the group spans two bytes: take the high bits of the current byte
				value = (byte)(s[n++] >> (end - 5));
				if (n != s.Length) {
					// and fill up with the low bits of the next byte
					value = (byte)((byte)(s[n] << (16 - end)) >> 3 | value);
				}
				end -= 3;
			} else if (end == 8) {
				// the group ends exactly at the end of the current byte
				value = (byte)(s[n++] >> 3);
				end = 5;
			} else {
				// the group lies inside the current byte
				value = (byte)((byte)(s[n] << (8 - end)) >> 3);
				end += 5;
			}
			builder.Append(EncodeBase32(value));
		}

		return builder.ToString();
	}

	/**
	 * Decodes a Base32-encoded string into a byte array.
	 */
	public byte[] Decode(string s) {
		if (s == null) {
			throw new ArgumentNullException(nameof(s));
		}
		// each base32 character encodes 5 bits of data
		byte[] data = new byte[(s.Length * 5) / 8];

		if (s.Length >= 3) {
			int buffer = DecodeBase32(s[0]) | (DecodeBase32(s[1]) << 5);
			int current = 10;
			int b = 2;
			for (int a = 0; a < data.Length; ++a) {
				data[a] = (byte)buffer;
				buffer >>= 8;
				current -= 8;
				while (current < 8 && b < s.Length) {
					buffer |= DecodeBase32(s[b++]) << current;
					current += 5;
				}
			}
		} else if (s.Length == 2) {
			// take 5 bits from first character
			// add 5 bits from second character above first 5 bits
			data[0] = (byte)(DecodeBase32(s[0]) | (DecodeBase32(s[1]) << 5));
		} else if (s.Length == 1) {
			// take 5 bits from first character
			data = new[] { (byte)DecodeBase32(s[0]) };
		}

		return data;
	}

	public bool IsValidChar(char c) {
		return IsBase32Char(c);
	}

	private static int DecodeBase32(char c) {
		if (c >= 'A' && c <= 'Z') {
			return c - 'A';
		}
		if (c >= '2' && c <= '7') {
			const int A = 50 - 26;
			return c - A;
		}
		if (c >= 'a' && c <= 'z') {
			return c - 'a';
		}
		throw new ArgumentException($"Invalid character {c} in Base32-encoded string.");
	}

	private static char EncodeBase32(byte b) {
		if (b < 26) {
			return (char)(b + 65);
		} else if (b < 32) {
			return (char)(b + 24);
		}
		throw new ArgumentException($"Data {b} not encodable as a Base32 char.");
	}

	private static bool IsBase32Char(char c) {
		return c >= 'A' && c <= 'Z'
			|| c >= '2' && c <= '7'
			|| c >= 'a' && c <= 'z';
	}
}
