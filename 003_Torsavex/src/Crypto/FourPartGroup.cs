/*
 * Builds a four-element DER sequence from one stored integer and three stored index values.
 */
using Org.BouncyCastle.Asn1;

internal sealed class FourPartGroup : Node
{
    private readonly int number;
    private readonly IndexValue firstValue;
    private readonly IndexValue secondValue;
    private readonly IndexValue thirdValue;

    public override Asn1Object CreateSelection()
    {
        // The integer is wrapped in a new IndexValue on each call.
        return new DerSequence(new Node[] { new IndexValue(number), firstValue, secondValue, thirdValue });
    }
}
