/*
 * Turns a BouncyCastle key into a PemObject for a PEM writer. Public keys become a DER-encoded
 * SubjectPublicKeyInfo. Private keys get a PKCS#8 wrapper from the factory, but only the inner
 * algorithm-specific key structure is kept, and the label is chosen from the algorithm OID.
 */
using System;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Utilities.IO.Pem;
using Org.BouncyCastle.X509;

internal sealed class KeyPemGenerator :
    PemObjectGenerator
{
    private AsymmetricKeyParameter key;
    public KeyPemGenerator(
        AsymmetricKeyParameter key)
    {
        this.key = key;
    }
    public PemObject Generate()
    {
        string type;
        byte[] content;
        if (key.IsPrivate)
        {
            string keyType;
            content = EncodePrivateKey(key, out keyType);
            // The label prefix comes from EncodePrivateKey and is one of the two names that
            // KeyPemReader.ReadKeyPair compares against.
            type = keyType + StringResources.LookupString(12930);
        }
        else
        {
            type = StringResources.LookupString(12949);
            content = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(key).GetDerEncoded();
        }
        return new PemObject(type, content);
    }
    private byte[] EncodePrivateKey(AsymmetricKeyParameter privateKey, out string keyType)
    {
        PrivateKeyInfo info = PrivateKeyInfoFactory.CreatePrivateKeyInfo(privateKey);
        EncodedText algorithm = new EncodedText(info.PrivateKeyAlgorithm.Algorithm.Id);
        // OIDs other than those three throw ArgumentException, and the message names the key's
        // runtime type.
        if (algorithm.Equals(MessageTable.Message01)) keyType = StringResources.LookupString(15842);
        else if (algorithm.Equals(KeyConstants.KeyText04) || algorithm.Equals(StringTable.Label007)) keyType = StringResources.LookupString(12954);
        else throw new ArgumentException(StringResources.LookupString(12903) + privateKey.GetType().FullName);
        // ParsePrivateKey drops the PKCS#8 envelope, so the output holds the bare key structure
        // without an algorithm identifier.
        return info.ParsePrivateKey().GetEncoded();
    }
}
