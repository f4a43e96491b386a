/*
 * Serves one held byte, pushedByte, before reading the wrapped stream; -1 means no byte is held.
 */
using Org.BouncyCastle.Utilities.IO;

internal sealed partial class PushbackStream : FilterStream
{
    public override int ReadByte()
    {
        if (pushedByte != -1)
        {
            int value = pushedByte;
            pushedByte = -1;
            return value;
        }
        return base.ReadByte();
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (pushedByte != -1 && count > 0)
        {
            // Returns only the held byte even when count asks for more, so callers must loop.
            buffer[offset] = (byte)pushedByte;
            pushedByte = -1;
            return 1;
        }
        return base.Read(buffer, offset, count);
    }
}
