/*
 * Converts RSA keys between the .NET RSA and RSAParameters form and the library's RsaKeyParameters
 * and key-pair types. Going in, each big-endian byte array becomes a positive BigInteger. Going
 * out, ToByteArrayUnsigned turns each value back into big-endian bytes with no sign byte. ToRsa
 * loads the parameters produced by ReadPublicParameters or ReadPrivateParameters into a new
 * RSACryptoServiceProvider.
 */
using System.Security.Cryptography;

internal sealed class RsaKeyConverter
{
    /// <summary>
    /// Private constructor, because every member is static.
    /// </summary>
    private RsaKeyConverter()
    {
    }

    public static AsymmetricCipherKeyPair ToKeyPair(RSA rsa)
    {
        // Passing true exports the private values, so the RSA object must hold an exportable
        // private key or ExportParameters throws CryptographicException.
        return ToKeyPair(rsa.ExportParameters(true));
    }

    public static AsymmetricCipherKeyPair ToKeyPair(RSAParameters parameters)
    {
        // The leading 1 sets the sign to positive, so a first byte of 0x80 or more is not read as
        // negative.
        BigInteger modulus = new BigInteger(1, parameters.Modulus);
        BigInteger exponent = new BigInteger(1, parameters.Exponent);

        // The false flag marks the public half, and the private half reuses the same modulus and
        // public exponent.
        RsaKeyParameters publicKey = new RsaKeyParameters(false, modulus, exponent);
        RsaPrivateCrtKeyParameters privateKey = new RsaPrivateCrtKeyParameters(
            modulus,
            exponent,
            new BigInteger(1, parameters.D),
            new BigInteger(1, parameters.P),
            new BigInteger(1, parameters.Q),
            new BigInteger(1, parameters.DP),
            new BigInteger(1, parameters.DQ),
            new BigInteger(1, parameters.InverseQ));

        return new AsymmetricCipherKeyPair(publicKey, privateKey);
    }

    public static RsaKeyParameters ExportPublicKey(RSA rsa)
    {
        // Passing false exports only the modulus and exponent, so this works for public-only RSA
        // objects.
        return ToPublicKey(rsa.ExportParameters(false));
    }

    public static RsaKeyParameters ToPublicKey(RSAParameters parameters)
    {
        return new RsaKeyParameters(
            false,
            new BigInteger(1, parameters.Modulus),
            new BigInteger(1, parameters.Exponent));
    }

    public static RSA ToRsa(RsaKeyParameters key)
    {
        RSAParameters parameters = ReadPublicParameters(key);
        RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
        rsa.ImportParameters(parameters);
        return rsa;
    }

    public static RSA ToRsa(RsaPrivateCrtKeyParameters key)
    {
        RSAParameters parameters = ReadPrivateParameters(key);
        RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
        rsa.ImportParameters(parameters);
        return rsa;
    }

    public static RSAParameters ReadPublicParameters(RsaKeyParameters key)
    {
        RSAParameters parameters = new RSAParameters();
        parameters.Modulus = key.Modulus.ToByteArrayUnsigned();

        // A private key of this non-CRT type carries its private exponent in Exponent, so that
        // value goes to D and Exponent stays null.
        if (key.IsPrivate)
        {
            parameters.D = key.Exponent.ToByteArrayUnsigned();
        }
        else
        {
            parameters.Exponent = key.Exponent.ToByteArrayUnsigned();
        }

        return parameters;
    }

    public static RSAParameters ReadPrivateParameters(RsaPrivateCrtKeyParameters key)
    {
        RSAParameters parameters = new RSAParameters();
        parameters.Modulus = key.Modulus.ToByteArrayUnsigned();
        // In the CRT key type, Exponent is the private exponent, so it fills D, while
        // PublicExponent fills Exponent.
        parameters.Exponent = key.PublicExponent.ToByteArrayUnsigned();
        parameters.D = key.Exponent.ToByteArrayUnsigned();
        parameters.P = key.P.ToByteArrayUnsigned();
        parameters.Q = key.Q.ToByteArrayUnsigned();
        parameters.DP = key.DP.ToByteArrayUnsigned();
        parameters.DQ = key.DQ.ToByteArrayUnsigned();
        parameters.InverseQ = key.QInv.ToByteArrayUnsigned();
        return parameters;
    }
}
