/*
 * Hands out bytes from one fixed buffer in order. Concatenate joins the given arrays into that
 * buffer, and each NextBytes call copies the next bytes from the current position and then moves
 * it forward, so the same input always yields the same output.
 */
using System.IO;

/// <summary>
/// A random source that returns predefined bytes.
/// </summary>
internal sealed class ByteSourceRandom : RandomByteSource
{
	private ByteSourceRandom(byte[] stockBytes)
	{
		m_Buffer = stockBytes;
	}

	public static ByteSourceRandom Concatenate(params byte[][] parts)
	{
		MemoryStream memoryStream = new MemoryStream();
		for (int index = 0; index != parts.Length; index++)
		{
			try
			{
				byte[] array = parts[index];
				memoryStream.Write(array, 0, array.Length);
			}
			catch (IOException)
			{
				throw new System.ArgumentException(StringDecoder.Decrypt("", 59420));
			}
		}
		return new ByteSourceRandom(memoryStream.ToArray());
	}

	public override void NextBytes(byte[] buf)
	{
		System.Array.Copy(
			sourceArray: m_Buffer,
			sourceIndex: m_Index,
			destinationArray: buf,
			destinationIndex: 0,
			length: buf.Length);
		// The position only grows and never wraps, so once fewer bytes remain than requested,
		// Array.Copy throws ArgumentException.
		m_Index += buf.Length;
	}

	public override void NextBytes(byte[] buf, int off, int len)
	{
		System.Array.Copy(
			sourceArray: m_Buffer,
			sourceIndex: m_Index,
			destinationArray: buf,
			destinationIndex: off,
			length: len);
		m_Index += len;
	}

	private byte[] m_Buffer;

	private int m_Index;
}
