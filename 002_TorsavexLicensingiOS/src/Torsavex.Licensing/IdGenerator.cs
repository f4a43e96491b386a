/*
 * Builds random identifiers made of a prefix followed by random bytes from SecureRandom, written
 * as hex, zero-padded decimal or Base32 text and cut to a fixed total length. The constructors and
 * the static Create set the prefix, the length (8 by default) and the Hex format. CreateId can
 * then be called repeatedly, and it reads the current Prefix, Length and Format each time.
 */
using System;
using System.Text;

namespace Torsavex.Licensing
{
	public sealed class IdGenerator
	{
		string prefix;
		int length;

		SecureRandom provider;

		IdFormat format;

		public string Prefix { get { return prefix; } set { if (value == null) throw new ArgumentNullException (nameof(value)); else prefix = value; } }
		public int Length { get { return length; } set { if (value <= 0) throw new ArgumentOutOfRangeException (nameof (value), "length must be positive, nonzero");  else length = value; } }

		public IdFormat Format { get { return format; } set { format = value; } }

		public IdGenerator(string prefix, int length)
		{
			if (prefix == null)
				throw new ArgumentNullException (nameof (prefix));
			if (length <= 0)
				throw new ArgumentOutOfRangeException (nameof (length));

			Prefix = prefix;
			Length = length;
			format = IdFormat.Hex;
			provider = new SecureRandom ();
		}

		public IdGenerator(string prefix) : this(prefix, 8)
		{
		}

		public IdGenerator() : this(string.Empty)
		{
		}

		public static string Create(string prefix, int length)
		{
			return new IdGenerator (prefix, length).CreateId ();
		}

		public string CreateId()
		{
			StringBuilder sb;
			IdFormat format;

			// Half the length plus one byte gives enough hex characters (two per byte) to fill
			// length: for length 8, 5 bytes yield 10 hex digits.
			var bytes = new byte[this.length / 2 + 1];
			provider.NextBytes (bytes);

			sb = new StringBuilder ();
			sb.Append (prefix);
			format = this.format;
			switch (format)
			{
				case IdFormat.Hex:
					sb.Append (ToHexString (bytes));
					break;
				case IdFormat.Decimal:
					sb.Append (ToBase10String (bytes));
					break;
				case IdFormat.Base32:
					var encoder = new Base32Codec ();
					sb.Append (encoder.Encode (bytes));
					break;
				default:
					throw new NotSupportedException ();
			}

			// The prefix counts toward length, so prefix "AB" with length 8 keeps 6 random
			// characters.
			return sb.ToString (0, length);
		}

		static string ToHexString(byte[] bytes)
		{
			var hex = new StringBuilder(bytes.Length * 2);

			for (int i = 0; i < bytes.Length; i++)
			{
				hex.AppendFormat ("{0:x2}", bytes[i]);
			}

			return hex.ToString();
		}

		static string ToBase10String(byte[] bytes)
		{
			var hex = new StringBuilder(bytes.Length * 2);

			for (int i = 0; i < bytes.Length; i++)
			{
				// Each byte becomes exactly three digits (7 becomes "007"), so decimal text is 3
				// characters per byte.
				hex.AppendFormat ("{0:d3}", bytes[i]);
			}

			return hex.ToString();
		}
	}
}
