using System;

/// <summary>
/// A random source that gives the bytes of a seed, in order: the fixed k of a key profile.
/// </summary>
internal sealed class FixedRandom : SecureRandom
{
	private readonly byte[] data;
	private int position;

	public FixedRandom(byte[] data)
	{
		this.data = data;
	}

	public override void NextBytes(byte[] buf)
	{
		NextBytes(buf, 0, buf.Length);
	}

	public override void NextBytes(byte[] buf, int off, int len)
	{
		NextBytes(new Span<byte>(buf, off, len));
	}

	public override void NextBytes(Span<byte> buffer)
	{
		new ReadOnlySpan<byte>(data, position, buffer.Length).CopyTo(buffer);
		position += buffer.Length;
	}
}
