using System;
using System.IO;
using System.Text;

/// <summary>
/// Reads the bit-packed binary form of string licenses, as <see cref="LicenseBinaryWriter"/> writes it:
/// bits are read most significant first; numbers are groups of 8 bits (a continuation bit and 7 value bits,
/// low group first); strings are a number n (0 for null, else n - 1 UTF-8 bytes); byte arrays are a length and
/// their bytes; dates are ticks; legacy dates are days since 2000-01-01.
/// </summary>
internal sealed class LicenseBinaryReader : IDisposable
{
	internal static readonly DateTime LegacyEpoch = new DateTime(2000, 1, 1);

	private readonly Stream stream;
	private int current;
	private int bitsLeft;

	public LicenseBinaryReader(Stream stream)
	{
		if (stream == null)
			throw new ArgumentNullException("stream");

		this.stream = stream;
	}

	/// <summary>
	/// Gets the underlying stream.
	/// </summary>
	public Stream BaseStream
	{
		get { return stream; }
	}

	/// <summary>
	/// Skips the mask bytes at the start of the data.
	/// </summary>
	public void SkipBytes(int count)
	{
		for (int i = 0; i < count; i++)
			ReadByte();
	}

	/// <summary>
	/// Reads an unsigned value of the given number of bits.
	/// </summary>
	public uint ReadBits(int bits)
	{
		uint value = 0;
		for (int i = 0; i < bits; i++)
			value = (value << 1) | (ReadBit() ? 1u : 0u);
		return value;
	}

	/// <summary>
	/// Reads a date and time.
	/// </summary>
	public DateTime ReadDate()
	{
		return new DateTime(ReadTicks());
	}

	/// <summary>
	/// Reads a string.
	/// </summary>
	public string ReadString()
	{
		ulong length = ReadNumber();
		if (length == 0)
			return null;

		byte[] bytes = ReadBytes(length - 1);
		return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
	}

	/// <summary>
	/// Reads an unsigned integer.
	/// </summary>
	public uint ReadUInt32()
	{
		return checked((uint)ReadNumber());
	}

	/// <summary>
	/// Reads a legacy date (a day).
	/// </summary>
	public DateTime ReadLegacyDate()
	{
		return LegacyEpoch.AddDays(ReadUInt32());
	}

	/// <summary>
	/// Reads a byte array.
	/// </summary>
	public byte[] ReadByteArray()
	{
		return ReadBytes(ReadNumber());
	}

	/// <summary>
	/// Reads a tick count.
	/// </summary>
	public long ReadTicks()
	{
		return (long)ReadNumber();
	}

	/// <summary>
	/// Reads one bit.
	/// </summary>
	public bool ReadBit()
	{
		if (bitsLeft == 0)
		{
			current = ReadByte();
			bitsLeft = 8;
		}

		bitsLeft--;
		return ((current >> bitsLeft) & 1) != 0;
	}

	/// <summary>
	/// Skips the bits left in the current byte.
	/// </summary>
	public void AlignToByte()
	{
		bitsLeft = 0;
	}

	public void Dispose()
	{
		stream.Dispose();
	}

	private ulong ReadNumber()
	{
		ulong value = 0;
		for (int shift = 0; shift < 64; shift += 7)
		{
			uint group = ReadBits(8);
			value |= (ulong)(group & 0x7F) << shift;
			if ((group & 0x80) == 0)
				return value;
		}

		throw new InvalidDataException("The number is too long.");
	}

	private byte[] ReadBytes(ulong count)
	{
		if (count > (ulong)(stream.Length - stream.Position))
			throw new EndOfStreamException();

		byte[] bytes = new byte[count];
		for (int i = 0; i < bytes.Length; i++)
			bytes[i] = (byte)ReadBits(8);
		return bytes;
	}

	private int ReadByte()
	{
		int value = stream.ReadByte();
		if (value < 0)
			throw new EndOfStreamException();
		return value;
	}
}
