/*
 * Converts between bytes and Ascii85 text, where each four-byte big-endian group becomes five
 * characters from '!' to 'u' and an all-zero group becomes 'z'. Encode packs bytes into a uint and
 * hands each group to AppendGroup. Decode sums digits weighted by Powers85 and hands each group to
 * WriteGroup. A short final group is written or read with fewer characters and bytes.
 */
using System;
using System.IO;
using System.Text;
internal sealed class Ascii85Codec : ITextEncoder
{
	public static bool IsValidText(string text)
	{
		if (text == null)
		{
			throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 61417));
		}
		for (int i = 0; i < text.Length; i++)
		{
			if (!IsAscii85Char(text[i]))
			{
				return false;
			}
		}
		return true;
	}
	public string Encode(byte[] data)
	{
		if (data == null)
		{
			throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 62341));
		}
		StringBuilder stringBuilder = new StringBuilder(data.Length * 5 / 4);
		int num = 0;
		uint num2 = 0u;
		byte[] array = data;
		for (int i = 0; i < array.Length; i++)
		{
			byte b = array[i];
			// num counts the bytes already in the group; the first byte lands in the top eight
			// bits, so groups are big-endian.
			switch (num)
			{
			case 0:
				num2 |= (uint)((uint)b << 24);
				break;
			case 1:
				num2 |= (uint)((uint)b << 16);
				break;
			case 2:
				num2 |= (uint)((uint)b << 8);
				break;
			case 3:
				num2 |= (uint)b;
				if (num2 == 0u)
				{
					stringBuilder.Append('z');
				}
				else
				{
					Ascii85Codec.AppendGroup(stringBuilder, num2, 0);
				}
				num = 0;
				num2 = 0u;
				// continue skips the increment below, so the counter stays at zero for the next
				// group.
				continue;
			}
			num++;
		}
		if (num > 0)
		{
			// Missing bytes stay zero and 4 - num characters are dropped: two trailing bytes give
			// padding 2 and three characters.
			Ascii85Codec.AppendGroup(stringBuilder, num2, 4 - num);
		}
		return stringBuilder.ToString();
	}
	private static void AppendGroup(StringBuilder builder, uint value, int padding)
	{
		int num = 4;
		char[] array = new char[5];
		do
		{
			// Slots fill from the last one backward, so the most significant digit comes first;
			// adding 33 maps 0 to '!' and 84 to 'u'.
			array[num] = (char)(value % 85u + 33u);
			value /= 85u;
		}
		while (--num >= 0);
		if (padding != 0)
		{
			Array.Resize<char>(ref array, 5 - padding);
		}
		builder.Append(array);
	}
	public byte[] Decode(string text)
	{
		if (text == null)
		{
			throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 61417));
		}
		byte[] result;
		using (MemoryStream memoryStream = new MemoryStream(text.Length * 4 / 5))
		{
			uint num = 0u;
			int num3 = 0;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == 'z')
				{
					// 'z' is accepted only between groups, never inside a partial one.
					if (num3 != 0)
					{
						throw new FormatException(LiteralDecoder.DecodeLiteral("", 62277));
					}
					Ascii85Codec.WriteGroup(memoryStream, 0u, 0);
				}
				else
				{
					if (c < '!' || c > 'u')
					{
						throw new FormatException(LiteralDecoder.DecodeLiteral("", 62277));
					}
					try
					{
						// Five digits can exceed 32 bits ("uuuuu" sums to 85^5 - 1), so checked
						// arithmetic turns that into a FormatException.
						num = checked(num + (uint)((ulong)Ascii85Codec.Powers85[num3] * ((ulong)c - 33uL)));
					}
					catch (OverflowException inner)
					{
						throw new FormatException(LiteralDecoder.DecodeLiteral("", 58492), inner);
					}
					num3++;
					if (num3 == 5)
					{
						Ascii85Codec.WriteGroup(memoryStream, num, 0);
						num3 = 0;
						num = 0u;
					}
				}
			}
			// One leftover character holds fewer than eight bits, so it cannot stand for any byte.
			if (num3 == 1)
			{
				throw new FormatException(LiteralDecoder.DecodeLiteral("", 62378));
			}
			if (num3 > 1)
			{
				// Missing digits are filled with 84 ('u') so the kept high bytes round up to what
				// the encoder truncated; three characters give padding 2 and two bytes.
				for (int j = num3; j < 5; j++)
				{
					try
					{
						num = checked(num + 84u * Ascii85Codec.Powers85[j]);
					}
					catch (OverflowException inner2)
					{
						throw new FormatException(LiteralDecoder.DecodeLiteral("", 61259), inner2);
					}
				}
				Ascii85Codec.WriteGroup(memoryStream, num, 5 - num3);
			}
			result = memoryStream.ToArray();
		}
		return result;
	}
	/// <summary>
	/// Writes the top 4 - padding bytes of value, most significant first.
	/// </summary>
	private static void WriteGroup(Stream stream, uint value, int padding)
	{
		stream.WriteByte((byte)(value >> 24));
		if (padding == 3)
		{
			return;
		}
		stream.WriteByte((byte)(value >> 16 & 255u));
		if (padding == 2)
		{
			return;
		}
		stream.WriteByte((byte)(value >> 8 & 255u));
		if (padding == 1)
		{
			return;
		}
		stream.WriteByte((byte)(value & 255u));
	}
	public bool IsValidChar(char c)
	{
		return Ascii85Codec.IsAscii85Char(c);
	}
	private static bool IsAscii85Char(char c)
	{
		return c >= '!' && c <= 'u' || c == 'z';
	}
	/// <summary>
	/// 85^4 down to 85^0, indexed by a character's position within its group.
	/// </summary>
	private static readonly uint[] Powers85 = new uint[]
	{
		52200625u,
		614125u,
		7225u,
		85u,
		1u
	};
}
