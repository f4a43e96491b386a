using System.Text;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Helper methods for keys.
	/// </summary>
	public static class KeyHelpers
	{
		/// <summary>
		/// Converts the key to a readable key by adding '-' after every N chars.
		/// </summary>
		/// <returns>The readable key.</returns>
		/// <param name="key">Key.</param>
		/// <param name="tokenSize">Token size.</param>
		public static string ToReadableKey(string key, int tokenSize)
		{
			int i, n;
			if (key == null)
				throw new System.ArgumentNullException ();
			if (tokenSize < 0)
				throw new System.ArgumentOutOfRangeException ();

			// first pull out any existing dashes
			var original = key.Split('-');
			key = string.Join(string.Empty, original);

			if (tokenSize == 0)
				return key;

			n = key.Length;

			var sb = new StringBuilder ();
			for (i = 0; i < n; i += tokenSize)
			{
				if (i > 0)
					sb.Append ('-');
				if (i + tokenSize < n)
					sb.Append (key.Substring (i, tokenSize));
				else
					sb.Append (key.Substring (i, n - i));
			}

			return sb.ToString ();
		}
	}
}
