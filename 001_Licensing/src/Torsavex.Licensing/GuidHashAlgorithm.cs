using System;

/// <summary>
/// A seeded 128-bit FNV-1a hash: it names records (as a <see cref="Guid"/>), fingerprints
/// hardware and derives keys from passwords.
/// </summary>
internal sealed class GuidHashAlgorithm
{
	private static readonly UInt128 OffsetBasis = new UInt128(0x6C62272E07BB0142UL, 0x62B821756295C58DUL);
	private static readonly UInt128 Prime = new UInt128(0x0000000001000000UL, 0x000000000000013BUL);

	private readonly UInt128 seed;
	private UInt128 state;

	public GuidHashAlgorithm(int seed)
	{
		this.seed = OffsetBasis ^ (uint)seed;
		this.state = this.seed;
	}

	/// <summary>
	/// Gets the key derived by <see cref="Initialize"/>.
	/// </summary>
	public byte[] Key { get; private set; }

	/// <summary>
	/// Adds data to the running hash.
	/// </summary>
	public void TransformBlock(byte[] data, int offset, int count)
	{
		for (int i = offset; i < offset + count; i++)
		{
			state = (state ^ data[i]) * Prime;
		}
	}

	/// <summary>
	/// Gets the running hash as a <see cref="Guid"/>.
	/// </summary>
	public Guid Hash()
	{
		return new Guid(ToBytes(state));
	}

	/// <summary>
	/// Computes the 16-byte hash of data, starting from the seed.
	/// </summary>
	public byte[] ComputeHash(byte[] data, int offset, int count)
	{
		state = seed;
		TransformBlock(data, offset, count);
		return ToBytes(state);
	}

	/// <summary>
	/// Derives <see cref="Key"/> from data.
	/// </summary>
	public void Initialize(byte[] data, int offset, int count)
	{
		Key = ComputeHash(data, offset, count);
	}

	private static byte[] ToBytes(UInt128 value)
	{
		byte[] bytes = new byte[16];
		for (int i = 0; i < 16; i++)
		{
			bytes[i] = (byte)(value >> (8 * i));
		}
		return bytes;
	}
}
