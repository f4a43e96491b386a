using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System;

internal sealed class LicenseDocumentReader :
    PemTextReader
{
    public LicenseDocumentReader(TextReader reader) : base(reader)
    { }

    public object ReadEntry()
    {
        LicensePayload payload = ReadPayload();
        if (payload == null)
            return null;
        if (payload.Type.EndsWith(StringResources.LookupString(12867)))
            return ReadKeyPair(payload);
        string type = payload.Type;
        if (type == StringResources.LookupString(12949))
            return ReadPublicKey(payload);
        if (type == StringResources.LookupString(12887))
            return ReadRsaPublicKey(payload);
        throw new IOException(StringResources.LookupString(12888) + payload.Type);
    }
    private AsymmetricKeyParameter ReadRsaPublicKey(LicensePayload payload)
    {
        RsaPublicKeyStructure rsaKey = RsaPublicKeyStructure.GetInstance(Asn1Parser.FromByteArray(payload.Content));
        return new RsaPublicKey(false, rsaKey.Modulus, rsaKey.PublicExponent);
    }
    private AsymmetricKeyParameter ReadPublicKey(LicensePayload payload)
    {
        return Asn1Reader.CreateKey(payload.Content);
    }
    private object ReadKeyPair(LicensePayload payload)
    {
        AsymmetricKeyParameter publicKey = null, privateKey = null;
        AlgorithmIdentifier algorithm = null;
        BitStringValue publicBits = null;
        string type = payload.Type.Substring(0, payload.Type.Length - StringResources.LookupString(12867).Length).Trim();
        byte[] content = payload.Content;
        IDictionary fields = new Dictionary<object, object>();
        foreach (PemHeader header in (IEnumerable)payload.Headers)
        {
            fields[header.Name] = header.Value;
        }
        if ((string)fields[StringResources.LookupString(12850)] == StringResources.LookupString(12856)) throw new NotSupportedException(StringResources.LookupString(12812));

        object result;
        try
        {
            PrivateKeySequence sequence = (PrivateKeySequence)Asn1Parser.FromByteArray(content);
            if (type == StringResources.LookupString(15842))
            {
                if (sequence.Count != 9)
                    throw new InvalidOperationException(StringResources.LookupString(15820));

                KeyBlobReader rsa = new KeyBlobReader(sequence);
                publicKey = new RsaPublicKey(false, rsa.Modulus, rsa.PublicExponent);
                privateKey = new RsaPrivateKey(rsa.Modulus, rsa.PublicExponent, rsa.PrivateExponent, rsa.Prime1, rsa.Prime2, rsa.Exponent1, rsa.Exponent2, rsa.Coefficient);
                result = new KeyPairHolder(publicKey, privateKey);
            }
            else if (type == StringResources.LookupString(12954))
            {
                EcPrivateKeyStructure ec = new EcPrivateKeyStructure(sequence);
                algorithm = new AlgorithmIdentifier(StringTable.Label007, (Node)ec.GetParameters());
                privateKey = PrivateKeyFactory.CreateKey(new PrivateKeyInfoStructure(algorithm, ec.ToAsn1Object()));
                publicBits = ec.GetPublicKey();
                if (publicBits != null)
                    publicKey = Asn1Reader.CreateKey(new SubjectPublicKeyInfo(algorithm, publicBits.GetBytes()));
                else
                    publicKey = VerificationContext.GetPublicKey((CipherText)privateKey);
                result = new KeyPairHolder(publicKey, privateKey);
            }
            else if (type != null && type.Length == 0)
            {
                result = PrivateKeyFactory.CreateKey(PrivateKeyInfoStructure.GetInstance(sequence));
            }
            else
            {
                throw new ArgumentException(StringResources.LookupString(12772) + type, StringResources.LookupString(13300));
            }
        }
        catch (IOException ioException)
        {
            throw ioException;
        }
        catch (Exception exception)
        {
            throw new InvalidOperationException(StringResources.LookupString(12785) + type + StringResources.LookupString(12737) + exception.ToString());
        }
        return result;
    }
}
