using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Torsavex.Licensing;

/// <summary>
/// Hardware keys: a 16-byte hash of the chosen hardware components, written as a 25-character key of 16 hash
/// characters, 4 characters that encode the components and 5 check characters.
/// </summary>
internal static class HashProvider
{
	private const string Alphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

	/// <summary>Groups the key with dashes.</summary>
	public static string ToReadableKey(string key, int groupSize)
	{
		return KeyHelpers.ToReadableKey(key, groupSize);
	}

	/// <summary>Reads the components a key was made from; -1 if it is not a key.</summary>
	public static int GetComponents(string key)
	{
		key = key.Replace("-", string.Empty);
		if (key.Length != 25)
			return -1;

		ulong value;
		if (!AlphabetConverter.TryDecode(key.Substring(16, 4), Alphabet, out value))
			return -1;
		return (int)value ^ Mask(key);
	}

	/// <summary>Hashes the chosen components of this machine.</summary>
	public static byte[] ComputeHash(ISystemInformation information, HardwareComponents components)
	{
		var parts = new List<string>();
		if ((components & HardwareComponents.Cpu) != 0)
			parts.Add(information.ProcessorId);
		if ((components & HardwareComponents.Ethernet) != 0)
			parts.AddRange(information.EthernetCards);
		if ((components & HardwareComponents.Disk) != 0)
			parts.AddRange(information.DiskSerialNumbers);
		if ((components & HardwareComponents.Motherboard) != 0)
			parts.Add(information.MotherboardSerialNumber);
		if ((components & HardwareComponents.Bios) != 0)
			parts.Add(information.BiosSerialNumber);
		if ((components & HardwareComponents.SystemName) != 0)
			parts.Add(information.SystemName);

		var hash = new byte[16];
		foreach (var part in parts)
		{
			var partHash = MD5.HashData(Encoding.UTF8.GetBytes(part ?? string.Empty));
			for (int i = 0; i < hash.Length; i++)
				hash[i] ^= partHash[i];
		}
		return hash;
	}

	/// <summary>Tells whether the key was made from this hash.</summary>
	public static bool MatchesHash(string key, byte[] hash)
	{
		key = key.Replace("-", string.Empty);
		if (key.Length != 25)
			return false;

		var expected = HashCharacters(hash);
		return key.StartsWith(expected, StringComparison.Ordinal)
			&& key.Substring(20) == CheckCharacters(key.Substring(0, 20));
	}

	/// <summary>Makes the key of the components and their hash.</summary>
	public static string CreateKey(int components, byte[] hash)
	{
		var key = HashCharacters(hash);
		key += AlphabetConverter.Encode((ulong)(components ^ Mask(key)), Alphabet).PadLeft(4, Alphabet[0]);
		return key + CheckCharacters(key);
	}

	private static string HashCharacters(byte[] hash)
	{
		var builder = new StringBuilder();
		for (int i = 0; i < 16; i++)
			builder.Append(Alphabet[hash[i] % Alphabet.Length]);
		return builder.ToString();
	}

	private static string CheckCharacters(string text)
	{
		var hash = MD5.HashData(Encoding.ASCII.GetBytes(text));
		var builder = new StringBuilder();
		for (int i = 0; i < 5; i++)
			builder.Append(Alphabet[hash[i] % Alphabet.Length]);
		return builder.ToString();
	}

	private static int Mask(string key)
	{
		return BitConverter.ToInt32(Encoding.ASCII.GetBytes(key.Substring(0, 4)), 0) & 0xFFFFF;
	}
}
