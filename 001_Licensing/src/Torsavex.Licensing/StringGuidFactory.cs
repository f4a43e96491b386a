using System;
using System.Security.Cryptography;
using System.Text;

internal static class StringGuidFactory
{
	/// <summary>
	/// Gets a guid for a specified string.
	/// </summary>
	/// <returns>The guid for str.</returns>
	/// <param name="str">string to get guid for</param>
	public static Guid ComputeGuidFromString (string str)
	{
		GuidHashAlgorithm fnv = new GuidHashAlgorithm (str.Length);
		byte[] data = System.Text.Encoding.UTF8.GetBytes (str);
		
		fnv.TransformBlock (data, 0, data.Length);
		
		return fnv.Hash ();
	}

	/// <summary>Checks if is all whitespace or empty.</summary>
	/// <param name="value">Value to check.</param>
	/// <returns>true if is all whitespace or empty; otherwise, false</returns>
	public static bool IsWhitespaceOnly (string value)
	{
		if (value != null) {
			for (int i = 0; i < value.Length; i++) {
				if (!Char.IsWhiteSpace (value [i]))
					return false;
			}
		}

		return true;
	}
}
