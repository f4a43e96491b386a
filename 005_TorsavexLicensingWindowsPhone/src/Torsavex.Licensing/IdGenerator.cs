/*
 * Produces random identifiers made of a prefix followed by random bytes rendered as hex, decimal
 * or Base32 text, cut to a fixed total length. Settings are held on an instance, and the static
 * Create builds a throwaway generator for a single ID.
 */
using System;
using System.Linq;
using System.Text;

namespace Torsavex.Licensing {
    public sealed class IdGenerator {
        private string prefix;
        private int length;
        private RandomBytesSource randomSource;

        /// <summary>
        /// Starts as Hex in the constructor; a value outside the three handled cases makes CreateId
        /// throw NotSupportedException.
        /// </summary>
        private IdFormat format;

        public string Prefix {
            get {
                return prefix;
            }

            set {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                prefix = value;
            }
        }

        public int Length {
            get {
                return length;
            }

            set {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException(nameof(value), "length");

                length = value;
            }
        }

        public IdFormat Format {
            get {
                return format;
            }

            set {
                format = value;
            }
        }

        public IdGenerator(string prefix, int length) {
            if (prefix == null)
                throw new ArgumentNullException(nameof(prefix));

            if (length <= 0)
                throw new ArgumentOutOfRangeException(nameof(length));

            Prefix = prefix;
            Length = length;
            randomSource = new RandomBytesSource();
            format = IdFormat.Hex;
        }

        /// <summary>
        /// Uses a total length of 8 characters, prefix included.
        /// </summary>
        public IdGenerator(string prefix) : this(prefix, 8) { }

        public IdGenerator() : this(StringTable.Lookup("", 57796)) { }

        public static string Create(string prefix, int length) {
            return new IdGenerator(prefix, length).CreateId();
        }

        public string CreateId() {
            // Draws length / 2 + 1 random bytes, for example 5 bytes for length 8 and 4 for length
            // 7.
            byte[] bytes = new byte[length / 2 + 1];
            randomSource.NextBytes(bytes);

            var builder = new StringBuilder();
            builder.Append(prefix);

            switch (format) {
            case IdFormat.Hex:
                builder.Append(ToHexString(bytes));
                break;

            case IdFormat.Decimal:
                builder.Append(ToDecimalString(bytes));
                break;

            case IdFormat.Base32:
                var codec = new Base32Codec();
                builder.Append(codec.Encode(bytes));
                break;

            default:
                throw new NotSupportedException("creating a new randomized ID");
            }

            // Length counts the prefix too, so the result is the first length characters of prefix
            // plus encoding and a long prefix is cut. If the combined text is shorter than length,
            // StringBuilder.ToString throws ArgumentOutOfRangeException.
            return builder.ToString(0, length);
        }

        /// <summary>
        /// Appends each byte in array order through the same format string from StringTable.
        /// </summary>
        private static string ToHexString(byte[] bytes) {
            var builder = new StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
                builder.AppendFormat(StringTable.Lookup("", 62592), bytes[i]);

            return builder.ToString();
        }

        private static string ToDecimalString(byte[] bytes) {
            var builder = new StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
                builder.AppendFormat(StringTable.Lookup("", 58651), bytes[i]);

            return builder.ToString();
        }
    }
}
