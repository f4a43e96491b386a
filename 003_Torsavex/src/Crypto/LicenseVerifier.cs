using System;

/* /LicenseVerifier.cs */
internal sealed class LicenseVerifier {

    private RandomBase random;
    private EcdsaKey key;

    public EcdsaKey Source {
        get {
            return key;
        }
    }
    public LicenseVerifier(EcdsaKey key)
        : base() {
        /* Class initialization code */
        random = new RandomBase();
        this.key = key;
    }

    /*
     * Get a key pair suitable for signing with the configured key.
     */
    public GeneratedKeyPair CreateLicenseKey() {
        VerificationContext context = new VerificationContext();
        KeyedTransform transform = new KeyedTransform(
            key.Parameters,
            random);
        context.Init(transform);
        KeyPairHolder pair = context.GenerateKeyPair();

        GeneratedKeyPair result = new GeneratedKeyPair();
        Base32Codec codec = new Base32Codec();
        result.PublicKey =
            codec.EncodeBase32(
                ((PemKeyEntry)pair.Public).Q.GetEncoded());
        CipherText privateEntry = (CipherText)pair.Private;
        result.PrivateKey =
            codec.EncodeBase32(Org.BouncyCastle.Utilities.BigIntegers.AsUnsignedByteArray((key.Parameters.N.BitLength + 7) / 8, privateEntry.D));

        return result;
    }

    /*
     * Sign a message.
     */
    public byte[] Decrypt(string keyText, byte[] data) {
        if (keyText == null) {
            throw new ArgumentNullException(StringResources.LookupString(15989));
        }
        if (keyText == "")
        {
            throw new ArgumentException(StringResources.LookupString(15989));
        }
        CipherText cipherText = null;
        RandomBase source = null;
        KeyMaterial material = null;
        BigNumber[] signature = null;
        Base32Codec codec = new Base32Codec();

        cipherText = new CipherText(
            new BigNumber(1, codec.DecodeBase32(keyText)),
            key.Parameters);
        source = ByteStreamRandom.Concat(key.Seed);
        material = new KeyMaterial(cipherText, source);

        CipherEngine engine = new CipherEngine();
        engine.Init(true, material);
        signature = engine.GenerateSignature(System.Security.Cryptography.SHA256.HashData(data));

        if (codec.EncodeBase32(signature[0].ToByteArray()) == key.Tag)
        {
            return signature[1].ToByteArray();
        }
        throw new System.InvalidOperationException(StringResources.LookupString(15994));
    }

    /*
     * Verify a message.
     */
    public bool Verify(string publicKey, byte[] message, byte[] signature)
    {
        if (publicKey == null) {
            throw new ArgumentNullException(StringResources.LookupString(15944));
        }
        if (publicKey == "")
        {
            throw new ArgumentException(StringResources.LookupString(15944));
        }
        if (message == null) {
            throw new ArgumentNullException(StringResources.LookupString(15966));
        }
        if (signature == null) {
            throw new ArgumentNullException(StringResources.LookupString(15961));
        }

        Base32Codec codec = new Base32Codec();
        PemKeyEntry entry = new PemKeyEntry(
            key.Curve.DecodePoint(
            codec.DecodeBase32(publicKey)),
            key.Parameters);
        CipherEngine engine = new CipherEngine();
        engine.Init(false, entry);
        return engine.VerifySignature(
            System.Security.Cryptography.SHA256.HashData(message),
            new BigNumber(
                codec.DecodeBase32(key.Tag)),
            new BigNumber(signature));
    }
}
