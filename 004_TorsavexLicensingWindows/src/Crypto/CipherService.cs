using System;

/// <summary>
/// The class provides signing and verifying methods.
/// </summary>
internal sealed class CipherService
{
	private RandomByteSource m_Random = null;
	private CipherOptions m_Options;

	public CipherOptions Options
	{
		get { return m_Options; }
	}

	/// <summary>
	/// Inites new class instance.
	/// </summary>
	public CipherService(CipherOptions options)
	{
		m_Random = new RandomByteSource ();
		m_Options = options;
	}

	/// <summary>
	/// Generates a key pair.
	/// </summary>
	/// <returns>Key pair.</returns>
	public EnvelopeHeader BuildEnvelope ()
	{
		ContainerBuilder builder = new ContainerBuilder ();
		ContainerParams parameters = new ContainerParams (m_Options.KeyPoint, m_Random);
		builder.xcscgkgwdhxcfgrlkawgcgbcugtrmu (parameters);
		ContainerResult keyPair = builder.xcscgkgwdhxcfgrlkawgcgbcugtrmv ();
		EnvelopeHeader header = default(EnvelopeHeader);
		Base32Encoder encoder = new Base32Encoder ();
		EcdsaCurveNode privateKey = (EcdsaCurveNode)keyPair.oqkpiupncjnsbpqaoownnxtgeqgfql;
		header.teqxnneeepefakdqgxwayojiyfikjl = encoder.ixytmmcuqakuhghdajdiuuhihcuwbl (privateKey.nqhkftxyawjfrdtlsjwtxrpnnorunj.ao ());
		CipherContext publicKey = (CipherContext)keyPair.oqkpiupncjnsbpqaoownnxtgeqgeql;
		header.teqxnneeepefakdqgxwayojiyfijjl = encoder.ixytmmcuqakuhghdajdiuuhihcuwbl (publicKey.rvnikcvvsgyvdcljaiymybmqsqmrpn.xowmshlxcjtytnnflwhyuysksvnjka ());
		return header;
	}

	/// <summary>
	/// Signs the data with the specified key.
	/// </summary>
	/// <param name="key">Private key.</param>
	/// <param name="input">Input data.</param>
	/// <returns>Signatured data.</returns>
	public byte[] Transform (string key, byte[] input)
	{
		if (key == null)
		throw new ArgumentNullException (StringDecoder.Decrypt("", 58336));
		if (key.Length == 0)
		throw new ArgumentException (StringDecoder.Decrypt("", 58336));
		
		Base32Encoder encoder = new Base32Encoder ();
		EcdsaCurveNode privateKey = new EcdsaCurveNode (
			new BigNumber (encoder.ixytmmcuqakuhghdajdiuuhihcuwbm (key)),
			m_Options.KeyPoint);
		RandomByteSource dream = ByteSourceRandom.Concatenate (new byte[][] { m_Options.KeyBlob });
		EncryptorState state = new EncryptorState (privateKey, dream);
		StreamTransformer generator = new StreamTransformer ();
		generator.stkvtvqpvqsdgmdwxindfvldduvivn (true, state);
		BigNumber[] content = generator.stkvtvqpvqsdgmdwxindfvldduvivo (input);
		
		if (encoder.ixytmmcuqakuhghdajdiuuhihcuwbl (content[0].ao ()) != m_Options.KeyLabel)
			throw new InvalidOperationException (StringDecoder.Decrypt("", 61022));
		
		return content[1].ao ();
	}

	/// <summary>
	/// Verifies the signed data with public key.
	/// </summary>
	/// <param name="key">Public key.</param>
	/// <param name="message">Original data.</param>
	/// <param name="signature">Signature data.</param>
	/// <returns><c>true</c>, if signature was verified, <c>false</c> otherwise.</returns>
	public bool Verify (string key, byte[] message, byte[] signature)
	{
		if (key == null)
			throw new ArgumentNullException (StringDecoder.Decrypt("", 60428));
		if (key.Length == 0)
			throw new ArgumentException (StringDecoder.Decrypt("", 60428));
		if (message == null)
			throw new ArgumentNullException (StringDecoder.Decrypt("", 60396));
		if (signature == null)
			throw new ArgumentNullException (StringDecoder.Decrypt("", 62000));
		
		Base32Encoder encoder = new Base32Encoder ();
		CipherContext publicKey = new CipherContext (
			m_Options.KeyParams.qbavvirlxeavtfdwnycytcerwpddje (encoder.ixytmmcuqakuhghdajdiuuhihcuwbm (key)),
			m_Options.KeyPoint);
		StreamTransformer verifier = new StreamTransformer ();
		verifier.stkvtvqpvqsdgmdwxindfvldduvivn (false, publicKey);
		return verifier.stkvtvqpvqsdgmdwxindfvldduvivp (
			message,
			new BigNumber (encoder.ixytmmcuqakuhghdajdiuuhihcuwbm (m_Options.KeyLabel)),
			new BigNumber (signature));
	}
}
