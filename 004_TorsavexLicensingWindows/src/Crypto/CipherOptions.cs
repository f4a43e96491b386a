using Torsavex.Licensing;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math.EC;

/// <summary>
/// The data of one ECDSA key profile: the curve, its domain, the seed of the fixed nonce and the tag it yields.
/// </summary>
internal interface CipherOptions
{
	ECDsaKeySize KeySize { get; }

	byte[] KeyBlob { get; }

	ECCurve Curve { get; }

	ECDomainParameters Domain { get; }

	string KeyLabel { get; }
}

/// <summary>
/// A generated key pair, as Base32 strings.
/// </summary>
internal struct EnvelopeHeader
{
	public string PrivateKey;

	public string PublicKey;
}
