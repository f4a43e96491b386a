using System;
using System.Collections.Generic;
using System.Text;
using Torsavex.Licensing;

internal static class LicenseCodec {
    private static readonly string Alphabet;
    private static readonly int[] MixTable;
    public static byte[] HashStrings(string[] values) {
        byte[] array = new byte[16];
        byte[] array2 = default(byte[]);
        byte[] array3 = default(byte[]);
        GuidHashAlgorithm hashAlgorithm = new GuidHashAlgorithm(531495873);
        for (int i = 0; i < values.Length; i++) {
            string value = values[i];
            array2 = System.Text.Encoding.UTF8.GetBytes(value);
            array3 = hashAlgorithm.ComputeHash(array2, 0, array2.Length);
            array = XorBytes(array, array3);
        }
        return array;
    }

    public static string FormatKey(int value, byte[] data) {
        StringBuilder stringBuilder = new StringBuilder();
        int num = MixTable.Length;
        int alphabetLength = Alphabet.Length;
        byte[] array = new byte[data.Length + 4];
        for (int j = 0; j < data.Length; j++) {
            int current = data[j];
            int mix = MixTable[current % num];
            int part0 = current ^ (mix & 0xFF);
            int part1 = current ^ ((mix >> 8) & 0xFF);
            int part2 = current ^ ((mix >> 16) & 0xFF);
            int part3 = current ^ ((mix >> 24) & 0xFF);
            int num4 = (byte)((part0 | part1) ^ (part2 | part3)) % alphabetLength;
            char c = Alphabet[num4];
            stringBuilder.Append(c);
            array[j] = (byte)((int)c & 0xFF);
        }
        int checksum = (BitConverter.ToInt32(array, 0) & 0xFFFFF);
        string text = NumberBaseConverter.FormatNumber(value ^ checksum, Alphabet).PadLeft(4, Alphabet[0]);
        for (int k = 0; k < 4; k++) {
            char c2 = text[k];
            array[data.Length + k] = (byte)((int)c2 & 0xFF);
            stringBuilder.Append(c2);
        }
        GuidHashAlgorithm hashAlgorithm = new GuidHashAlgorithm(531495873);
        byte[] array2 = hashAlgorithm.ComputeHash(array, 0, array.Length);
        stringBuilder.Append(Alphabet[((int)array2[0]) % alphabetLength]);
        stringBuilder.Append(Alphabet[((int)array2[4]) % alphabetLength]);
        stringBuilder.Append(Alphabet[((int)array2[9]) % alphabetLength]);
        stringBuilder.Append(Alphabet[((int)array2[13]) % alphabetLength]);
        stringBuilder.Append(Alphabet[((int)array2[15]) % alphabetLength]);
        return stringBuilder.ToString();
    }

    public static int DecodeChecksum(string key) {
        key = key.Replace(StringDecoder.Decode("", 59057), string.Empty);
        if (key.Length != 25) {
            return -1;
        }
        byte[] array = new byte[4];
        for (int i = 0; i < 4; i++) {
            char c = key[i];
            array[i] = (byte)((int)c & 0xFF);
        }
        int value = (BitConverter.ToInt32(array, 0) & 0xFFFFF);
        int parsed = default(int);
        if (!NumberBaseConverter.TryParseNumber(key.Substring(16, 4), Alphabet, out parsed))
            return -1;
        return parsed ^ value;
    }

    public static bool VerifyKey(string key, byte[] data) {
        int num = (key = key.Replace(StringDecoder.Decode("", 59057), string.Empty)).Length;
        if (num != 25)
            return false;
        byte[] array = new byte[data.Length + 4];
        int mixTableLength = MixTable.Length;
        for (int i = 0; i < data.Length; i++) {
            int num2 = data[i];
            int num3 = MixTable[num2 % mixTableLength];
            int part0 = num2 ^ (num3 & 0xFF);
            int part1 = num2 ^ ((num3 >> 8) & 0xFF);
            int part2 = num2 ^ ((num3 >> 16) & 0xFF);
            int part3 = num2 ^ ((num3 >> 24) & 0xFF);
            int num6 = (byte)((part0 | part1) ^ (part2 | part3)) % Alphabet.Length;
            char c = Alphabet[num6];
            if (c != key[i])
                return false;
            array[i] = (byte)((int)c & 0xFF);
        }
        for (int i = 0; i < 4; i++) {
            array[data.Length + i] = (byte)((int)key[data.Length + i] & 0xFF);
        }
        GuidHashAlgorithm hashAlgorithm = new GuidHashAlgorithm(531495873);
        byte[] array2 = hashAlgorithm.ComputeHash(array, 0, array.Length);
        if (Alphabet[((int)array2[0]) % Alphabet.Length] != key[20])
            return false;
        if (Alphabet[((int)array2[4]) % Alphabet.Length] != key[21])
            return false;
        if (Alphabet[((int)array2[9]) % Alphabet.Length] != key[22])
            return false;
        if (Alphabet[((int)array2[13]) % Alphabet.Length] != key[23])
            return false;
        if (Alphabet[((int)array2[15]) % Alphabet.Length] != key[24])
            return false;
        return true;
    }

