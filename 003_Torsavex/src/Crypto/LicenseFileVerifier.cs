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
        PemKeyEntry entry = new PemKeyEntry(
            ecdsaKey.Curve.DecodePoint(
            keyBytes), ecdsaKey.
            Parameters);
        CipherEngine engine = new CipherEngine();
        engine.Init(false, entry);
        return engine.VerifySignature(
            System.Security.Cryptography.SHA256.HashData(message),
            new BigNumber(
            new Base32Codec().DecodeBase32(ecdsaKey.Tag)),
            new BigNumber(signature));
    }
}
