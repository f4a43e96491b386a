#pragma warning disable

internal sealed class Decryptor
{
    public Decryptor()
    {
    }

    public bool VerifyAndDecrypt(string publicKey, byte[] data, byte[] signature)
    {
        Base32Codec codec = new Base32Codec();
        byte[] keyBytes = codec.Decode(publicKey);
        CipherSettings settings = KeyConverter.Create(keyBytes);
        EcdsaPrivateKeyData keyData = new EcdsaPrivateKeyData(settings.Curve.DecodePoint(keyBytes),
            settings.Parameters);
        BlockCipher cipher = new BlockCipher();
        cipher.Init(false, keyData);
        return cipher.VerifySignature(System.Security.Cryptography.SHA256.HashData(data),
            new BigNumber(codec.Decode(settings.ExpectedSignature)),
            new BigNumber(signature));
    }
}
