using System;
using System.Globalization;

/// <summary>
/// A version pattern of a licensed assembly, such as "1.2.*": each of its parts must equal the
/// matching part of a version, and "*" matches any value.
/// </summary>
internal sealed class StrongNameKey
{
	private readonly int[] parts;

	private StrongNameKey(int[] parts)
	{
		this.parts = parts;
	}

	public static bool TryParse(string text, out StrongNameKey key)
	{
		key = null;
		if (string.IsNullOrEmpty(text))
			return false;

		string[] items = text.Split('.');
		if (items.Length > 4)
			return false;

		int[] parts = new int[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] == "*")
				parts[i] = -1;
			else if (!int.TryParse(items[i], NumberStyles.None, CultureInfo.InvariantCulture, out parts[i]))
				return false;
		}

		key = new StrongNameKey(parts);
		return true;
	}

	public bool Matches(string version)
	{
		if (version == null)
			throw new ArgumentNullException("version");

		Version value;
		if (!Version.TryParse(version, out value))
			return false;

		int[] actual = { value.Major, value.Minor, value.Build, value.Revision };
		for (int i = 0; i < parts.Length; i++)
		{
			if (parts[i] != -1 && parts[i] != actual[i])
				return false;
		}

		return true;
	}
}
