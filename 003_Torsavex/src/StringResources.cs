/*
 * Serves strings by integer id from a compressed manifest resource, which is inflated and indexed
 * once, on first use. LookupString interns each result, so equal strings share one instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal sealed class StringResources
{
    public StringResources()
    {
    }

    public static string LookupString(int id)
    {
        return string.Intern(ResourceStringTable.Instance.GetEntry(id));
    }

    /// <summary>
    /// Each of the four fixed chars is XORed with the mask and the key, last to first, and the char
    /// cast keeps only the low 16 bits.
    /// </summary>
    public static string DecodeText(int key)
    {
        const int mask = 262259;
        char[] chars = "\u001B>0&".ToCharArray();
        int index = chars.Length;
        while (--index >= 0)
        {
            chars[index] = (char)(chars[index] ^ mask ^ key);
        }
        return new string(chars);
    }

    private sealed class ResourceStringTable
    {
        private static readonly StringLookup decoder;
        public static readonly ResourceStringTable Instance;
        private Dictionary<int, string> entries;

        static ResourceStringTable()
        {
            decoder = new StringLookup(DecodeText);
            Instance = new ResourceStringTable();
        }

        private ResourceStringTable()
        {
            MemoryStream stream = StreamInflater.Inflate(Assembly.GetExecutingAssembly().GetManifestResourceStream(decoder(0)));
            long length = stream.Length;
            BinaryReader reader = new BinaryReader(stream);
            entries = new Dictionary<int, string>();
            while (stream.Position < length)
            {
                // The key is (offset + 21) XOR 15335, so an entry at offset 0 gets 21 ^ 15335 =
                // 15346; distinct offsets give distinct keys, so Add never meets a duplicate.
                entries.Add(((int)stream.Position + 21) ^ 15335, reader.ReadString());
            }
        }

        public string GetEntry(int id)
        {
            // An unknown id throws KeyNotFoundException.
            return entries[id];
        }
    }

    private delegate string StringLookup(int key);
}
