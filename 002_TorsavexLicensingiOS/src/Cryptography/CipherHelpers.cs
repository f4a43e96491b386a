static class CipherHelpers
{
	//<summary>
	//XORs a range of data with a repeating key.
	//</summary>
	//<param name="data">Data to be encoded, modified as a side effect</param>
	//<param name="key">Key used to XOR data</param>
	//<param name="keyStart">Offset in data where encoding starts</param>
	//<param name="keyLength">Number of data bytes to encode</param>
	public static void XorInPlace(byte[] data, byte[] key, int keyStart, int keyLength)
	{
		int keyPosition = 0;
		int keyCount = key.Length;

		for (int i = 0; i < keyLength; i++, keyPosition = (keyPosition + 1) % keyCount )
		{
			data[keyStart + i] = (byte)(data[keyStart + i] ^ key[keyPosition]);
		}
	}

	//<summary>
	//Generate random bytes
	//</summary>
	public static byte[] GenerateRandomBytes(int length)
	{
		var result = new byte[length];
		new SecureRandom().NextBytes(result);

		return result;
	}

	//<summary>
	//Return true if array is null or doesn't have a length
	//</summary>
	public static bool IsNullOrEmptyBytes(byte[] a)
	{
		return (a == null) || (a.Length == 0);
	}

}

static class ArrayExtensions
{
	//<summary>
	//Return true if array is null or doesn't have a length
	//</summary>
	public static bool IsNullOrEmpty<T>(this T[] a)
	{
		return (a == null) || (a.Length == 0);
	}
}
