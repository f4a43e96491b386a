/// <summary>
/// Small byte helpers: an XOR of a repeating key over a slice of an array, a new array filled by
/// RandomSource, and a null-or-empty test.
/// </summary>
internal static class ByteUtils
{
    public static void XorInPlace(byte[] target, byte[] key, int offset, int count)
    {
        int keyLength = key.Length;
        for (int num = 0; num < count; num++)
        {
            // The key wraps by modulo while offset moves only the target index. With a key of 3
            // bytes and a count of 5, key bytes 0,1,2,0,1 are used; an empty key throws
            // DivideByZeroException.
            target[num + offset] ^= key[num % keyLength];
        }
    }

    public static byte[] GenerateRandomBytes(int length)
    {
        byte[] array = new byte[length];
        new RandomSource().NextBytes(array);
        return array;
    }

    public static bool IsNullOrEmpty(byte[] data)
    {
        return data == null || data.Length == 0;
    }
}
