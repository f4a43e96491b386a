namespace Torsavex.Licensing
{
	/// <summary>
	/// The text format of a string license: this part names its second format Compressed.
	/// </summary>
	public enum StringFormat
	{
		Base32,
		Compressed
	}
}
