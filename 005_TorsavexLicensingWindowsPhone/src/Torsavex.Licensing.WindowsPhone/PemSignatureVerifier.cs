using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;

/// <summary>
/// Verifies signatures against an encoded public key.
/// </summary>
internal sealed class PemSignatureVerifier
{
    /// <summary>
    /// Verifies the data.
    /// </summary>
    /// <param name="encodedKey">The encoded public key.</param>
    /// <param name="data">The data.</param>
    /// <param name="signature">The signature.</param>
    /// <returns>true if the data is verified.</returns>
    public bool VerifyPem(string encodedKey, byte[] data, byte[] signature)
    {
        Base32Codec x = new Base32Codec();
        byte[] byteVal = x.Decode(encodedKey);
        CryptoSettingsBase settings = CurveFactory.CreateCurve(byteVal);
        ECPublicKeyParameters p2 = new ECPublicKeyParameters(settings.Curve.DecodePoint(byteVal), settings.Parameters);

        ECDsaSigner signer = new ECDsaSigner();

        signer.Init(false, p2);

        return signer.VerifySignature(data, new BigInteger(x.Decode(settings.EncodedValue)), new BigInteger(signature));
    }
}
