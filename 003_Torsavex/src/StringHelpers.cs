using System;
using System.Text;

static class StringHelpers
{
    public static Guid ToGuid(string text)
    {
        Digest digest = new
            Digest(GetStableHashCode(text));
        byte[] buffer = Encoding.UTF8.GetBytes(text);
        digest.Update(buffer, 0, buffer.Length);
        return digest.GetGuid();
    }

    // The string hash of Silverlight and the .NET Framework (32-bit), the same in every run.
    private static int GetStableHashCode(string text)
    {
        int hash1 = (5381 << 16) + 5381;
        int hash2 = hash1;

        for (int index = 0; index < text.Length; index += 2)
        {
            hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ text[index];
            if (index + 1 < text.Length)
            {
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ text[index + 1];
            }
        }

        return hash1 + (hash2 * 1566083941);
    }

    public static bool IsNullOrWhiteSpace(string text)
    {
        int index;

        if (text == default(string))
        {
            return true;
        }

        for (index = 0; index < text.Length; index++)
        {
            if (!char.IsWhiteSpace(text[index]))
            {
                return false;
            }
        }

        return true;
    }
}
