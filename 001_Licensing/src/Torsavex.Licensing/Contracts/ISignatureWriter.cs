using System.IO;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Writes the keys of a signature provider as PEM.
	/// </summary>
	public interface ISignatureWriter
	{
		void WritePem(Stream stream, bool publicKeyOnly);
	}
}
