#pragma warning disable

internal sealed class EcdsaSigner
{
    private RandomSource random;

    private CipherSettings settings;

    public CipherSettings Settings
    {
        get { return settings; }
    }

    public EcdsaSigner(CipherSettings settings)
    {
        random = new RandomSource();
        this.settings = settings;
    }

    public GeneratedKeyPair DeriveKeys()
    {
        KeyGenerator generator = new KeyGenerator();
        KeyDerivation derivation = new KeyDerivation(settings.Parameters, random);
        generator.Init(derivation);
        KeyResult result = generator.GenerateKeyPair();
        GeneratedKeyPair pair = new GeneratedKeyPair();
        Base32Codec codec = new Base32Codec();
        CipherMessage privateKey = (CipherMessage)result.Private;
        pair.PrivateKey = codec.Encode(privateKey.D.ToByteArray());
        EcdsaPrivateKeyData publicKey = (EcdsaPrivateKeyData)result.Public;
        pair.PublicKey = codec.Encode(publicKey.Q.GetEncoded());
        return pair;
    }

    public byte[] Sign(string privateKey, byte[] data)
    {
        if (privateKey == null)
        {
            throw new System.ArgumentNullException(StringDecoder.Decode("", 62658));
        }

        if (privateKey.Length == 0)
        {
            throw new System.ArgumentException(StringDecoder.Decode("", 62658));
        }

        Base32Codec codec = new Base32Codec();
        CipherMessage message = new CipherMessage(new BigNumber(codec.Decode(privateKey)),
            settings.Parameters);
        RandomSource fixedRandom = FixedRandom.Concat(new byte[][] { settings.Seed });
        EncryptedPackage package = new EncryptedPackage(message, fixedRandom);
        BlockCipher cipher = new BlockCipher();
        cipher.Init(true, package);
        BigNumber[] signature = cipher.GenerateSignature(System.Security.Cryptography.SHA256.HashData(data));
        if (codec.Encode(signature[0].ToByteArray()) != settings.ExpectedSignature)
        {
            throw new System.InvalidOperationException(StringDecoder.Decode("", 60548));
        }

        return signature[1].ToByteArray();
    }

    public bool Verify(string publicKey, byte[] data, byte[] signature)
    {
        if (publicKey == null)
        {
            throw new System.ArgumentNullException(StringDecoder.Decode("", 60856));
        }

        if (publicKey.Length == 0)
        {
            throw new System.ArgumentException(StringDecoder.Decode("", 60856));
        }

        if (data == null)
        {
            throw new System.ArgumentNullException(StringDecoder.Decode("", 60210));
        }

        if (signature == null)
        {
            throw new System.ArgumentNullException(StringDecoder.Decode("", 63011));
        }

        Base32Codec codec = new Base32Codec();
        EcdsaPrivateKeyData keyData = new EcdsaPrivateKeyData(
            settings.Curve.DecodePoint(codec.Decode(publicKey)),
            settings.Parameters);
        BlockCipher cipher = new BlockCipher();
        cipher.Init(false, keyData);
        return cipher.VerifySignature(System.Security.Cryptography.SHA256.HashData(data),
            new BigNumber(codec.Decode(settings.ExpectedSignature)),
            new BigNumber(signature));
    }
}
