using System;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// A seeded 128-bit hash (MD5 over the seed's four bytes and the data).
/// </summary>
internal sealed class KeyedCipher
{
	private readonly byte[] seed;
	private readonly MemoryStream data = new MemoryStream();
	private byte[] buffer;

	public KeyedCipher(int seed)
	{
		this.seed = BitConverter.GetBytes(seed);
	}

	/// <summary>
	/// The hash of the bytes last given to <see cref="Seed"/>.
	/// </summary>
	public byte[] Buffer
	{
		get { return buffer; }
	}

	public void Update(byte[] bytes, int offset, int count)
	{
		data.Write(bytes, offset, count);
	}

	public Guid GetGuid()
	{
		return new Guid(ComputeHash(data.ToArray(), 0, (int)data.Length));
	}

	public byte[] ComputeHash(byte[] bytes, int offset, int count)
	{
		byte[] input = new byte[seed.Length + count];
		Array.Copy(seed, input, seed.Length);
		Array.Copy(bytes, offset, input, seed.Length, count);
		return MD5.HashData(input);
	}

	public void Seed(byte[] bytes, int offset, int count)
	{
		buffer = ComputeHash(bytes, offset, count);
	}
}