    public static string ChunkWithDashes(string text, int chunkSize) {
        if (text == null)
            throw new ArgumentNullException(nameof(text));
        StringBuilder stringBuilder = new StringBuilder();
        int length = text.Length;
        int num = 0;
        while (num < length) {
            if (num != 0)
                stringBuilder.Append('-');
            if (num + chunkSize < length)
                stringBuilder.Append(text.Substring(num, chunkSize));
            else
                stringBuilder.Append(text.Substring(num, length - num));
            num += chunkSize;
        }
        return stringBuilder.ToString();
    }

    public static byte[] CollectHardwareData(ISystemInformation systemInformation, HardwareComponents components) {
        List<string> list = new List<string>();
        if ((components & HardwareComponents.Cpu) == HardwareComponents.Cpu) {
            string processorId = systemInformation.ProcessorId;
            if (processorId.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decode("", 63612));
            list.Add(processorId);
        }
        if ((components & HardwareComponents.Ethernet) == HardwareComponents.Ethernet) {
            string[] ethernetCards = systemInformation.EthernetCards;
            if (ethernetCards.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decode("", 62600));
            list.AddRange(ethernetCards);
        }
        if ((components & HardwareComponents.Disk) == HardwareComponents.Disk) {
            string[] diskSerialNumbers = systemInformation.DiskSerialNumbers;
            if (diskSerialNumbers.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decode("", 58371));
            list.AddRange(diskSerialNumbers);
        }
        if ((components & HardwareComponents.Motherboard) == HardwareComponents.Motherboard) {
            string motherboardSerialNumber = systemInformation.MotherboardSerialNumber;
            if (motherboardSerialNumber.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decode("", 60099));
            list.Add(motherboardSerialNumber);
        }
        if ((components & HardwareComponents.Bios) == HardwareComponents.Bios) {
            string biosSerialNumber = systemInformation.BiosSerialNumber;
            if (biosSerialNumber.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decode("", 61392));
            list.Add(biosSerialNumber);
        }
        if ((components & HardwareComponents.SystemName) == HardwareComponents.SystemName) {
            string systemName = systemInformation.SystemName;
            if (systemName.Length == 0)
                throw new InvalidOperationException(StringDecoder.Decode("", 63740));
            list.Add(systemName);
        }
        return HashStrings(list.ToArray());
    }

    private static byte[] XorBytes(byte[] target, byte[] source) {
        for (int i = 0; i < target.Length; i++) {
            ref byte reference = ref target[i];
            reference = (byte)(reference ^ source[i]);
        }
        return target;
    }

    static LicenseCodec() {
        Alphabet = StringDecoder.Decode("", 60722);
        MixTable = new int[100] {
            -442414006, 936636726, -1679596603, 1350301598, -1140100757, 506191622, -96360328, -1755418106, 1657219311, -1980732419,
            1105230800, -846161360, 1680005145, -1250649290, -1362257003, 1580698664, 462081679, -1384156985, 1029727464, 1516366450,
            -2104362257, -1613600914, -1793241273, 587859941, -1763815255, -546430535, 1607814327, 1487025696, 525286443, -479019517,
            -1118493949, 819132365, -1769849382, 167762543, -1756838276, 1882774117, -1046078627, 964460570, 1281637451, -363234746,
            691953644, 288512328, -1935548147, 39035205, 1363603177, -258331785, -1843551003, -915106307, 54978621, 1930940691,
            104626123, -424906023, -1947834278, 1065240466, -1505904808, -1524670771, 926342087, -57699580, -192501397, 576785624,
            -2139397367, 695712998, -1225754489, -460835761, -2019417487, -2002751591, 888757763, -1349510970, -409371596, -192496572,
            -689025178, -1995320827, 517817501, 1654503819, -300272545, -580412751, -1706247866, -174692427, -37413367, 1826034277,
            -395208004, -1425902416, 1191412546, -48376957, 467570909, 1618003449, 414629864, -1139050396, 1523591642, 1084280826,
            -1824746380, -194529087, 2056701238, 129350138, -589438821, -825613105, 233128394, 1194893868, -1193684686, -242048343
        };
    }
}
