using System;

/// <summary>
/// Splits an assembly-qualified type name into the type name and the parsed assembly name.
/// </summary>
internal sealed class QualifiedTypeName
{
	#region Fields

	private AssemblyIdentity _assembly;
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
	/// Gets or sets the assembly name.
	/// </summary>
	public AssemblyIdentity Assembly
	{
		get
		{
			return _assembly;
		}
		set
		{
			_assembly = value;
			_formatted = null;
		}
	}

	#endregion

	#region Methods

	internal QualifiedTypeName()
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
	public static QualifiedTypeName Parse(string text)
	{
		if (text == null)
		{
			throw new ArgumentNullException("text");
		}
		if (text.Length == 0)
		{
			throw new ArgumentException("Cannot be an empty string.");
		}

		QualifiedTypeName result = new QualifiedTypeName();
		int barPos = text.IndexOf(',');
		if (barPos == -1)
		{
			throw new ArgumentException("Missing '|' separator.");
		}
		result.Text = text.Substring(0, barPos).Trim();
		result.Assembly = AssemblyIdentity.Parse(text.Substring(barPos + 1));

		return result;
	}

	#endregion
}
