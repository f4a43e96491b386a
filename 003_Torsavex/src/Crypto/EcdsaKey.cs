using Torsavex.Licensing;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math.EC;

/// <summary>
/// An ECDSA key profile: its curve and domain parameters, and the seed and tag of the fixed-k signatures.
/// </summary>
internal interface EcdsaKey
{
    ECDsaKeySize CurveKeySize { get; }
    ECCurve Curve { get; }
    ECDomainParameters Parameters { get; }
    byte[] Seed { get; }
    string Tag { get; }
}

/// <summary>
/// A new key pair as Base32 texts.
/// </summary>
internal sealed class GeneratedKeyPair
{
    public string PublicKey { get; set; }
    public string PrivateKey { get; set; }
}
