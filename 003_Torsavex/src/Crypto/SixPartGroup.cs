/*
 * Holds six index values and encodes them as a DER sequence in a fixed order: third, fourth,
 * first, second, fifth, sixth.
 */
using Org.BouncyCastle.Asn1;

internal sealed class SixPartGroup : Node
{
    internal readonly IndexValue FirstItem;
    internal readonly IndexValue SecondItem;
    internal readonly IndexValue ThirdItem;
    internal readonly IndexValue FourthItem;
    internal readonly IndexValue FifthItem;
    internal readonly IndexValue SixthItem;

    public override Asn1Object CreateSelection()
    {
        // Reordering this array changes the encoded bytes.
        return new DerSequence(new Node[] { ThirdItem, FourthItem, FirstItem, SecondItem, FifthItem, SixthItem });
    }
}
