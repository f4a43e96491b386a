/*
 * Builds and checks 25-symbol license keys tied to a 16-byte data block, usually the hardware
 * fingerprint produced here. CollectHardwareFingerprint gathers the selected machine identifiers
 * and folds their hashes into that block through ConvertSegmentsToBytes. FormatKey maps each data
 * byte to one symbol, hides an integer in four symbols, and appends five check symbols from a
 * hash. VerifyKey recomputes the data symbols and check symbols and compares them with the key,
 * and ExtractSerialValue recovers the hidden integer. All key methods depend on Alphabet and
 * MixTable, which the static constructor fills before first use.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class LicenseKeyCodec
{
    /// <summary>
    /// Symbol set for every key character, loaded from a string resource; both the per-byte mapping
    /// and the number encoding index into it modulo its length.
    /// </summary>
    private static readonly string Alphabet;
    /// <summary>
    /// Per-byte mixing values, picked by data byte modulo the table length; each entry supplies
    /// four bytes that are combined with the data byte.
    /// </summary>
    private static readonly int[] MixTable;

    /// <summary>
    /// Hashes each segment's UTF-8 bytes and XORs the hashes into one 16-byte result, so segment
    /// order does not change the output and two segments that hash equally cancel out. An empty
    /// array yields 16 zero bytes.
    /// </summary>
    public static byte[] ConvertSegmentsToBytes(string[] segments)
    {
        var result = new byte[16];
        var digest = new Digest(531495873);

        for (var index = 0; index < segments.Length; index++)
        {
            var bytes = Encoding.UTF8.GetBytes(segments[index]);
            var hash = digest.ComputeHash(bytes, 0, bytes.Length);
            // XorBytes changes result in place and reads 16 bytes of each hash.
            result = XorBytes(result, hash);
        }

        return result;
    }

    /// <summary>
    /// Key layout is data.Length mapped symbols, then four symbols encoding value, then five check
    /// symbols. VerifyKey and ExtractSerialValue read fixed positions 16 to 24, so they match this
    /// only when data holds 16 bytes.
    /// </summary>
    public static string FormatKey(int value, byte[] data)
    {
        var key = new StringBuilder();
        var tableLength = MixTable.Length;
        var alphabetLength = Alphabet.Length;
        // Holds the low byte of each emitted symbol plus four more for the encoded value; this
        // buffer, not data, is what the check hash covers.
        var buffer = new byte[data.Length + 4];

        int index;
        for (index = 0; index < data.Length; index++)
        {
            int current = data[index];
            var mix = MixTable[current % tableLength];
            var b0 = current ^ (mix & 255);
            var b1 = current ^ ((mix >> 8) & 255);
            var b2 = current ^ ((mix >> 16) & 255);
            var b3 = current ^ ((mix >> 24) & 255);
            // Example: if all four mix bytes are 0, then b0 through b3 all equal current, the
            // expression is (current | current) ^ (current | current) = 0, and the symbol is
            // Alphabet[0].
            var symbol = Alphabet[(byte)((b0 | b1) ^ (b2 | b3)) % alphabetLength];
            buffer[index] = (byte)(symbol & 255);
            key.Append(symbol);
        }

        // Takes the first four symbol bytes as an Int32 and keeps the low 20 bits;
        // ExtractSerialValue rebuilds the same mask from the key's first four characters. With
        // codes 0x41, 0x42, 0x43, 0x44 on a little-endian machine, the Int32 is 0x44434241 and the
        // mask is 0x34241.
        var mask = BitConverter.ToInt32(buffer, 0) & 1048575;
        // XOR with the mask hides value; left padding with the first alphabet symbol makes the
        // encoding at least four characters long.
        var encoded = NumberBaseConverter.FormatNumber(value ^ mask, Alphabet).PadLeft(4, Alphabet[0]);

        for (var offset = 0; offset < 4; offset++)
        {
            var symbol = encoded[offset];
            buffer[index + offset] = (byte)(symbol & 255);
            key.Append(symbol);
        }

        // The check hash covers both the data symbols and the encoded value, so any change in
        // either changes the five trailing symbols.
        var hash = new Digest(531495873).ComputeHash(buffer, 0, buffer.Length);

        // Picks hash bytes 0, 4, 9, 13 and 15; VerifyKey compares against the same indices in the
        // same order.
        key.Append(Alphabet[hash[0] % alphabetLength]);
        key.Append(Alphabet[hash[4] % alphabetLength]);
        key.Append(Alphabet[hash[9] % alphabetLength]);
        key.Append(Alphabet[hash[13] % alphabetLength]);
        key.Append(Alphabet[hash[15] % alphabetLength]);

        return key.ToString();
    }

    /// <summary>
    /// Returns -1 when the cleaned key is not 25 characters or the value symbols do not parse. It
    /// does not check the key, so callers pair it with VerifyKey.
    /// </summary>
    public static int ExtractSerialValue(string key)
    {
        // Strips every occurrence of a resource string before the length check, so grouped and
        // ungrouped keys are measured the same way.
        key = key.Replace(StringResources.LookupString(14164), string.Empty);

        if (key.Length != 25)
            return -1;

        var a = new byte[4];

        for (var index = 0; index < 4; index++)
        {
            var symbol = key[index];
            a[index] = (byte)(symbol & 255);
        }

        var mask = BitConverter.ToInt32(a, 0) & 1048575;

        int encoded;
        // Positions 16 to 19 hold the value symbols when the key was built from 16 data bytes.
        if (!NumberBaseConverter.TryParseNumber(key.Substring(16, 4), Alphabet, out encoded))
            return -1;

        // XOR with the same mask undoes the masking applied in FormatKey.
        return encoded ^ mask;
    }

    /// <summary>
    /// Rebuilds each data symbol and stops at the first mismatch, then recomputes the check hash
    /// from those symbols and the key's four value symbols.
    /// </summary>
    public static bool VerifyKey(string key, byte[] data)
    {
        key = key.Replace(StringResources.LookupString(14164), string.Empty);

        if (key.Length != 25)
            return false;

        var tableLength = MixTable.Length;
        var alphabetLength = Alphabet.Length;
        var buffer = new byte[data.Length + 4];

        int index;
        for (index = 0; index < data.Length; index++)
        {
            int current = data[index];
            var mix = MixTable[current % tableLength];
            var b0 = current ^ (mix & 255);
            var b1 = current ^ ((mix >> 8) & 255);
            var b2 = current ^ ((mix >> 16) & 255);
            var b3 = current ^ ((mix >> 24) & 255);
            var symbol = Alphabet[(byte)((b0 | b1) ^ (b2 | b3)) % alphabetLength];

            if (symbol != key[index])
                return false;

            buffer[index] = (byte)(symbol & 255);
        }

        // Copies the value symbols from the key itself, since the integer is unknown here; they
        // enter the hash just as FormatKey wrote them.
        for (var offset = 0; offset < 4; offset++)
            buffer[index + offset] = (byte)(key[index + offset] & 255);

        var hash = new Digest(531495873).ComputeHash(buffer, 0, buffer.Length);

        // key[20..24] are the check symbols only when data has 16 bytes, matching FormatKey's
        // layout for that length.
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
    /// Splits key into dash-separated chunks of groupSize, with a shorter final chunk if needed.
    /// Example: 25 characters with groupSize 5 gives five groups; at position 20, 20 + 5 &lt; 25 is
    /// false, so the remaining five characters are taken.
    /// </summary>
    public static string GroupKey(string key, int groupSize)
    {
        if (key == null)
            throw new ArgumentNullException("key");

        var grouped = new StringBuilder();
        var position = 0;
        var length = key.Length;

        while (position < length)
        {
            if (position != 0)
                grouped.Append('-');

            if (position + groupSize < length)
                grouped.Append(key.Substring(position, groupSize));
            else
                grouped.Append(key.Substring(position, length - position));

            position += groupSize;
        }

        return grouped.ToString();
    }

    /// <summary>
    /// Each selected component must be non-empty or an InvalidOperationException with a resource
    /// message is thrown. The collected strings are then reduced to 16 bytes by
    /// ConvertSegmentsToBytes.
    /// </summary>
    public static byte[] CollectHardwareFingerprint(Torsavex.Licensing.ISystemInformation systemInformation, Torsavex.Licensing.HardwareComponents components)
    {
        var a = new List<string>();

        // Checks the lowest flag bit directly instead of comparing against a named member.
        if (((int)components & 1) == 1)
        {
            var processorId = systemInformation.ProcessorId;

            if (processorId.Length == 0)
                throw new InvalidOperationException(StringResources.LookupString(14162));

            a.Add(processorId);
        }

        if ((components & Torsavex.Licensing.HardwareComponents.Ethernet) == Torsavex.Licensing.HardwareComponents.Ethernet)
        {
            var ethernetCards = systemInformation.EthernetCards;

            if (ethernetCards.Length == 0)
                throw new InvalidOperationException(StringResources.LookupString(14131));

            a.AddRange(ethernetCards);
        }

        if ((components & Torsavex.Licensing.HardwareComponents.Disk) == Torsavex.Licensing.HardwareComponents.Disk)
        {
            var diskSerialNumbers = systemInformation.DiskSerialNumbers;

            if (diskSerialNumbers.Length == 0)
                throw new InvalidOperationException(StringResources.LookupString(14058));

            a.AddRange(diskSerialNumbers);
        }

        if ((components & Torsavex.Licensing.HardwareComponents.Motherboard) == Torsavex.Licensing.HardwareComponents.Motherboard)
        {
            var motherboardSerialNumber = systemInformation.MotherboardSerialNumber;

            if (motherboardSerialNumber.Length == 0)
                throw new InvalidOperationException(StringResources.LookupString(14035));

            a.Add(motherboardSerialNumber);
        }

        if ((components & Torsavex.Licensing.HardwareComponents.Bios) == Torsavex.Licensing.HardwareComponents.Bios)
        {
            var biosSerialNumber = systemInformation.BiosSerialNumber;

            if (biosSerialNumber.Length == 0)
                throw new InvalidOperationException(StringResources.LookupString(14010));

            a.Add(biosSerialNumber);
        }

        if ((components & Torsavex.Licensing.HardwareComponents.SystemName) == Torsavex.Licensing.HardwareComponents.SystemName)
        {
            var systemName = systemInformation.SystemName;

            if (systemName.Length == 0)
                throw new InvalidOperationException(StringResources.LookupString(13976));

            a.Add(systemName);
        }

        return ConvertSegmentsToBytes(a.ToArray());
    }

    /// <summary>
    /// Modifies target in place and returns it; source must be at least as long as target.
    /// </summary>
    private static byte[] XorBytes(byte[] target, byte[] source)
    {
        for (var index = 0; index < target.Length; index++)
            target[index] ^= source[index];

        return target;
    }

    /// <summary>
    /// Fills MixTable and Alphabet before any static method runs, because every key method reads
    /// both.
    /// </summary>
    static LicenseKeyCodec()
    {
        MixTable = new int[]
        {
            -442414006, 936636726, -1679596603, 1350301598, -1140100757, 506191622, -96360328, -1755418106, 1657219311, -1980732419, 1105230800, -846161360, 1680005145, -1250649290, -1362257003, 1580698664, 462081679, -1384156985, 1029727464, 1516366450, -2104362257, -1613600914, -1793241273, 587859941, -1763815255, -546430535, 1607814327, 1487025696, 525286443, -479019517, -1118493949, 819132365, -1769849382, 167762543, -1756838276, 1882774117, -1046078627, 964460570, 1281637451, -363234746, 691953644, 288512328, -1935548147, 39035205, 1363603177, -258331785, -1843551003, -915106307, 54978621, 1930940691, 104626123, -424906023, -1947834278, 1065240466, -1505904808, -1524670771, 926342087, -57699580, -192501397, 576785624, -2139397367, 695712998, -1225754489, -460835761, -2019417487, -2002751591, 888757763, -1349510970, -409371596, -192496572, -689025178, -1995320827, 517817501, 1654503819, -300272545, -580412751, -1706247866, -174692427, -37413367, 1826034277, -395208004, -1425902416, 1191412546, -48376957, 467570909, 1618003449, 414629864, -1139050396, 1523591642, 1084280826, -1824746380, -194529087, 2056701238, 129350138, -589438821, -825613105, 233128394, 1194893868, -1193684686, -242048343
        };

        Alphabet = StringResources.LookupString(13894);
    }
}
