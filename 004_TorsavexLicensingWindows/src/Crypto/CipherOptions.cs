using Torsavex.Licensing;

/// <summary>
/// The data of one ECDSA key profile: the curve, its domain, the seed of the fixed nonce and the tag it yields.
/// </summary>
internal interface CipherOptions
{
	ECDsaKeySize KeySize { get; }

	byte[] KeyBlob { get; }

	EcParameters KeyParams { get; }

	EcCoordinates KeyPoint { get; }

	string KeyLabel { get; }
}

/// <summary>
/// A generated key pair, as Base32 strings.
/// </summary>
internal struct EnvelopeHeader
{
	public string teqxnneeepefakdqgxwayojiyfikjl;

	public string teqxnneeepefakdqgxwayojiyfijjl;
}
