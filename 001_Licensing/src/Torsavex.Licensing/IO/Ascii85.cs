using System;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Provides basic ASCII85 encoding and decoding functionality.
/// </summary>
internal sealed class Ascii85Codec : TextCodec
{
	/// <summary>
	/// Determines whether every character of the specified text belongs to ASCII85.
	/// </summary>
	/// <param name="text">The text.</param>
	/// <returns></returns>
	/// <exception cref="ArgumentNullException">There is no data to decode.</exception>
	public static bool IsValidText(string text)
	{
		if (text == null)
			throw new ArgumentNullException("There is no data to decode.");

		for (int i = 0; i < text.Length; ++i)
		{
			if (!ValidChar(text[i]))
				return false;
		}

		return true;
	}

	/// <summary>
	/// Encodes the specified binary data into ASCII85 formatted text. No line breaks or delimiters are added.
	/// </summary>
	/// <param name="data">The data.</param>
	/// <returns></returns>
	/// <exception cref="ArgumentNullException">There is no data to encode.</exception>
	public override string Encode(byte[] data)
	{
		if (data == null)
			throw new ArgumentNullException("There is no data to encode.");

		StringBuilder buffer = new StringBuilder(data.Length * 5 / 4);

		int position = 0;
		uint tuple = 0;

		foreach (byte b in data)
		{
			tuple |= (uint)(b << (24 - (position * 8)));

			if (position == 3)
			{
				if (tuple == 0)
					buffer.Append('z');
				else
					Encode85(buffer, tuple, 0);

				position = 0;
				tuple = 0;
			}
			else
			{
				++position;
			}
		}

		if (position > 0)
			Encode85(buffer, tuple, 4 - position);

		return buffer.ToString();
	}

	/// <summary>
	/// Decodes a string of text encoded in ASCII85 back into its original binary form.
	/// </summary>
	/// <param name="encodedData">The encoded data.</param>
	/// <returns></returns>
	/// <exception cref="ArgumentNullException">There is no data to decode.</exception>
	/// <exception cref="FormatException">Encoded string was not in a valid ASCII85 format.</exception>
	public override byte[] Decode(string encodedData)
	{
		if (encodedData == null)
			throw new ArgumentNullException("There is no data to decode.");

		MemoryStream stream = new MemoryStream(encodedData.Length * 4 / 5);

		int position;
		uint tuple;

		try
		{
			position = 0;
			tuple = 0;

			foreach (char ch in encodedData)
			{
				if (position == 0 && ch == 'z')
				{
					Decode85(stream, tuple, 0);
					continue;
				}

				if (ch < '!' || ch > 'u')
					throw new FormatException("Encoded string was not in a valid ASCII85 format.");

				try
				{
					tuple = checked(tuple + (POW85[position] * (uint)(ch - '!')));
				}
				catch (OverflowException oe)
				{
					throw new FormatException("Encoded string was not in a valid ASCII85 format.", oe);
				}

				++position;

				if (position == 5)
				{
					Decode85(stream, tuple, 0);
					position = 0;
					tuple = 0;
				}
			}

			if (position == 1)
				throw new FormatException("Encoded string was not in a valid ASCII85 format.");

			if (position > 1)
			{
				for (int i = position; i < 5; ++i)
				{
					try
					{
						tuple = checked(tuple + (84 * (uint)POW85[i]));
					}
					catch (OverflowException oe)
					{
						throw new FormatException("Encoded string was not in a valid ASCII85 format.", oe);
					}
				}

				Decode85(stream, tuple, 5 - position);
			}

			return stream.ToArray();
		}
		finally
		{
			if (stream != null)
				stream.Dispose();
		}
	}

	/// <summary>
	/// Checks the specified character for membership in ASCII85.
	/// </summary>
	/// <param name="ch">The character.</param>
	/// <returns></returns>
	public override bool IsValidChar(char ch) => ValidChar(ch);

	/// <summary>
	/// Determines whether the specified character is valid.
	/// </summary>
	/// <param name="ch">The character.</param>
	/// <returns></returns>
	private static bool ValidChar(char ch)
	{
		if (ch < '!' || ch > 'u')
		{
			if (ch != 'z')
				return false;
		}

		return true;
	}

	/// <summary>
	/// Core logic for ASCII85 data encoding.
	/// </summary>
	/// <param name="builder">The builder.</param>
	/// <param name="tuple">The tuple.</param>
	/// <param name="unnecessary">The unnecessary.</param>
	private static void Encode85(StringBuilder builder, uint tuple, int unnecessary)
	{
		char[] result = new char[5];

		for (int i = 4; i >= 0; --i)
		{
			result[i] = (char)((tuple % 85u) + '!');
			tuple /= 85u;
		}

		if (unnecessary != 0)
			Array.Resize(ref result, 5 - unnecessary);
		builder.Append(result);
	}

	/// <summary>
	/// Core logic for ASCII85 data decoding.
	/// </summary>
	/// <param name="stream">The stream.</param>
	/// <param name="tuple">The tuple.</param>
	/// <param name="unnecessary">The unnecessary.</param>
	private static void Decode85(Stream stream, uint tuple, int unnecessary)
	{
		byte b1 = (byte)(tuple >> 24);
		stream.WriteByte(b1);

		if (unnecessary == 3)
			return;

		byte b2 = (byte)((tuple >> 16) & 0xff);
		stream.WriteByte(b2);

		if (unnecessary == 2)
			return;

		byte b3 = (byte)((tuple >> 8) & 0xff);
		stream.WriteByte(b3);

		if (unnecessary == 1)
			return;

		byte b4 = (byte)(tuple & 0xff);
		stream.WriteByte(b4);
	}

	private static readonly uint[] POW85 = { 52200625, 614125, 7225, 85, 1 };
}
