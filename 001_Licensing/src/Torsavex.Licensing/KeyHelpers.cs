using System;
using System.Text;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Helper function for making license keys.
	/// </summary>
	public static class KeyHelpers
	{
		/// <summary>
		/// Given a key and a desired token size generate a readable key.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="tokenSize">Token size.</param>
		public static string ToReadableKey(string key, int tokenSize)
		{
			if (key == null)
			{
				throw new ArgumentNullException(/*NXLocalizer:ignore*/"key");
			}

			if (tokenSize < 0)
			{
				throw new ArgumentOutOfRangeException(/*NXLocalizer:ignore*/"tokenSize");
			}

			string[] tmpKeyTokens = key.Split('-');
			key = string.Join(string.Empty, tmpKeyTokens);

			if (tokenSize == 0)
			{
				return key;
			}

			// make new key with inserted seperators
			int keyLength = key.Length;
			int i = 0;
			StringBuilder tmpKeyBuilder = new StringBuilder();

			while (i < keyLength)
			{
				if (i != 0)
				{
					tmpKeyBuilder.Append('-');
				}

				// add at most tokenSize characters to the string at a time from the original key
				if ((i + tokenSize) >= keyLength)
				{
					tmpKeyBuilder.Append(key.Substring(i, keyLength - i));
				}
				else
				{
					tmpKeyBuilder.Append(key.Substring(i, tokenSize));
				}
				i += tokenSize;
			}

			return tmpKeyBuilder.ToString();
		}
	}
}
