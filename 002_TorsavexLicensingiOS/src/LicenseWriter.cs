using System;
using System.IO;
using System.Text;

/// <summary>
///     Writes the bit fields of the binary license format (the mirror of <see cref="LicenseBinaryReader"/>).
///     Bits go most significant first; numbers and lengths are 7-bit groups; a string is its UTF-8 length + 1
///     (0 for null) and its bytes; a compact date is 7 bits of year since 2000, 4 of month and 5 of day.
/// </summary>
internal sealed class LicenseWriter : IDisposable
{
	private readonly Stream _stream;
	private int _bits;
	private int _count;

	public LicenseWriter(Stream stream)
	{
		if (stream == null)
		{
			throw new ArgumentNullException("stream");
		}
		_stream = stream;
	}

	public void Write(long value, int bits)
	{
		for (int i = bits - 1; i >= 0; i--)
		{
			_bits = (_bits << 1) | (int)((value >> i) & 1);
			if (++_count == 8)
			{
				_stream.WriteByte((byte)_bits);
				_bits = 0;
				_count = 0;
			}
		}
	}

	/// <summary>
	///     Fills the current byte with zero bits.
	/// </summary>
	public void AlignToByte()
	{
		if (_count > 0)
		{
			Write(0L, 8 - _count);
		}
	}

	public void Write(uint value)
	{
		while (value >= 0x80)
		{
			Write((value & 0x7F) | 0x80, 8);
			value >>= 7;
		}
		Write(value, 8);
	}

	public void Write(bool value)
	{
		Write(value ? 1L : 0L, 1);
	}

	public void Write(string value)
	{
		if (value == null)
		{
			Write(0u);
			return;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(value);
		Write((uint)bytes.Length + 1);
		WriteBytes(bytes);
	}

	public void Write(DateTime value)
	{
		Write(value.Year - 2000, 7);
		Write(value.Month, 4);
		Write(value.Day, 5);
	}

	public void WriteValue(DateTime value)
	{
		Write(value.ToBinary(), 64);
	}

	public void WriteValue(byte[] value)
	{
		Write((uint)value.Length);
		WriteBytes(value);
	}

	private void WriteBytes(byte[] bytes)
	{
		for (int i = 0; i < bytes.Length; i++)
		{
			Write(bytes[i], 8);
		}
	}

	public void Dispose()
	{
		AlignToByte();
		_stream.Flush();
	}
}
