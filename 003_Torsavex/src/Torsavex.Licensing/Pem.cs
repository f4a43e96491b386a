/*
 * Builds an ISignatureProvider from the keys in a PEM source using KeyPemReader. Entries are read
 * in order. The first key pair stops the scan and is used; if no pair appears, the last lone key
 * read is used. EC keys go to ECDsaSignature as Base32 text and RSA keys go to RSASignature, with
 * the private part when present. Any other key type throws, and so does a source with no entries.
 */
using System;
using System.IO;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;

namespace Torsavex.Licensing
{
    /// <summary>
    /// Supports reading keys encoded (encapsulated) in the PEM format.
    /// </summary>
    public static class Pem
    {
        /// <summary>
        /// Reads a signature from a PEM formatted file.
        /// </summary>
        /// <param name="fileName">
        /// The name of the file.
        /// </param>
        /// <returns>
        /// A signature provider.
        /// </returns>
        public static ISignatureProvider ReadSignature(string fileName)
        {
            using (StreamReader reader = new StreamReader(fileName))
                return ReadSignatureCore(reader);
        }

        /// <summary>
        /// Reads a signature from a PEM formatted stream.
        /// </summary>
        /// <param name="stream">
        /// The stream to read from.
        /// </param>
        /// <returns>
        /// A signature provider.
        /// </returns>
        public static ISignatureProvider ReadSignature(Stream stream)
        {
            // Disposing the StreamReader also closes the caller's stream.
            using (StreamReader reader = new StreamReader(stream))
                return ReadSignatureCore(reader);
        }
        private static ISignatureProvider ReadSignatureCore(TextReader textReader)
        {
            KeyPemReader reader = new KeyPemReader(textReader);
            AsymmetricKeyParameter key;
            AsymmetricCipherKeyPair keyPair;
            object entry;

            key = null;
            keyPair = null;
            entry = reader.ReadEntry();
            while (entry != null)
            {
                // Lone keys overwrite one another, so without a pair the last one in the source
                // wins.
                if (entry is AsymmetricKeyParameter)
                    key = (AsymmetricKeyParameter)entry;
                else if (entry is AsymmetricCipherKeyPair)
                {
                    keyPair = (AsymmetricCipherKeyPair)entry;
                    break;
                }
                entry = reader.ReadEntry();
            }

            if (keyPair != null)
            {
                if (keyPair.Private is ECPrivateKeyParameters)
                {
                    if (keyPair.Public is ECPublicKeyParameters)
                    {
                        Base32Codec codec = new Base32Codec();
                        // D is written as a fixed-width unsigned byte array sized to the curve
                        // order N, so leading zero bytes are kept. For example, a 256-bit order
                        // gives (256 + 7) / 8 = 32 bytes.
                        string privateKeyText = codec.EncodeBase32(Org.BouncyCastle.Utilities.BigIntegers.AsUnsignedByteArray((((ECPrivateKeyParameters)keyPair.Private).Parameters.N.BitLength + 7) / 8, ((ECPrivateKeyParameters)keyPair.Private).D));
                        return ECDsaSignature.FromKeys(codec.EncodeBase32(((ECPublicKeyParameters)keyPair.Public).Q.GetEncoded()), privateKeyText);
                    }
                }
                // An EC pair whose public half is not ECPublicKeyParameters falls through to these
                // RSA tests and then to the exception. A CRT private key is preferred here, and
                // otherwise only the public RSA key is passed.
                if (keyPair.Private is RsaPrivateCrtKeyParameters) return new RSASignature(new RSASignature.RSAKeys((RsaPrivateCrtKeyParameters)keyPair.Private));
                if (keyPair.Public is RsaKeyParameters) return new RSASignature(new RSASignature.RSAKeys((RsaKeyParameters)keyPair.Public));
                throw new NotSupportedException(StringResources.LookupString(12704));
            }

            if (key != null)
            {
                if (key is ECPublicKeyParameters)
                {
                    Base32Codec codec = new Base32Codec();
                    // With only a public EC key, null is passed as the private key text.
                    return ECDsaSignature.FromKeys(codec.EncodeBase32(((ECPublicKeyParameters)key).Q.GetEncoded()), null);
                }

                // RsaPrivateCrtKeyParameters derives from RsaKeyParameters, so a lone PKCS#8 RSA
                // private key also lands here. A lone EC private key matches neither test and
                // throws.
                if (key is RsaKeyParameters) return new RSASignature(new RSASignature.RSAKeys((RsaKeyParameters)key));
                throw new NotSupportedException(StringResources.LookupString(12704));
            }

            // This is reached only when the source holds no PEM block at all.
            throw new InvalidOperationException(StringResources.LookupString(12754));
        }
    }
}
