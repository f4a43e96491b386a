using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The size of an ECDSA key.
	/// </summary>
	public enum ECDsaKeySize
	{
		KeySize112bit,
		KeySize192bit,
		KeySize256bit,
		KeySize384bit,
		KeySize521bit
	}

	/// <summary>
	/// The result of validating a restriction.
	/// </summary>
	public enum ValidationResult
	{
		Valid,
		BadFormat,
		Expired,
		NotPassed,
		IllegalState
	}

	/// <summary>
	/// The status of a license validation.
	/// </summary>
	public enum LicenseStatus
	{
		Valid,
		InternalError,
		TimeRollback,
		LicenseExpired,
		BadLicenseFormat,
		AssemblyNotLicensed,
		AssemblyNotSigned,
		NoLicenseId,
		NoSignature,
		NoPublicKey,
		InvalidSignature,
		BadRestrictionFormat,
		RestrictionNotPassed,
		RestrictionExpired,
		ComponentNotLicensed
	}

	/// <summary>
	/// The hardware components a hardware key is computed from.
	/// </summary>
	[Flags]
	public enum HardwareComponents
	{
		Cpu = 1,
		Ethernet = 2,
		Disk = 4,
		Motherboard = 8,
		Bios = 16,
		SystemName = 32
	}

	/// <summary>
	/// The format of a generated id.
	/// </summary>
	public enum IdFormat
	{
		Hex,
		Decimal,
		Base32
	}
}
