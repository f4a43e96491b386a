internal sealed class TwoPartGroup : Node
{
    private readonly Element element;
    private readonly EncodedText text;

    public override Asn1Parser CreateSelection()
    {
        return new NodeList(new Node[] { element, text });
    }
}
