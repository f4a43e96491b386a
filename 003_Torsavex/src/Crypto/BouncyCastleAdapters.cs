// The adapters of this part over the BouncyCastle.Cryptography package its crypto code was taken from: thin types
// where the callers use another shape than the package has now.

using System;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

/// <summary>
/// A source of random bytes. BouncyCastle 2.x draws through the span overload, which is routed to the array
/// overloads so that derived sources (ByteStreamRandom) serve every draw.
/// </summary>
internal class RandomBase : SecureRandom
{
    public override void NextBytes(Span<byte> buffer)
    {
        byte[] bytes = new byte[buffer.Length];
        NextBytes(bytes, 0, bytes.Length);
        bytes.CopyTo(buffer);
    }
}

/// <summary>
/// Derives the public key of an EC private key.
/// </summary>
internal static class ECKeyHelper
{
    public static ECPublicKeyParameters GetPublicKey(ECPrivateKeyParameters privateKey)
    {
        return new ECPublicKeyParameters(privateKey.Parameters.G.Multiply(privateKey.D).Normalize(), privateKey.Parameters);
    }
}

/// <summary>
/// An ASN.1 element of this part (an Asn1Encodable whose object is given by CreateSelection).
/// </summary>
internal abstract class Node : Asn1Encodable
{
    public abstract Asn1Object CreateSelection();

    public sealed override Asn1Object ToAsn1Object()
    {
        return CreateSelection();
    }
}

internal sealed class EncodedText : Node
{
    private readonly DerObjectIdentifier identifier;

    public EncodedText(string identifier)
    {
        this.identifier = new DerObjectIdentifier(identifier);
    }

    public override Asn1Object CreateSelection()
    {
        return identifier;
    }

    public override string ToString()
    {
        return identifier.Id;
    }
}

internal sealed class IndexValue : Node
{
    private readonly DerInteger value;

    public IndexValue(int value)
    {
        this.value = new DerInteger(value);
    }

    public override Asn1Object CreateSelection()
    {
        return value;
    }
}

internal sealed class AlgorithmIdentifier : Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier
{
    public AlgorithmIdentifier(EncodedText algorithm, Asn1Encodable parameters)
        : base((DerObjectIdentifier)algorithm.ToAsn1Object(), parameters == null ? null : parameters.ToAsn1Object())
    {
    }
}
