namespace Torsavex.Licensing
{
	/// <summary>
	/// The text format of a string license.
	/// </summary>
	public enum StringFormat
	{
		Base32,
		Ascii85
	}
}
