using System;

/// <summary>
/// Splits a text into a leading part and a parsed descriptor.
/// </summary>
internal sealed class CookieHeader
{
	#region Fields

	private Cookie _descriptor;
	private string _text;
	private string _formatted;

	#endregion

	#region Properties

	/// <summary>
	/// Sets the leading text part.
	/// </summary>
	public string Text
	{
		set
		{
			_text = value;
			_formatted = null;
		}
	}

	/// <summary>
	/// Gets or sets the descriptor.
	/// </summary>
	public Cookie Descriptor
	{
		get
		{
			return _descriptor;
		}
		set
		{
			_descriptor = value;
			_formatted = null;
		}
	}

	#endregion

	#region Methods

	internal CookieHeader()
	{
	}

	/// <summary>
	/// Parses a text to create a header with its descriptor.
	/// </summary>
	/// <param name="text">
	/// Text separated at the first ',' character into two pieces: the leading part
	/// and the descriptor text.
	/// </param>
	/// <returns>The header instance.</returns>
	public static CookieHeader Parse(string text)
	{
		if (text == null)
		{
			throw new ArgumentNullException("text");
		}
		if (text.Length == 0)
		{
			throw new ArgumentException("Cannot be an empty string.");
		}

		CookieHeader result = new CookieHeader();
		int barPos = text.IndexOf(',');
		if (barPos == -1)
		{
			throw new ArgumentException("Missing '|' separator.");
		}
		result.Text = text.Substring(0, barPos).Trim();
		result.Descriptor = Cookie.Parse(text.Substring(barPos + 1));

		return result;
	}

	#endregion
}
