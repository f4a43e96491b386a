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

    public void Unread(int value)
    {
        if (pushedByte != -1)
            throw new IOException("Only one byte can be pushed back.");
        pushedByte = value & 0xFF;
    }
}
