/*
 * Builds and checks 25-character license keys bound to a 16-byte fingerprint made by hashing
 * selected hardware strings. GetHardwareFingerprint collects the strings and EncryptStrings folds
 * their hashes together. ToEncodedString then produces 16 data characters, a 4-character masked
 * number and 5 check characters. ValidateLicenseKey rebuilds the data characters and check
 * characters from the same fingerprint and compares them with the key. ParseChecksum recovers the
 * embedded number using the mask taken from the key's first four characters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torsavex.Licensing;

internal static class LicenseKeyCodec
{
    /// <summary>
    /// Output symbol set; positional base for ToBase/TryFromBase, and every key character is drawn
    /// from it.
    /// </summary>
    private static readonly string Alphabet = "8FxQDUkaiVZwYjcRWLz1bNP96qyfl5ACs7ToBvp3t4dJheX2HGMSEOnKgImru0";
    /// <summary>
    /// Indexed by data byte modulo the table length; each entry's four bytes feed that byte's
    /// character.
    /// </summary>
    private static readonly int[] KeyTable = { -442414006, 936636726, -1679596603, 1350301598, -1140100757, 506191622, -96360328, -1755418106, 1657219311, -1980732419, 1105230800, -846161360, 1680005145, -1250649290, -1362257003, 1580698664, 462081679, -1384156985, 1029727464, 1516366450, -2104362257, -1613600914, -1793241273, 587859941, -1763815255, -546430535, 1607814327, 1487025696, 525286443, -479019517, -1118493949, 819132365, -1769849382, 167762543, -1756838276, 1882774117, -1046078627, 964460570, 1281637451, -363234746, 691953644, 288512328, -1935548147, 39035205, 1363603177, -258331785, -1843551003, -915106307, 54978621, 1930940691, 104626123, -424906023, -1947834278, 1065240466, -1505904808, -1524670771, 926342087, -57699580, -192501397, 576785624, -2139397367, 695712998, -1225754489, -460835761, -2019417487, -2002751591, 888757763, -1349510970, -409371596, -192496572, -689025178, -1995320827, 517817501, 1654503819, -300272545, -580412751, -1706247866, -174692427, -37413367, 1826034277, -395208004, -1425902416, 1191412546, -48376957, 467570909, 1618003449, 414629864, -1139050396, 1523591642, 1084280826, -1824746380, -194529087, 2056701238, 129350138, -589438821, -825613105, 233128394, 1194893868, -1193684686, -242048343 };

    /// <summary>
    /// XORs the KeyedCipher hash of each UTF-8 string into a zeroed 16-byte result, so input order
    /// does not matter and two identical strings cancel out. An empty array yields all zeros.
    /// </summary>
    public static byte[] EncryptStrings(string[] values)
    {
        byte[] result = new byte[16];
        var cipher = new KeyedCipher(531495873);
        for (int i = 0; i < values.Length; i++)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(values[i]);
            byte[] hash = cipher.ComputeHash(bytes, 0, bytes.Length);
            result = XorBytes(result, hash);
        }

        return result;
    }

    /// <summary>
    /// The key layout is data.Length data characters, then 4 code characters, then 5 check
    /// characters, so a 16-byte fingerprint gives the 25 characters the parsers expect.
    /// </summary>
    public static string ToEncodedString(int value, byte[] data)
    {
        var sb = new StringBuilder();
        int tableLength = KeyTable.Length;
        int alphabetLength = Alphabet.Length;
        byte[] buffer = new byte[data.Length + 4];

        for (int i = 0; i < data.Length; i++)
        {
            int b = data[i];
            // Byte b XORs each byte of its table entry; the ORed pairs are XORed and truncated to
            // a byte, then reduced modulo the alphabet size. For b = 0, x0..x3 are just the
            // entry's four bytes. The mapping is one-way, so validation must recompute it rather
            // than decode it.
            int k = KeyTable[b % tableLength];
            int x0 = b ^ (k & 0xff);
            int x1 = b ^ ((k >> 8) & 0xff);
            int x2 = b ^ ((k >> 16) & 0xff);
            int x3 = b ^ ((k >> 24) & 0xff);
            int index = (byte)((x0 | x1) ^ (x2 | x3)) % alphabetLength;
            char c = Alphabet[index];
            // Alphabet characters are ASCII, so the low byte keeps the full character code for
            // hashing.
            buffer[i] = (byte)(c & 0xff);
            sb.Append(c);
        }

        // The mask is the low 20 bits of an int built from the first four data characters.
        // ParseChecksum can rebuild it from the key prefix alone.
        int mask = BitConverter.ToInt32(buffer, 0) & 0xfffff;
        // XOR with the mask hides the number; padding with Alphabet[0] fills short encodings up to
        // four characters.
        string code = HashHelper.ToBase(value ^ mask, Alphabet).PadLeft(4, Alphabet[0]);
        for (int i = 0; i < 4; i++)
        {
            char c = code[i];
            buffer[data.Length + i] = (byte)(c & 0xff);
            sb.Append(c);
        }

        // The check characters hash the 16 data characters plus the 4 code characters, so changing
        // any of them changes the tail.
        var cipher = new KeyedCipher(531495873);
        byte[] hash = cipher.ComputeHash(buffer, 0, buffer.Length);
        sb.Append(Alphabet[hash[0] % alphabetLength]);
        sb.Append(Alphabet[hash[4] % alphabetLength]);
        sb.Append(Alphabet[hash[9] % alphabetLength]);
        sb.Append(Alphabet[hash[13] % alphabetLength]);
        sb.Append(Alphabet[hash[15] % alphabetLength]);
        return sb.ToString();
    }

    /// <summary>
    /// Returns -1 when the key, after stripping, is not 25 characters or when the code field does
    /// not parse. The same string is removed here as in ValidateLicenseKey.
    /// </summary>
    public static int ParseChecksum(string key)
    {
        key = key.Replace(StringDecoder.Decrypt("", 57941), string.Empty);
        if (key.Length != 25)
            return -1;

        byte[] prefix = new byte[4];
        for (int i = 0; i < 4; i++)
        {
            prefix[i] = (byte)(key[i] & 0xff);
        }

        int mask = BitConverter.ToInt32(prefix, 0) & 0xfffff;
        int value;
        // Characters 16 to 19 hold the masked number; a second XOR with the same mask restores the
        // original value.
        if (HashHelper.TryFromBase(key.Substring(16, 4), Alphabet, out value))
        {
            return value ^ mask;
        }

        return -1;
    }

    /// <summary>
    /// Checks only that the key matches data; the embedded number is not verified here. Reading
    /// key[20] to key[24] assumes data is 16 bytes long.
    /// </summary>
    public static bool ValidateLicenseKey(string key, byte[] data)
    {
        key = key.Replace(StringDecoder.Decrypt("", 57941), string.Empty);
        if (key.Length != 25)
            return false;

        int tableLength = KeyTable.Length;
        int alphabetLength = Alphabet.Length;
        byte[] buffer = new byte[data.Length + 4];

        int pos;
        for (pos = 0; pos < data.Length; pos++)
        {
            int b = data[pos];
            int k = KeyTable[b % tableLength];
            int x0 = b ^ (k & 0xff);
            int x1 = b ^ ((k >> 8) & 0xff);
            int x2 = b ^ ((k >> 16) & 0xff);
            int x3 = b ^ ((k >> 24) & 0xff);
            int index = (byte)((x0 | x1) ^ (x2 | x3)) % alphabetLength;
            char c = Alphabet[index];
            if (c != key[pos])
                return false;
            buffer[pos] = (byte)(c & 0xff);
        }

        // The code characters are copied from the key unchanged, since they cannot be recomputed
        // without the number.
        for (int i = 0; i < 4; i++)
        {
            buffer[pos + i] = (byte)(key[pos + i] & 0xff);
        }

        var cipher = new KeyedCipher(531495873);
        byte[] hash = cipher.ComputeHash(buffer, 0, buffer.Length);
        if (Alphabet[hash[0] % alphabetLength] != key[20])
            return false;
        if (Alphabet[hash[4] % alphabetLength] != key[21])
            return false;
        if (Alphabet[hash[9] % alphabetLength] != key[22])
            return false;
        if (Alphabet[hash[13] % alphabetLength] != key[23])
            return false;
        if (Alphabet[hash[15] % alphabetLength] != key[24])
            return false;
        return true;
    }

    /// <summary>
    /// Inserts '-' between consecutive groups; the last group takes whatever remains, so "ABCDEFG"
    /// with groupSize 3 becomes "ABC-DEF-G".
    /// </summary>
    public static string FormatKeyGroups(string key, int groupSize)
    {
        if (key == null)
            throw new ArgumentNullException(nameof(key));

        var sb = new StringBuilder();
        int length = key.Length;
        for (int pos = 0; pos < length; pos += groupSize)
        {
            if (pos != 0)
                sb.Append('-');
            if (pos + groupSize < length)
                sb.Append(key.Substring(pos, groupSize));
            else
                sb.Append(key.Substring(pos, length - pos));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Components are read in a fixed order, and each selected one must be non-empty or an
    /// InvalidOperationException is thrown. No flags gives the all-zero fingerprint.
    /// </summary>
    public static byte[] GetHardwareFingerprint(ISystemInformation info, HardwareComponents components)
    {
        var parts = new List<string>();

        if ((components & HardwareComponents.Cpu) == HardwareComponents.Cpu)
        {
            string processorId = info.ProcessorId;
            if (processorId.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decrypt("", 60913));
            parts.Add(processorId);
        }

        if ((components & HardwareComponents.Ethernet) == HardwareComponents.Ethernet)
        {
            // Each card or disk string is hashed separately, so the list contents, not their
            // order, affect the result.
            string[] cards = info.EthernetCards;
            if (cards.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decrypt("", 60916));
            parts.AddRange(cards);
        }

        if ((components & HardwareComponents.Disk) == HardwareComponents.Disk)
        {
            string[] disks = info.DiskSerialNumbers;
            if (disks.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decrypt("", 62713));
            parts.AddRange(disks);
        }

        if ((components & HardwareComponents.Motherboard) == HardwareComponents.Motherboard)
        {
            string motherboard = info.MotherboardSerialNumber;
            if (motherboard.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decrypt("", 57613));
            parts.Add(motherboard);
        }

        if ((components & HardwareComponents.Bios) == HardwareComponents.Bios)
        {
            string bios = info.BiosSerialNumber;
            if (bios.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decrypt("", 59424));
            parts.Add(bios);
        }

        if ((components & HardwareComponents.SystemName) == HardwareComponents.SystemName)
        {
            string systemName = info.SystemName;
            if (systemName.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decrypt("", 61298));
            parts.Add(systemName);
        }

        return EncryptStrings(parts.ToArray());
    }

    /// <summary>
    /// Mutates and returns target in place; source must be at least as long as target.
    /// </summary>
    private static byte[] XorBytes(byte[] target, byte[] source)
    {
        for (int i = 0; i < target.Length; i++)
        {
            target[i] = (byte)(target[i] ^ source[i]);
        }

        return target;
    }
}
