/*
 * Pairs a key string with an AssemblyIdentity parsed from text of the form key,identity; setting
 * either value clears cachedText.
 */
using System;

internal sealed class ProtectedToken
{
	private string key;

	private AssemblyIdentity data;

	private string cachedText;

	public string Key
	{
		set
		{
			this.key = value;
			this.cachedText = null;
		}
	}

	public AssemblyIdentity Data
	{
		get
		{
			return this.data;
		}
		set
		{
			this.data = value;
			this.cachedText = null;
		}
	}

	public static ProtectedToken Parse(string text)
	{
		// Null input raises ArgumentNullException, while empty or comma-less text raises
		// ArgumentException.
		bool flag = text == null;
		if (flag)
		{
			throw new ArgumentNullException(StringDecoder.Decrypt("", 62746));
		}
		bool flag2 = text.Length == 0;
		if (flag2)
		{
			throw new ArgumentException(StringDecoder.Decrypt("", 58694));
		}
		ProtectedToken token = new ProtectedToken();
		// Only the first comma splits, so later commas stay in the identity part; " k , Name, V"
		// gives key "k" and identity text " Name, V", untrimmed.
		int num = text.IndexOf(',');
		bool flag3 = num == -1;
		if (flag3)
		{
			throw new ArgumentException(StringDecoder.Decrypt("", 63213));
		}
		token.Key = text.Substring(0, num).Trim();
		token.Data = AssemblyIdentity.Parse(text.Substring(num + 1));
		return token;
	}

	internal ProtectedToken()
	{
	}
}
