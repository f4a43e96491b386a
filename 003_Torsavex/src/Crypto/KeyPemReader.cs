/*
 * Parses PEM blocks into BouncyCastle keys, one block per ReadEntry call, until ReadEntry returns
 * null at the end of input. The block's type label picks the route. A label with a particular
 * suffix marks a private key block and yields a key pair, or a lone key for PKCS#8. One exact
 * label yields a key from SubjectPublicKeyInfo and another a bare RSA public key. Any other label
 * throws IOException.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.IO.Pem;

internal sealed class KeyPemReader :
    PemReader
{
    public KeyPemReader(TextReader reader) : base(reader)
    { }

    /// <summary>
    /// The return type is object, so callers must check whether they got an AsymmetricKeyParameter
    /// or an AsymmetricCipherKeyPair.
    /// </summary>
    public object ReadEntry()
    {
        PemObject payload = ReadPemObject();
        if (payload == null)
            return null;
        // The suffix test runs before the exact-match tests, so a label ending in that suffix
        // never reaches the public key branches.
        if (payload.Type.EndsWith(StringResources.LookupString(12867)))
            return ReadKeyPair(payload);
        string type = payload.Type;
        if (type == StringResources.LookupString(12949))
            return ReadPublicKey(payload);
        if (type == StringResources.LookupString(12887))
            return ReadRsaPublicKey(payload);
        throw new IOException(StringResources.LookupString(12888) + payload.Type);
    }
    private AsymmetricKeyParameter ReadRsaPublicKey(PemObject payload)
    {
        // The content is a bare PKCS#1 RSAPublicKey sequence holding only the modulus and
        // exponent, with no SubjectPublicKeyInfo wrapper.
        RsaPublicKeyStructure rsaKey = RsaPublicKeyStructure.GetInstance(Asn1Object.FromByteArray(payload.Content));
        return new RsaKeyParameters(false, rsaKey.Modulus, rsaKey.PublicExponent);
    }
    private AsymmetricKeyParameter ReadPublicKey(PemObject payload)
    {
        return PublicKeyFactory.CreateKey(payload.Content);
    }
    private object ReadKeyPair(PemObject payload)
    {
        AsymmetricKeyParameter publicKey = null, privateKey = null;
        AlgorithmIdentifier algorithm = null;
        DerBitString publicBits = null;
        // The algorithm name is the label minus the suffix, trimmed. A label that is only the
        // suffix leaves an empty name, which selects the PKCS#8 branch below.
        string type = payload.Type.Substring(0, payload.Type.Length - StringResources.LookupString(12867).Length).Trim();
        byte[] content = payload.Content;
        // Headers are copied into a map so they can be looked up by name, and a later header with
        // the same name overwrites an earlier one.
        IDictionary fields = new Dictionary<object, object>();
        foreach (PemHeader header in (IEnumerable)payload.Headers)
        {
            fields[header.Name] = header.Value;
        }
        // The non-generic IDictionary indexer returns null for a missing name, so blocks without
        // this header pass. This check sits outside the try, so its NotSupportedException reaches
        // the caller unwrapped.
        if ((string)fields[StringResources.LookupString(12850)] == StringResources.LookupString(12856)) throw new NotSupportedException(StringResources.LookupString(12812));

        object result;
        try
        {
            Asn1Sequence sequence = (Asn1Sequence)Asn1Object.FromByteArray(content);
            if (type == StringResources.LookupString(15842))
            {
                // A two-prime PKCS#1 RSAPrivateKey has nine elements: version, modulus, two
                // exponents, two primes, two CRT exponents and the coefficient.
                if (sequence.Count != 9)
                    throw new InvalidOperationException(StringResources.LookupString(15820));

                RsaPrivateKeyStructure rsa = RsaPrivateKeyStructure.GetInstance(sequence);
                publicKey = new RsaKeyParameters(false, rsa.Modulus, rsa.PublicExponent);
                privateKey = new RsaPrivateCrtKeyParameters(rsa.Modulus, rsa.PublicExponent, rsa.PrivateExponent, rsa.Prime1, rsa.Prime2, rsa.Exponent1, rsa.Exponent2, rsa.Coefficient);
                result = new AsymmetricCipherKeyPair(publicKey, privateKey);
            }
            else if (type == StringResources.LookupString(12954))
            {
                ECPrivateKeyStructure ec = ECPrivateKeyStructure.GetInstance(sequence);
                // ECPrivateKey carries no algorithm identifier, so one is built from
                // StringTable.Label007 and the key's own curve parameters. This lets the PKCS#8
                // and SubjectPublicKeyInfo factories be reused.
                algorithm = new AlgorithmIdentifier(StringTable.Label007, ec.GetParameters());
                privateKey = PrivateKeyFactory.CreateKey(new PrivateKeyInfo(algorithm, ec.ToAsn1Object()));
                publicBits = ec.GetPublicKey();
                // The public point is optional in ECPrivateKey. When it is absent,
                // ECKeyHelper.GetPublicKey produces the public key from the private one.
                if (publicBits != null)
                    publicKey = PublicKeyFactory.CreateKey(new SubjectPublicKeyInfo(algorithm, publicBits.GetBytes()));
                else
                    publicKey = ECKeyHelper.GetPublicKey((ECPrivateKeyParameters)privateKey);
                result = new AsymmetricCipherKeyPair(publicKey, privateKey);
            }
            else if (type != null && type.Length == 0)
            {
                // An empty name means PKCS#8 PrivateKeyInfo. Only the private key is returned, not
                // a pair.
                result = PrivateKeyFactory.CreateKey(PrivateKeyInfo.GetInstance(sequence));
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
            // IOException passes through the first handler unchanged. Every other failure is
            // wrapped in InvalidOperationException with the name and the original exception text,
            // including the unknown-name ArgumentException and the nine-element check.
            throw new InvalidOperationException(StringResources.LookupString(12785) + type + StringResources.LookupString(12737) + exception.ToString());
        }
        return result;
    }
}
