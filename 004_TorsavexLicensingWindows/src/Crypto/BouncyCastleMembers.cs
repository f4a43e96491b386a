using System;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;

/// <summary>
/// The member names the part's callers use on the BouncyCastle types behind its renamed crypto types.
/// </summary>
internal static class BouncyCastleMembers
{
	extension(BigInteger value)
	{
		public string ToAdaptedString() { return Hex.ToHexString(value.ToByteArray()); }
	}

	extension(ECPoint point)
	{
		public string ToAdaptedString() { return Hex.ToHexString(point.GetEncoded()); }
	}
}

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
