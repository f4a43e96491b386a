using System;
using Torsavex.Licensing;

/// <summary>
/// Checks a hardware key against the hardware of this machine.
/// </summary>
internal sealed class HardwareMatcher
{
	private readonly ISystemInformation systemInformation;

	public HardwareMatcher(ISystemInformation systemInformation)
	{
		if (systemInformation == null)
			throw new ArgumentNullException("systemInformation");

		this.systemInformation = systemInformation;
	}

	public bool Verify(string key)
	{
		if (string.IsNullOrEmpty(key))
			return false;

		int components = LicenseCodec.DecodeChecksum(key);
		if (components <= 0)
			return false;

		byte[] data = LicenseCodec.CollectHardwareData(systemInformation, (HardwareComponents)components);
		return LicenseCodec.VerifyKey(key, data);
	}
}
