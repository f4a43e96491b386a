using System;
using System.IO;
using System.Text;

/// <summary>
/// Writes the bit-packed records of a string license: values of a given bit count (low bits first),
/// 7-bit-group numbers, dates, strings and byte blocks.
/// </summary>
internal sealed class LicenseWriter : IDisposable
{
    private readonly Stream stream;
    private int buffer;
    private int count;

    public LicenseWriter(Stream stream)
    {
        this.stream = stream;
    }

    public void Write(long value, int bits)
    {
        for (int i = 0; i < bits; i++)
        {
            buffer |= (int)((value >> i) & 1) << count;
            if (++count == 8)
            {
                stream.WriteByte((byte)buffer);
                buffer = 0;
                count = 0;
            }
        }
    }

    /// <summary>
    /// Pads the last byte with zero bits and writes it.
    /// </summary>
    public void Write()
    {
        if (count > 0)
            Write(0L, 8 - count);
    }

    public void Write(uint value)
    {
        do
        {
            uint group = value & 0x7F;
            value >>= 7;
            Write(value != 0 ? group | 0x80 : group, 8);
        }
        while (value != 0);
    }

    /// <summary>
    /// Writes a date of the years 2000 to 2127 in 16 bits.
    /// </summary>
    public void Write(DateTime value)
    {
        Write(value.Year - 2000, 7);
        Write(value.Month, 4);
        Write(value.Day, 5);
    }

    public void Write(string value)
    {
        WriteData(Encoding.UTF8.GetBytes(value ?? string.Empty));
    }

    public void Write(bool value)
    {
        Write(value ? 1L : 0L, 1);
    }

    public void WriteData(byte[] data)
    {
        Write((uint)data.Length);
        foreach (byte b in data)
            Write(b, 8);
    }

    /// <summary>
    /// Writes the day of a date (the time of day is left out).
    /// </summary>
    public void WriteData(DateTime value)
    {
        Write((uint)value.Year);
        Write(value.Month, 4);
        Write(value.Day, 5);
    }

    public void Dispose()
    {
        Write();
        stream.Flush();
    }
}
