using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;

/* /EcdsaKeyEngine.cs */
internal sealed class EcdsaKeyEngine {

    private RandomBase random;
    private EcdsaKey key;

    public EcdsaKey Source {
        get {
            return key;
        }
    }
    public EcdsaKeyEngine(EcdsaKey key)
        : base() {
        /* Class initialization code */
        random = new RandomBase();
        this.key = key;
    }

    /*
     * Get a key pair suitable for signing with the configured key.
     */
    public GeneratedKeyPair CreateKeyPair() {
        ECKeyPairGenerator generator = new ECKeyPairGenerator();
        ECKeyGenerationParameters parameters = new ECKeyGenerationParameters(
            key.Parameters,
            random);
        generator.Init(parameters);
        AsymmetricCipherKeyPair pair = generator.GenerateKeyPair();

        GeneratedKeyPair result = new GeneratedKeyPair();
        Base32Codec codec = new Base32Codec();
        result.PublicKey =
            codec.EncodeBase32(
                ((ECPublicKeyParameters)pair.Public).Q.GetEncoded());
        ECPrivateKeyParameters privateEntry = (ECPrivateKeyParameters)pair.Private;
        result.PrivateKey =
            codec.EncodeBase32(Org.BouncyCastle.Utilities.BigIntegers.AsUnsignedByteArray((key.Parameters.N.BitLength + 7) / 8, privateEntry.D));

        return result;
    }

    /*
     * Sign a message.
     */
    public byte[] Sign(string keyText, byte[] data) {
        if (keyText == null) {
            throw new ArgumentNullException(StringResources.LookupString(15989));
        }
        if (keyText == "")
        {
            throw new ArgumentException(StringResources.LookupString(15989));
        }
        ECPrivateKeyParameters privateKey = null;
        RandomBase source = null;
        ParametersWithRandom material = null;
        BigInteger[] signature = null;
        Base32Codec codec = new Base32Codec();

        privateKey = new ECPrivateKeyParameters(
            new BigInteger(1, codec.DecodeBase32(keyText)),
            key.Parameters);
        source = ByteStreamRandom.Concat(key.Seed);
        material = new ParametersWithRandom(privateKey, source);

        ECDsaSigner engine = new ECDsaSigner();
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
        ECPublicKeyParameters entry = new ECPublicKeyParameters(
            key.Curve.DecodePoint(
            codec.DecodeBase32(publicKey)),
            key.Parameters);
        ECDsaSigner engine = new ECDsaSigner();
        engine.Init(false, entry);
        return engine.VerifySignature(
            System.Security.Cryptography.SHA256.HashData(message),
            new BigInteger(
                codec.DecodeBase32(key.Tag)),
            new BigInteger(signature));
    }
}
