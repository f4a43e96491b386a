namespace Torsavex.Licensing
{
	/// <summary>
	/// The text format of a string license: Base32, or Ascii85 under the name base16 (this part's own copy of the
	/// shared StringFormat: its StringLicenseBuilder selects the formats by the lower-cased member names).
	/// </summary>
	public enum StringFormat
	{
		Base32,
		Base16
	}
}
