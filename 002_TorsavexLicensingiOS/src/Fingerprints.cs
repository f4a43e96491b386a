using System;
using System.Collections.Generic;
using System.Text;
using Torsavex.Licensing;

/// <summary>
/// Hardware keys: a 25-character key holds one character per byte of the machine's hardware hash,
/// 4 characters for the components it covers and 5 check characters.
/// </summary>
internal static class Fingerprints
{
	internal const string Alphabet = "8FxQDUkaiVZwYjcRWLz1bNP96qyfl5ACs7ToBvp3t4dJheX2HGMSEOnKgImru0";
	internal const int Seed = 531495873;

	private static readonly int[] MixTable = new int[]
	{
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

	/// <summary>
	/// The hardware components a key covers, or -1 if it is not a key.
	/// </summary>
	public static int ParseComponents(string key)
	{
		key = key.Replace("-", string.Empty);

		if (key.Length != 25)
			return -1;

		var prefix = new byte[4];

		for (var index = 0; index < 4; index++)
			prefix[index] = (byte)(key[index] & 255);

		var mask = BitConverter.ToInt32(prefix, 0) & 1048575;

		int encoded;
		if (!NumberBaseConverter.TryParseBase(key.Substring(16, 4), Alphabet, out encoded))
			return -1;

		return encoded ^ mask;
	}

	/// <summary>
	/// The hash of this machine's hardware components.
	/// </summary>
	public static byte[] ComputeHardwareHash(ISystemInformation systemInformation, HardwareComponents components)
	{
		var segments = new List<string>();

		if ((components & HardwareComponents.Cpu) == HardwareComponents.Cpu)
			segments.Add(Require(systemInformation.ProcessorId, "No processor information is available."));

		if ((components & HardwareComponents.Ethernet) == HardwareComponents.Ethernet)
			segments.AddRange(Require(systemInformation.EthernetCards, "No ethernet card information is available."));

		if ((components & HardwareComponents.Disk) == HardwareComponents.Disk)
			segments.AddRange(Require(systemInformation.DiskSerialNumbers, "No disk information is available."));

		if ((components & HardwareComponents.Motherboard) == HardwareComponents.Motherboard)
			segments.Add(Require(systemInformation.MotherboardSerialNumber, "No motherboard information is available."));

		if ((components & HardwareComponents.Bios) == HardwareComponents.Bios)
			segments.Add(Require(systemInformation.BiosSerialNumber, "No BIOS information is available."));

		if ((components & HardwareComponents.SystemName) == HardwareComponents.SystemName)
			segments.Add(Require(systemInformation.SystemName, "No system name is available."));

		var result = new byte[16];

		foreach (var segment in segments)
		{
			var bytes = Encoding.UTF8.GetBytes(segment);
			var hash = new SeededFnvHash(Seed).ComputeHash(bytes);

			for (var index = 0; index < result.Length; index++)
				result[index] ^= hash[index];
		}

		return result;
	}

	/// <summary>
	/// Whether a key was made from this hardware hash.
	/// </summary>
	public static bool Matches(string key, byte[] hash)
	{
		key = key.Replace("-", string.Empty);

		if (key.Length != 25)
			return false;

		var buffer = new byte[hash.Length + 4];

		int index;
		for (index = 0; index < hash.Length; index++)
		{
			var symbol = Symbol(hash[index]);

			if (symbol != key[index])
				return false;

			buffer[index] = (byte)(symbol & 255);
		}

		for (var offset = 0; offset < 4; offset++)
			buffer[index + offset] = (byte)(key[index + offset] & 255);

		var check = new SeededFnvHash(Seed).ComputeHash(buffer);

		return Alphabet[check[0] % Alphabet.Length] == key[20]
			&& Alphabet[check[4] % Alphabet.Length] == key[21]
			&& Alphabet[check[9] % Alphabet.Length] == key[22]
			&& Alphabet[check[13] % Alphabet.Length] == key[23]
			&& Alphabet[check[15] % Alphabet.Length] == key[24];
	}

	internal static char Symbol(int current)
	{
		var mix = MixTable[current % MixTable.Length];
		var b0 = current ^ (mix & 255);
		var b1 = current ^ ((mix >> 8) & 255);
		var b2 = current ^ ((mix >> 16) & 255);
		var b3 = current ^ ((mix >> 24) & 255);
		return Alphabet[(byte)((b0 | b1) ^ (b2 | b3)) % Alphabet.Length];
	}

	private static T Require<T>(T value, string message) where T : class
	{
		if (value == null || (value is string text && text.Length == 0) || (value is string[] list && list.Length == 0))
			throw new InvalidOperationException(message);

		return value;
	}
}
