namespace Torsavex.Licensing
{
	/// <summary>
	/// Gives the text of a license in a form people can read.
	/// </summary>
	public interface IReadableLicenseString
	{
		string ToReadableString();
	}
}
