using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;

/* /LicenseFileVerifier.cs */
internal sealed class LicenseFileVerifier {

    public LicenseFileVerifier()
        : base() {
        /* Class initialization code */
    }

    /*
     * Verify a message.
     */
    public bool VerifyLicenseFile(string keyText, byte[] message, byte[] signature) {
        byte[] keyBytes =
            new Base32Codec().DecodeBase32(keyText);
        EcdsaKey ecdsaKey = CurveFactory.Create(
            keyBytes);
        ECPublicKeyParameters entry = new ECPublicKeyParameters(
            ecdsaKey.Curve.DecodePoint(
            keyBytes), ecdsaKey.
            Parameters);
        ECDsaSigner engine = new ECDsaSigner();
        engine.Init(false, entry);
        return engine.VerifySignature(
            System.Security.Cryptography.SHA256.HashData(message),
            new BigInteger(
            new Base32Codec().DecodeBase32(ecdsaKey.Tag)),
            new BigInteger(signature));
    }
}
