/// <summary>
/// Byte-array helpers: Xor repeats key over count bytes starting at offset, with key[0] aligned to
/// offset; an empty key throws once count is positive.
/// </summary>
internal static class ByteHelper
{
	public static void Xor(byte[] buffer, byte[] key, int offset, int count)
	{
		int i = 0;
		int num = key.Length;
		while (i < count)
		{
			buffer[i + offset] ^= key[i % num];
			i++;
		}
	}

	public static byte[] GetRandomBytes(int length)
	{
		byte[] array = new byte[length];
		new RandomByteSource().NextBytes(array);
		return array;
	}

	public static bool IsNullOrEmpty(byte[] bytes)
	{
		return bytes == null || bytes.Length == 0;
	}
}
