/// <summary>
/// An ECDSA key profile: its curve, its domain parameters, the seed of its fixed k and
/// the Base32 tag of the r that this k gives.
/// </summary>
internal interface ILicenseSigningKey
{
	Torsavex.Licensing.ECDsaKeySize KeySize { get; }

	byte[] Seed { get; }

	ECCurve Curve { get; }

	ECDomainParameters DomainParameters { get; }

	string SignatureR { get; }
}
