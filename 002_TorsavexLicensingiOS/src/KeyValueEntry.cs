/*
 * Parses a "key,identity" string: the text before the first comma becomes the trimmed key, and the
 * rest goes to AssemblyIdentity.Parse. Setting either property clears the cached
 * _formattedHistory.
 */
using System;

internal sealed class KeyValueEntry
{
	private string _id;

	private AssemblyIdentity _license;

	private string _formattedHistory;

	public string Key
	{
		set
		{
			_id = value;
			_formattedHistory = null;
		}
	}

	public AssemblyIdentity License
	{
		get
		{
			return _license;
		}
		set
		{
			_license = value;
			_formattedHistory = null;
		}
	}

	public static KeyValueEntry Parse(string history)
	{
		if (history == null)
		{
			throw new ArgumentNullException(Torsavex.Licensing.Resources.ArgumentHistoryNullException);
		}
		if (history.Length == 0)
		{
			throw new ArgumentException(Torsavex.Licensing.Resources.ArgumentHistoryEmptyException);
		}
		KeyValueEntry xmlHistory = new KeyValueEntry();
		// Only the first comma splits, so "a,b,c" gives key "a" and passes "b,c" to
		// AssemblyIdentity.Parse.
		int separator = history.IndexOf(',');
		if (separator == -1)
		{
			throw new ArgumentException(Torsavex.Licensing.Resources.ArgumentHistoryInvalidException);
		}
		xmlHistory.Key = history.Substring(0, separator).Trim();
		// The remainder is passed on without trimming.
		xmlHistory.License = AssemblyIdentity.Parse(history.Substring(separator + 1));
		return xmlHistory;
	}

	internal KeyValueEntry()
	{

	}

}
