#pragma warning disable

using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;

internal sealed class SerialSignatureVerifier
{
    public SerialSignatureVerifier()
    {
    }

    public bool Verify(string publicKey, byte[] data, byte[] signature)
    {
        Base32Codec codec = new Base32Codec();
        byte[] keyBytes = codec.Decode(publicKey);
        CipherSettings settings = KeyConverter.Create(keyBytes);
        ECPublicKeyParameters publicKeyParameters = new ECPublicKeyParameters(settings.Curve.DecodePoint(keyBytes),
            settings.Parameters);
        ECDsaSigner signer = new ECDsaSigner();
        signer.Init(false, publicKeyParameters);
        return signer.VerifySignature(System.Security.Cryptography.SHA256.HashData(data),
            new BigInteger(codec.Decode(settings.ExpectedSignature)),
            new BigInteger(signature));
    }
}
