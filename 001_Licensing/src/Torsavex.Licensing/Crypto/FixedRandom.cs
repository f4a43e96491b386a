#pragma warning disable

internal sealed class FixedRandom : RandomSource
{
    private byte[] data;

    private int position = 0;

    private FixedRandom(byte[] data)
    {
        this.data = data;
    }

    public static FixedRandom Concat(params byte[][] parts)
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        for (int i = 0; i != parts.Length; i++)
        {
            try
            {
                byte[] part = parts[i];
                stream.Write(part, 0, part.Length);
            }
            catch (System.IO.IOException)
            {
                throw new System.ArgumentException(StringDecoder.Decode("", 60959));
            }
        }

        return new FixedRandom(stream.ToArray());
    }

    public override void NextBytes(byte[] buf)
    {
        System.Array.Copy(data, position, buf, 0, buf.Length);
        position += buf.Length;
    }

    public override void NextBytes(byte[] buf, int off, int len)
    {
        System.Array.Copy(data, position, buf, off, len);
        position += len;
    }
}
