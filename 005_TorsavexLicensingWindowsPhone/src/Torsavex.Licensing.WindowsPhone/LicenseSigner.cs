/*
 * Creates elliptic-curve key pairs as Base32 text, signs data with ECDSA and checks signatures,
 * all under the curve, seed and encoded value held in the shared settings. Signing takes its
 * per-signature random input from a ByteArrayRandom built over settings.Seed, so those bytes alone
 * decide the r half of the signature. Only s is returned, and only after r is confirmed to equal
 * settings.EncodedValue. Verification rebuilds the pair from that stored r and the given s.
 */
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;

internal sealed class LicenseSigner
{
    /// <summary>
    /// Feeds key generation only; signing uses its own seed-backed source instead.
    /// </summary>
    private RandomBytesSource random;

    private CryptoSettingsBase settings;

    public CryptoSettingsBase Settings => settings;

    public LicenseSigner(CryptoSettingsBase settings)
    {
        random = new RandomBytesSource();
        this.settings = settings;
    }

    public GeneratedKeyPair CreateKeyPair()
    {
        ECKeyPairGenerator generator = new ECKeyPairGenerator();
        ECKeyGenerationParameters context = new ECKeyGenerationParameters(settings.Parameters, random);
        generator.Init(context);
        AsymmetricCipherKeyPair pair = generator.GenerateKeyPair();
        GeneratedKeyPair result = default(GeneratedKeyPair);
        Base32Codec codec = new Base32Codec();
        ECPrivateKeyParameters privatePart = (ECPrivateKeyParameters)pair.Private;
        ECPublicKeyParameters publicPart = (ECPublicKeyParameters)pair.Public;
        // ToByteArray gives big-endian two's-complement bytes, which the signed BigInteger
        // constructor in SignData reads back to the same D.
        result.privateKey = codec.Encode(privatePart.D.ToByteArray());
        // GetEncoded writes the public point in a form that settings.Curve.DecodePoint in
        // VerifyData turns back into Q.
        result.publicKey = codec.Encode(publicPart.Q.GetEncoded());
        return result;
    }

    public byte[] SignData(string key, byte[] data)
    {
        if (key == null)
        {
            throw new global::System.ArgumentNullException(StringTable.Lookup("", 59413));
        }
        if (key.Length == 0)
        {
            throw new global::System.ArgumentException(StringTable.Lookup("", 59413));
        }
        Base32Codec codec = new Base32Codec();
        ECPrivateKeyParameters privateKey = new ECPrivateKeyParameters(new BigInteger(codec.Decode(key)), settings.Parameters);
        byte[][] seed = new byte[1][];
        seed[0] = settings.Seed;
        // Wrapping the single seed array gives a source that replays settings.Seed from its start
        // on every call, so each signature draws the same bytes.
        RandomBytesSource seedRandom = ByteArrayRandom.Concatenate(seed);
        ParametersWithRandom keyWithK = new ParametersWithRandom(privateKey, seedRandom);
        ECDsaSigner processor = new ECDsaSigner();
        processor.Init(true, keyWithK);
        BigInteger[] signature = processor.GenerateSignature(data);
        string tag = codec.Encode(signature[0].ToByteArray());
        // Because verification supplies r from settings rather than from the caller, a signature
        // whose r differs could never verify, so it is rejected here.
        if (tag != settings.EncodedValue)
        {
            throw new global::System.InvalidOperationException(StringTable.Lookup("", 58962));
        }
        // Only s leaves the method; the caller stores this as the whole signature.
        return signature[1].ToByteArray();
    }

    public bool VerifyData(string key, byte[] data, byte[] signature)
    {
        if (key == null)
        {
            throw new global::System.ArgumentNullException(StringTable.Lookup("", 63146));
        }
        if (key.Length == 0)
        {
            throw new global::System.ArgumentException(StringTable.Lookup("", 63146));
        }
        if (data == null)
        {
            throw new global::System.ArgumentNullException(StringTable.Lookup("", 62362));
        }
        if (signature == null)
        {
            throw new global::System.ArgumentNullException(StringTable.Lookup("", 57449));
        }
        Base32Codec codec = new Base32Codec();
        ECPublicKeyParameters publicKey = new ECPublicKeyParameters(settings.Curve.DecodePoint(codec.Decode(key)), settings.Parameters);
        ECDsaSigner processor = new ECDsaSigner();
        processor.Init(false, publicKey);
        // The signature bytes are read as a signed big-endian integer, matching how SignData
        // produced s.
        return processor.VerifySignature(data, new BigInteger(codec.Decode(settings.EncodedValue)), new BigInteger(signature));
    }
}
internal sealed class ByteArrayRandom : RandomBytesSource
{
    /// <summary>
    /// Bytes are served in order and never reused; position marks the next unread byte.
    /// </summary>
    private byte[] data;

    private int position;

    private ByteArrayRandom(byte[] data)
    {
        this.data = data;
    }

    public static ByteArrayRandom Concatenate(params byte[][] arrays)
    {
        global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
        int i = 0;
        while (i != arrays.Length)
        {
            try
            {
                byte[] array = arrays[i];
                stream.Write(array, 0, array.Length);
            }
            catch (global::System.IO.IOException)
            {
                throw new global::System.ArgumentException(StringTable.Lookup("", 63480));
            }
            i++;
        }
        return new ByteArrayRandom(stream.ToArray());
    }

    public override void NextBytes(byte[] buf)
    {
        // Array.Copy throws once position plus the requested length passes the end of data, so the
        // source supports only as many bytes as were concatenated.
        global::System.Array.Copy(data, position, buf, 0, buf.Length);
        position += buf.Length;
    }

    public override void NextBytes(byte[] buf, int off, int len)
    {
        global::System.Array.Copy(data, position, buf, off, len);
        position += len;
    }
}
