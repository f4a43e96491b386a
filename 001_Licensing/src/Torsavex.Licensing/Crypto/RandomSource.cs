using System;
using Org.BouncyCastle.Security;

/// <summary>
/// A random source; the span overload used by the crypto library goes through the array overloads,
/// so that a subclass such as <see cref="FixedRandom"/> serves every request.
/// </summary>
internal class RandomSource : SecureRandom
{
	public override void NextBytes(Span<byte> buffer)
	{
		byte[] bytes = new byte[buffer.Length];
		NextBytes(bytes, 0, bytes.Length);
		bytes.CopyTo(buffer);
	}
}
