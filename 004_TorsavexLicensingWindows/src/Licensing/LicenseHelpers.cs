using System.Collections.Generic;
using System.Text;

/// <summary>
/// Makes ids of a prefix followed by random hex digits, the length counting the prefix.
/// </summary>
internal static class IdGenerator
{
    public static string Create(string prefix, int length)
    {
        var sb = new StringBuilder(prefix);
        foreach (byte b in ByteHelper.GetRandomBytes(length / 2 + 1))
            sb.Append(b.ToString("X2"));
        return sb.ToString(0, length);
    }
}

/// <summary>
/// Run-length coding of field data: pairs of count and byte.
/// </summary>
internal static class ByteTrimmer
{
    public static byte[] Compress(byte[] bytes)
    {
        var code = new List<byte>();
        for (int j = 0; j < bytes.Length; j++)
        {
            byte counter = 1;
            while (counter < 0xff && j + 1 < bytes.Length && bytes[j] == bytes[j + 1])
            {
                counter++;
                j++;
            }
            code.Add(counter);
            code.Add(bytes[j]);
        }
        return code.ToArray();
    }

    public static byte[] Decompress(byte[] code)
    {
        var bytes = new List<byte>();
        for (int j = 0; j + 1 < code.Length; j += 2)
        {
            for (int n = 0; n < code[j]; n++)
                bytes.Add(code[j + 1]);
        }
        return bytes.ToArray();
    }
}
