using System.Security.Cryptography;

internal sealed class RsaKeyConverter
{
    private RsaKeyConverter()
    {
    }

    public static RsaKeyPair ToKeyPair(RSA rsa)
    {
        return ToKeyPair(rsa.ExportParameters(true));
    }

    public static RsaKeyPair ToKeyPair(RSAParameters parameters)
    {
        BigNumber modulus = new BigNumber(1, parameters.Modulus);
        BigNumber exponent = new BigNumber(1, parameters.Exponent);

        PublicKeyParameters publicKey = new PublicKeyParameters(false, modulus, exponent);
        PrivateKeyParameters privateKey = new PrivateKeyParameters(
            modulus,
            exponent,
            new BigNumber(1, parameters.D),
            new BigNumber(1, parameters.P),
            new BigNumber(1, parameters.Q),
            new BigNumber(1, parameters.DP),
            new BigNumber(1, parameters.DQ),
            new BigNumber(1, parameters.InverseQ));

        return new RsaKeyPair(publicKey, privateKey);
    }

    public static PublicKeyParameters ExportPublicKey(RSA rsa)
    {
        return ToPublicKey(rsa.ExportParameters(false));
    }

    public static PublicKeyParameters ToPublicKey(RSAParameters parameters)
    {
        return new PublicKeyParameters(
            false,
            new BigNumber(1, parameters.Modulus),
            new BigNumber(1, parameters.Exponent));
    }

    public static RSA ToRsa(PublicKeyParameters key)
    {
        RSAParameters parameters = ReadPublicParameters(key);
        RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
        rsa.ImportParameters(parameters);
        return rsa;
    }

    public static RSA ToRsa(PrivateKeyParameters key)
    {
        RSAParameters parameters = ReadPrivateParameters(key);
        RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
        rsa.ImportParameters(parameters);
        return rsa;
    }

    public static RSAParameters ReadPublicParameters(PublicKeyParameters key)
    {
        RSAParameters parameters = new RSAParameters();
        parameters.Modulus = key.Modulus.ToByteArrayUnsigned();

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

    public static RSAParameters ReadPrivateParameters(PrivateKeyParameters key)
    {
        RSAParameters parameters = new RSAParameters();
        parameters.Modulus = key.Modulus.ToByteArrayUnsigned();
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
