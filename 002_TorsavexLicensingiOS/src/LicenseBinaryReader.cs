using System;
using System.IO;
using System.Text;

/// <summary>
///     Reads the bit fields of the binary license format that <see cref="LicenseWriter"/> writes.
///     It takes a byte from the stream only when it needs its first bit, so after <see cref="AlignToByte"/>
///     the stream stands on the first byte not read.
/// </summary>
internal sealed class LicenseBinaryReader : IDisposable
{
	private readonly Stream _stream;
	private int _bits;
	private int _count;

	public LicenseBinaryReader(Stream stream)
	{
		if (stream == null)
		{
			throw new ArgumentNullException("stream");
		}
		_stream = stream;
	}

	/// <summary>
	///     The stream read.
	/// </summary>
	public Stream BaseStream
	{
		get { return _stream; }
	}

	/// <summary>
	///     Skips whole bytes.
	/// </summary>
	public void SkipBytes(int count)
	{
		AlignToByte();
		for (int i = 0; i < count; i++)
		{
			ReadByte();
		}
	}

	/// <summary>
	///     Reads a number of the given bit width.
	/// </summary>
	public long ReadBits(int bits)
	{
		long value = 0;
		for (int i = 0; i < bits; i++)
		{
			if (_count == 0)
			{
				_bits = ReadByte();
				_count = 8;
			}
			_count--;
			value = (value << 1) | (long)((_bits >> _count) & 1);
		}
		return value;
	}

	/// <summary>
	///     Reads a full date.
	/// </summary>
	public DateTime ReadDate()
	{
		return DateTime.FromBinary(ReadInt64());
	}

	/// <summary>
	///     Reads a compact date.
	/// </summary>
	public DateTime ReadCompactDate()
	{
		int year = 2000 + (int)ReadBits(7);
		int month = (int)ReadBits(4);
		int day = (int)ReadBits(5);
		return new DateTime(year, month, day);
	}

	/// <summary>
	///     Reads a string.
	/// </summary>
	public string ReadString()
	{
		uint length = ReadUInt32();
		if (length == 0)
		{
			return null;
		}
		return Encoding.UTF8.GetString(ReadBytes(length - 1));
	}

	/// <summary>
	///     Reads an unsigned number.
	/// </summary>
	public uint ReadUInt32()
	{
		uint value = 0;
		for (int shift = 0; ; shift += 7)
		{
			long group = ReadBits(8);
			value |= (uint)(group & 0x7F) << shift;
			if ((group & 0x80) == 0)
			{
				return value;
			}
		}
	}

	/// <summary>
	///     Reads a byte array.
	/// </summary>
	public byte[] ReadByteArray()
	{
		return ReadBytes(ReadUInt32());
	}

	/// <summary>
	///     Reads a bit.
	/// </summary>
	public bool ReadBoolean()
	{
		return ReadBits(1) != 0;
	}

	/// <summary>
	///     Reads a 64-bit number (ticks).
	/// </summary>
	public long ReadInt64()
	{
		return ReadBits(64);
	}

	/// <summary>
	///     Drops the bits left in the current byte.
	/// </summary>
	public void AlignToByte()
	{
		_count = 0;
	}

	private byte[] ReadBytes(uint length)
	{
		byte[] bytes = new byte[length];
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] = (byte)ReadBits(8);
		}
		return bytes;
	}

	private int ReadByte()
	{
		int value = _stream.ReadByte();
		if (value < 0)
		{
			throw new EndOfStreamException();
		}
		return value;
	}

	public void Dispose()
	{
		_stream.Dispose();
	}
}
