using System.IO;

internal partial class KeyedValue
{
    private readonly KeyInfo keyValue;

    protected KeyedValue(bool isPrivate, KeyInfo keyValue)
        : base(isPrivate)
    {
        this.keyValue = keyValue;
    }

    protected bool PairEquals(KeyedValue other)
    {
        return base.Equals(other);
    }
}

internal sealed partial class PushbackStream
{
    private int pushedByte = -1;

    public PushbackStream(Stream stream)
        : base(stream)
    {
    }
}
