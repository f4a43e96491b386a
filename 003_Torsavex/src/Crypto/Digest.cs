using System;
using System.Security.Cryptography;

/// <summary>
/// A seeded hash: SHA-256 over the seed and the data. The same seed and data always give the same bytes, so it
/// names files (GetGuid), derives cipher keys (EncryptionDataset) and checks hardware keys.
/// </summary>
internal sealed class Digest
{
    private readonly byte[] seed;
    private readonly IncrementalHash hash;

    public Digest(int seed)
    {
        this.seed = BitConverter.GetBytes(seed);
        hash = IncrementalHash.CreateHash(HashAlgorithmName.SHA256);
        hash.AppendData(this.seed);
    }

    public void Update(byte[] data, int offset, int count)
    {
        hash.AppendData(data, offset, count);
    }

    public void AddEntropy(byte[] data, int offset, int count)
    {
        hash.AppendData(data, offset, count);
    }

    /// <summary>
    /// The first 16 bytes of the hash of what was added so far.
    /// </summary>
    public Guid GetGuid()
    {
        return new Guid(new ReadOnlySpan<byte>(hash.GetCurrentHash(), 0, 16));
    }

    /// <summary>
    /// A 256-bit key from what was added so far.
    /// </summary>
    public byte[] EncryptionDataset
    {
        get { return hash.GetCurrentHash(); }
    }

    /// <summary>
    /// The seeded hash of the given data alone.
    /// </summary>
    public byte[] ComputeHash(byte[] data, int offset, int count)
    {
        using (var single = IncrementalHash.CreateHash(HashAlgorithmName.SHA256))
        {
            single.AppendData(seed);
            single.AppendData(data, offset, count);
            return single.GetHashAndReset();
        }
    }
}
