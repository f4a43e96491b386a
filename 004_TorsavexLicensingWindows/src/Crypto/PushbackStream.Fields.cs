using System.IO;

internal sealed partial class PushbackStream
{
    private int pushedByte = -1;

    public PushbackStream(Stream stream)
        : base(stream)
    {
    }
}
