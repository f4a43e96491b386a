/// <summary>
/// Helpers for byte arrays: an in-place XOR of a slice with a repeating key, a new array filled by
/// RandomBytesSource, and a null-or-empty check.
/// </summary>
internal static class ArrayMerger
{
    public static void Xor(byte[] data, byte[] key, int offset, int count)
    {
        int keyLength = key.Length;
        int index;
        // The key repeats, so with a 3-byte key index 4 uses key[1]; an empty key makes the modulo
        // throw.
        for (index = 0; index < count; index++)
            data[index + offset] ^= key[index % keyLength];
    }

    public static byte[] CreateRandomBytes(int length)
    {
        RandomBytesSource random;
        var bytes = new byte[length];
        random = new RandomBytesSource();
        random.NextBytes(bytes);
        return bytes;
    }

    public static bool IsNullOrEmpty(byte[] data)
    {
        return data == null || data.Length == 0;
    }
}
