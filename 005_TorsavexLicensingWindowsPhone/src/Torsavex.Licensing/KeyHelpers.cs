/*
 * Splits a key into dash-separated groups of tokenSize characters, with the last group taking
 * whatever remains.
 */
using System;
using System.Linq;
using System.Text;

namespace Torsavex.Licensing {
    public static class KeyHelpers {
        public static string ToReadableKey(string key, int tokenSize) {
            if (key == null)
                throw new ArgumentNullException(nameof(key));

            var builder = new StringBuilder();
            int offset = 0;
            int keyLength = key.Length;

            // For "ABCDEFGHIJKL" with size 5 this gives "ABCDE-FGHIJ-KL". An empty key returns an
            // empty string, and tokenSize must be positive for offset to advance.
            while (offset < keyLength) {
                if (offset != 0)
                    builder.Append('-');

                if (offset + tokenSize < keyLength)
                    builder.Append(key.Substring(offset, tokenSize));
                else
                    builder.Append(key.Substring(offset, keyLength - offset));

                offset += tokenSize;
            }

            return builder.ToString();
        }
    }
}
