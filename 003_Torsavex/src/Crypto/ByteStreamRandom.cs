using System;
using System.IO;

/* /ByteStreamRandom.cs */
internal sealed class ByteStreamRandom : RandomBase {

    byte[] data;
    /// <summary>
    /// Index of the next unread octet, starting at zero.
    /// </summary>
    int position;

    private ByteStreamRandom(byte[] data)
        : base() {
        /* Class initialization code */
        this.data = data;
    }

    /*
     * Create a new data source as the concatenation
     * of some data.
     */
    public static ByteStreamRandom Concat(
        params byte[][] parts)
    {
        MemoryStream stream = new MemoryStream();
        for (int i = 0; i < parts.Length; i++) {
            byte[] part;
            try
            {
                part = parts[i];
                stream.Write(part, 0, part.Length);
            } catch (IOException) {
                throw new ArgumentException(StringResources.LookupString(15919));
            }
        }
        // Parts join in argument order, so 3-byte and 5-byte parts give 8 octets.
        return new ByteStreamRandom(stream.ToArray());
    }

    /*
     * NextBytes() actually extracts the next octets from
     * the data source.
     */
    public override void NextBytes(byte[] buf) {
        // Reads resume where the last call stopped; if fewer than buf.Length octets remain,
        // Array.Copy throws and position stays unchanged.
        Array.Copy(data, position,
        buf, 0, buf.Length);
        position += buf.Length;
    }

    /*
     * NextBytes() effectively extracts the next octets 
     * from the data source.
     */
    public override void NextBytes(byte[] buf, int off, int len) {
        Array.Copy(data, position,
            buf, off, len);
        position += len;
    }
}
