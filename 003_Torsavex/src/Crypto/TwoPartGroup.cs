/*
 * Encodes a stored node followed by its text as a two-element DER sequence.
 */
using Org.BouncyCastle.Asn1;

internal sealed class TwoPartGroup : Node
{
    private readonly Node element;
    private readonly EncodedText text;

    public override Asn1Object CreateSelection()
    {
        return new DerSequence(new Node[] { element, text });
    }
}
