namespace Torsavex.Licensing
{
	/// <summary>
	/// Signs data and verifies signatures.
	/// </summary>
	public interface ISignatureProvider
	{
		string AlgorithmName { get; }
		byte[] SignData(byte[] data);
		bool VerifyData(byte[] data, byte[] signature);
	}
}
