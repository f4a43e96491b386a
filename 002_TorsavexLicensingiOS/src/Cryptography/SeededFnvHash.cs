using System;
using System.Buffers.Binary;
using System.Security.Cryptography;

/// <summary>
/// A seeded 128-bit FNV-1a hash: the key of the string encryption and the digest of hardware keys.
/// </summary>
internal sealed class SeededFnvHash : HashAlgorithm
{
	private static readonly UInt128 Prime = new UInt128(0x0000000001000000, 0x000000000000013B);
	private static readonly UInt128 OffsetBasis = new UInt128(0x6C62272E07BB0142, 0x62B821756295C58D);

	private readonly int seed;
	private UInt128 fnv;

	public SeededFnvHash(int seed)
	{
		this.seed = seed;
		HashSizeValue = 128;
		Initialize();
	}

	public override void Initialize()
	{
		fnv = OffsetBasis ^ (UInt128)(uint)seed;
	}

	protected override void HashCore(byte[] array, int ibStart, int cbSize)
	{
		for (int i = ibStart; i < ibStart + cbSize; i++)
		{
			fnv ^= array[i];
			fnv *= Prime;
		}
	}

	protected override byte[] HashFinal()
	{
		byte[] hash = new byte[16];
		BinaryPrimitives.WriteUInt128BigEndian(hash, fnv);
		return hash;
	}
}
