internal sealed class FourPartGroup : Node
{
    private readonly int number;
    private readonly IndexValue firstValue;
    private readonly IndexValue secondValue;
    private readonly IndexValue thirdValue;

    public override Asn1Parser CreateSelection()
    {
        return new NodeList(new Node[] { new IndexValue(number), firstValue, secondValue, thirdValue });
    }
}
