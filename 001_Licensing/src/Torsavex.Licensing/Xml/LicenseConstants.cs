namespace Torsavex.Licensing
{
	/// <summary>
	/// Names used in XML license documents.
	/// </summary>
	internal static class LicenseConstants
	{
		/// <summary>
		/// The element that holds the signature provider and the signature; it is left out of the signed data.
		/// </summary>
		public const string SignatureElement = "SignatureProvider";

		public const string IdAttribute = "Id";

		public const string ExpireDateAttribute = "Expires";
	}
}
