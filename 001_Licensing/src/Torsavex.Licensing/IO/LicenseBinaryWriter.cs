using System;
using System.IO;
using System.Text;

/// <summary>
/// Writes the bit-packed binary form of string licenses that <see cref="LicenseBinaryReader"/> reads.
/// </summary>
internal sealed class LicenseBinaryWriter : IDisposable
{
	private readonly Stream stream;
	private int current;
	private int bitCount;

	public LicenseBinaryWriter(Stream stream)
	{
		if (stream == null)
			throw new ArgumentNullException("stream");

		this.stream = stream;
	}

	/// <summary>
	/// Writes the low bits of a value, most significant first.
	/// </summary>
	public void WriteBits(uint value, int bits)
	{
		for (int i = bits - 1; i >= 0; i--)
			WriteBit(((value >> i) & 1) != 0);
	}

	public void WriteBit(bool value)
	{
		current = (current << 1) | (value ? 1 : 0);
		if (++bitCount == 8)
			Flush();
	}

	public void WriteNumber(ulong value)
	{
		do
		{
			uint group = (uint)(value & 0x7F);
			value >>= 7;
			WriteBits(value != 0 ? group | 0x80 : group, 8);
		}
		while (value != 0);
	}

	public void WriteString(string value)
	{
		if (value == null)
		{
			WriteNumber(0);
			return;
		}

		byte[] bytes = Encoding.UTF8.GetBytes(value);
		WriteNumber((ulong)bytes.Length + 1);
		WriteRaw(bytes);
	}

	public void WriteBytes(byte[] value)
	{
		value = value ?? new byte[0];
		WriteNumber((ulong)value.Length);
		WriteRaw(value);
	}

	public void WriteDate(DateTime value)
	{
		WriteNumber((ulong)value.Ticks);
	}

	/// <summary>
	/// Pads the current byte with zero bits and writes it.
	/// </summary>
	public void Flush()
	{
		if (bitCount == 0)
			return;

		stream.WriteByte((byte)(current << (8 - bitCount)));
		current = 0;
		bitCount = 0;
	}

	public void Dispose()
	{
		Flush();
	}

	private void WriteRaw(byte[] bytes)
	{
		foreach (byte b in bytes)
			WriteBits(b, 8);
	}
}
