using System;
using System.IO;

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
            using (StreamReader reader = new StreamReader(stream))
                return ReadSignatureCore(reader);
        }
        private static ISignatureProvider ReadSignatureCore(TextReader textReader)
        {
            LicenseDocumentReader reader = new LicenseDocumentReader(textReader);
            AsymmetricKeyParameter key;
            KeyPairHolder keyPair;
            object entry;

            key = null;
            keyPair = null;
            entry = reader.ReadEntry();
            while (entry != null)
            {
                if (entry is AsymmetricKeyParameter)
                    key = (AsymmetricKeyParameter)entry;
                else if (entry is KeyPairHolder)
                {
                    keyPair = (KeyPairHolder)entry;
                    break;
                }
                entry = reader.ReadEntry();
            }

            if (keyPair != null)
            {
                if (keyPair.Private is CipherText)
                {
                    if (keyPair.Public is PemKeyEntry)
                    {
                        Base32Codec codec = new Base32Codec();
                        string privateKeyText = codec.EncodeBase32(Org.BouncyCastle.Utilities.BigIntegers.AsUnsignedByteArray((((CipherText)keyPair.Private).Parameters.N.BitLength + 7) / 8, ((CipherText)keyPair.Private).D));
                        return ECDsaSignature.FromKeys(codec.EncodeBase32(((PemKeyEntry)keyPair.Public).Q.GetEncoded()), privateKeyText);
                    }
                }
                if (keyPair.Private is RsaPrivateKey) return new RSASignature(new RSASignature.RSAKeys((RsaPrivateKey)keyPair.Private));
                if (keyPair.Public is RsaPublicKey) return new RSASignature(new RSASignature.RSAKeys((RsaPublicKey)keyPair.Public));
                throw new NotSupportedException(StringResources.LookupString(12704));
            }

            if (key != null)
            {
                if (key is PemKeyEntry)
                {
                    Base32Codec codec = new Base32Codec();
                    return ECDsaSignature.FromKeys(codec.EncodeBase32(((PemKeyEntry)key).Q.GetEncoded()), null);
                }

                if (key is RsaPublicKey) return new RSASignature(new RSASignature.RSAKeys((RsaPublicKey)key));
                throw new NotSupportedException(StringResources.LookupString(12704));
            }

            throw new InvalidOperationException(StringResources.LookupString(12754));
        }
    }
}
