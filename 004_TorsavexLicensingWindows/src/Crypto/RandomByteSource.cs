using System;
using Org.BouncyCastle.Security;

/// <summary>
/// The source of random bytes handed to the crypto code.
/// </summary>
internal class RandomByteSource : SecureRandom
{
	public override void NextBytes(byte[] buf)
	{
		NextBytes(buf, 0, buf.Length);
	}

	public override void NextBytes(byte[] buf, int off, int len)
	{
		base.NextBytes(buf.AsSpan(off, len));
	}

	public override void NextBytes(System.Span<byte> buffer)
	{
		byte[] bytes = new byte[buffer.Length];
		NextBytes(bytes, 0, bytes.Length);
		bytes.CopyTo(buffer);
	}
}
