using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

internal static class ArrayHelper
{
    public static byte[] GenerateRandomBytes(int count)
    {
        return RandomNumberGenerator.GetBytes(count);
    }

    public static bool IsEmpty(byte[] data)
    {
        return data == null || data.Length == 0;
    }

    /// <summary>
    /// XORs count bytes of buffer from offset with the mask, repeated.
    /// </summary>
    public static void XorWithMask(byte[] buffer, byte[] mask, int offset, int count)
    {
        for (int index = 0; index < count; index++)
            buffer[offset + index] ^= mask[index % mask.Length];
    }
}

/// <summary>
/// Writes and reads numbers in the base of an alphabet (most significant digit first).
/// </summary>
internal static class NumberBaseConverter
{
    public static string FormatNumber(int value, string alphabet)
    {
        var digits = new StringBuilder();
        do
        {
            digits.Insert(0, alphabet[value % alphabet.Length]);
            value /= alphabet.Length;
        }
        while (value > 0);
        return digits.ToString();
    }

    public static bool TryParseNumber(string text, string alphabet, out int value)
    {
        value = 0;
        foreach (char c in text)
        {
            int digit = alphabet.IndexOf(c);
            if (digit < 0)
                return false;
            value = value * alphabet.Length + digit;
        }
        return true;
    }
}

internal static class StreamInflater
{
    /// <summary>
    /// Inflates a deflated (RFC 1951) stream.
    /// </summary>
    public static MemoryStream Inflate(Stream stream)
    {
        var result = new MemoryStream();
        using (var inflater = new DeflateStream(stream, CompressionMode.Decompress))
            inflater.CopyTo(result);
        result.Position = 0;
        return result;
    }
}

internal static class CollectionFactory
{
    public static IDictionary CreateDictionary()
    {
        return new Hashtable();
    }
}

internal static class IdGenerator
{
    /// <summary>
    /// A random hexadecimal id of the given length, the prefix included.
    /// </summary>
    public static string Create(string prefix, int length)
    {
        var id = new StringBuilder(prefix);
        while (id.Length < length)
            id.Append(Convert.ToHexString(RandomNumberGenerator.GetBytes(4)));
        return id.ToString(0, length);
    }
}
