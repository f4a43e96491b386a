using System;
using System.IO;
using System.Text;

/// <summary>
/// Writes the bit stream of string licenses, most significant bit first; <see cref="BitReader"/> reads it back.
/// </summary>
/// <remarks>
/// Numbers are written in groups of 7 bits, each with a bit telling whether another group follows. Strings and
/// byte arrays are a length and their bytes (a string's length is one more than its UTF-8 byte count, 0 being
/// null). Dates are whole days: <see cref="Write(DateTime)"/> in 16 bits since 2000-01-01 (years 2000-2127),
/// <see cref="WriteDateTime"/> in 22 bits since 0001-01-01.
/// </remarks>
internal sealed class LicenseWriter : IDisposable
{
	private static readonly DateTime CompactEpoch = new DateTime(2000, 1, 1);

	private readonly Stream stream;
	private int current;
	private int count;

	public LicenseWriter(Stream stream)
	{
		if (stream == null)
			throw new ArgumentNullException("stream");
		this.stream = stream;
	}

	public void WriteBits(long value, int bits)
	{
		for (int i = bits - 1; i >= 0; i--)
		{
			current = (current << 1) | (int)((value >> i) & 1);
			if (++count == 8)
			{
				stream.WriteByte((byte)current);
				current = 0;
				count = 0;
			}
		}
	}

	public void Write(uint value)
	{
		while (value >= 0x80)
		{
			WriteBits(0x80 | (value & 0x7F), 8);
			value >>= 7;
		}
		WriteBits(value, 8);
	}

	public void Write(string value)
	{
		if (value == null)
		{
			Write(0u);
			return;
		}
		var bytes = Encoding.UTF8.GetBytes(value);
		Write((uint)bytes.Length + 1);
		foreach (var b in bytes)
			WriteBits(b, 8);
	}

	public void Write(DateTime value)
	{
		WriteBits((long)(value.Date - CompactEpoch).TotalDays, 16);
	}

	public void WriteDateTime(DateTime value)
	{
		WriteBits(value.Date.Ticks / TimeSpan.TicksPerDay, 22);
	}

	public void WriteBytes(byte[] value)
	{
		value = value ?? new byte[0];
		Write((uint)value.Length);
		foreach (var b in value)
			WriteBits(b, 8);
	}

	/// <summary>Fills the last byte with zero bits and writes it.</summary>
	public void Flush()
	{
		if (count > 0)
			WriteBits(0, 8 - count);
		stream.Flush();
	}

	public void Dispose()
	{
		Flush();
	}
}

/// <summary>
/// Reads the bit stream that <see cref="LicenseWriter"/> writes, one byte of the stream at a time.
/// </summary>
internal sealed class BitReader : IDisposable
{
	private static readonly DateTime CompactEpoch = new DateTime(2000, 1, 1);

	private readonly Stream stream;
	private int current;
	private int count;

	public BitReader(Stream stream)
	{
		if (stream == null)
			throw new ArgumentNullException("stream");
		this.stream = stream;
	}

	/// <summary>The stream read from.</summary>
	public Stream BaseStream
	{
		get { return stream; }
	}

	/// <summary>Reads the given number of bits.</summary>
	public long ReadBits(int bits)
	{
		long value = 0;
		for (int i = 0; i < bits; i++)
		{
			if (count == 0)
			{
				current = stream.ReadByte();
				if (current < 0)
					throw new EndOfStreamException();
				count = 8;
			}
			value = (value << 1) | (long)((current >> --count) & 1);
		}
		return value;
	}

	/// <summary>Reads a date written by <see cref="LicenseWriter.WriteDateTime"/>.</summary>
	public DateTime ReadDateTime()
	{
		return new DateTime(ReadBits(22) * TimeSpan.TicksPerDay);
	}

	/// <summary>Reads a date written by <see cref="LicenseWriter.Write(DateTime)"/>.</summary>
	public DateTime ReadDate()
	{
		return CompactEpoch.AddDays(ReadBits(16));
	}

	/// <summary>Reads a string.</summary>
	public string ReadString()
	{
		uint length = ReadUInt();
		if (length == 0)
			return null;
		return Encoding.UTF8.GetString(ReadBytes((int)length - 1));
	}

	/// <summary>Reads a number.</summary>
	public uint ReadUInt()
	{
		uint value = 0;
		for (int shift = 0; ; shift += 7)
		{
			long group = ReadBits(8);
			value |= (uint)(group & 0x7F) << shift;
			if ((group & 0x80) == 0)
				return value;
		}
	}

	/// <summary>Reads a byte array.</summary>
	public byte[] ReadBytes()
	{
		return ReadBytes((int)ReadUInt());
	}

	/// <summary>Reads one bit.</summary>
	public bool ReadBoolean()
	{
		return ReadBits(1) != 0;
	}

	/// <summary>Reads a 64-bit number (the ticks of a time span).</summary>
	public long ReadInt64()
	{
		return ReadBits(64);
	}

	/// <summary>Skips the bits left of the current byte.</summary>
	public void AlignToByte()
	{
		count = 0;
	}

	/// <summary>Skips whole bytes.</summary>
	public void SkipBytes(int bytes)
	{
		AlignToByte();
		ReadBytes(bytes);
	}

	private byte[] ReadBytes(int length)
	{
		var bytes = new byte[length];
		for (int i = 0; i < length; i++)
			bytes[i] = (byte)ReadBits(8);
		return bytes;
	}

	public void Dispose()
	{
		stream.Dispose();
	}
}
