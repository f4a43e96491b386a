using System;
using System.IO;
using System.Text;

/// <summary>
/// Turns binary data into text and back.
/// </summary>
internal abstract class BaseCodec
{
    public abstract string EncodeToString(byte[] data);

    public abstract byte[] DecodeToBytes(string text);

    public abstract bool CanEncodeChar(char c);
}

/// <summary>
/// Base32 text (A-Z, 2-7; lower case is read too), five bits per character, low bits first.
/// </summary>
internal sealed class Base32Codec : BaseCodec
{
    public static bool IsValidEncodedText(string text)
    {
        if (text == null)
            throw new ArgumentNullException("text");
        foreach (char c in text)
            if (ToValue(c) < 0)
                return false;
        return true;
    }

    public string EncodeBase32(byte[] data)
    {
        if (data == null)
            throw new ArgumentNullException("data");
        var builder = new StringBuilder((data.Length * 8 + 4) / 5);
        int buffer = 0;
        int bits = 0;
        foreach (byte b in data)
        {
            buffer |= b << bits;
            bits += 8;
            while (bits >= 5)
            {
                builder.Append(ToChar(buffer & 31));
                buffer >>= 5;
                bits -= 5;
            }
        }
        if (bits > 0)
            builder.Append(ToChar(buffer & 31));
        return builder.ToString();
    }

    public byte[] DecodeBase32(string text)
    {
        if (text == null)
            throw new ArgumentNullException("text");
        var data = new byte[text.Length * 5 / 8];
        int buffer = 0;
        int bits = 0;
        int index = 0;
        foreach (char c in text)
        {
            int value = ToValue(c);
            if (value < 0)
                throw new FormatException("Invalid character '" + c + "' in Base32 text.");
            buffer |= value << bits;
            bits += 5;
            if (bits >= 8)
            {
                if (index < data.Length)
                    data[index++] = (byte)buffer;
                buffer >>= 8;
                bits -= 8;
            }
        }
        return data;
    }

    public override string EncodeToString(byte[] data)
    {
        return EncodeBase32(data);
    }

    public override byte[] DecodeToBytes(string text)
    {
        return DecodeBase32(text);
    }

    public override bool CanEncodeChar(char c)
    {
        return ToValue(c) >= 0;
    }

    private static char ToChar(int value)
    {
        return value < 26 ? (char)('A' + value) : (char)('2' + value - 26);
    }

    private static int ToValue(char c)
    {
        if (c >= 'A' && c <= 'Z')
            return c - 'A';
        if (c >= 'a' && c <= 'z')
            return c - 'a';
        if (c >= '2' && c <= '7')
            return c - '2' + 26;
        return -1;
    }
}

/// <summary>
/// Ascii85 text ('!' to 'u', 'z' for four zero bytes), four bytes in five characters.
/// </summary>
internal sealed class Ascii85Codec : BaseCodec
{
    private static readonly uint[] Powers = { 52200625u, 614125u, 7225u, 85u, 1u };

    public static bool IsValidEncoding(string text)
    {
        if (text == null)
            throw new ArgumentNullException("text");
        foreach (char c in text)
            if (!IsAscii85Char(c))
                return false;
        return true;
    }

    public override string EncodeToString(byte[] data)
    {
        if (data == null)
            throw new ArgumentNullException("data");
        var builder = new StringBuilder(data.Length * 5 / 4 + 5);
        for (int offset = 0; offset < data.Length; offset += 4)
        {
            int count = Math.Min(4, data.Length - offset);
            uint block = 0;
            for (int i = 0; i < 4; i++)
                block = (block << 8) | (i < count ? data[offset + i] : 0u);
            if (block == 0 && count == 4)
            {
                builder.Append('z');
                continue;
            }
            var chars = new char[5];
            for (int i = 4; i >= 0; i--)
            {
                chars[i] = (char)(block % 85u + 33u);
                block /= 85u;
            }
            builder.Append(chars, 0, count + 1);
        }
        return builder.ToString();
    }

    public override byte[] DecodeToBytes(string text)
    {
        if (text == null)
            throw new ArgumentNullException("text");
        using (var stream = new MemoryStream(text.Length * 4 / 5 + 4))
        {
            uint block = 0;
            int count = 0;
            foreach (char c in text)
            {
                if (c == 'z' && count == 0)
                {
                    stream.Write(new byte[4], 0, 4);
                    continue;
                }
                if (c < '!' || c > 'u')
                    throw new FormatException("Invalid character '" + c + "' in Ascii85 text.");
                block = checked(block + Powers[count] * (uint)(c - '!'));
                if (++count == 5)
                {
                    WriteBlock(stream, block, 4);
                    block = 0;
                    count = 0;
                }
            }
            if (count == 1)
                throw new FormatException("Truncated Ascii85 text.");
            if (count > 1)
            {
                for (int i = count; i < 5; i++)
                    block = checked(block + 84u * Powers[i]);
                WriteBlock(stream, block, count - 1);
            }
            return stream.ToArray();
        }
    }

    public override bool CanEncodeChar(char c)
    {
        return IsAscii85Char(c);
    }

    private static bool IsAscii85Char(char c)
    {
        return (c >= '!' && c <= 'u') || c == 'z';
    }

    private static void WriteBlock(Stream stream, uint block, int count)
    {
        for (int i = 0; i < count; i++)
            stream.WriteByte((byte)(block >> (24 - 8 * i)));
    }
}
