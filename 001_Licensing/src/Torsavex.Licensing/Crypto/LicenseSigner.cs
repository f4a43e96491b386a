#pragma warning disable

using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;

internal sealed class LicenseSigner
{
    private RandomSource random;

    private CipherSettings settings;

    public CipherSettings Settings
    {
        get { return settings; }
    }

    public LicenseSigner(CipherSettings settings)
    {
        random = new RandomSource();
        this.settings = settings;
    }

    public GeneratedKeyPair GenerateKeyPair()
    {
        ECKeyPairGenerator generator = new ECKeyPairGenerator();
        ECKeyGenerationParameters generationParameters = new ECKeyGenerationParameters(settings.Parameters, random);
        generator.Init(generationParameters);
        AsymmetricCipherKeyPair result = generator.GenerateKeyPair();
        GeneratedKeyPair pair = new GeneratedKeyPair();
        Base32Codec codec = new Base32Codec();
        ECPrivateKeyParameters privateKey = (ECPrivateKeyParameters)result.Private;
        pair.PrivateKey = codec.Encode(privateKey.D.ToByteArray());
        ECPublicKeyParameters publicKey = (ECPublicKeyParameters)result.Public;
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
        ECPrivateKeyParameters keyParameters = new ECPrivateKeyParameters(new BigInteger(codec.Decode(privateKey)),
            settings.Parameters);
        RandomSource fixedRandom = FixedRandom.Concat(new byte[][] { settings.Seed });
        ParametersWithRandom parameters = new ParametersWithRandom(keyParameters, fixedRandom);
        ECDsaSigner signer = new ECDsaSigner();
        signer.Init(true, parameters);
        BigInteger[] signature = signer.GenerateSignature(System.Security.Cryptography.SHA256.HashData(data));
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
        ECPublicKeyParameters publicKeyParameters = new ECPublicKeyParameters(
            settings.Curve.DecodePoint(codec.Decode(publicKey)),
            settings.Parameters);
        ECDsaSigner signer = new ECDsaSigner();
        signer.Init(false, publicKeyParameters);
        return signer.VerifySignature(System.Security.Cryptography.SHA256.HashData(data),
            new BigInteger(codec.Decode(settings.ExpectedSignature)),
            new BigInteger(signature));
    }
}
