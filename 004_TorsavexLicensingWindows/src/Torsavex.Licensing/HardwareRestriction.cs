/*
 * Restriction binding a license to a machine: Validate takes ISystemInformation from the context,
 * gives it to a HardwareMatcher, and tests the stored HardwareKey before the inherited expiry
 * check.
 */
using System;

namespace Torsavex.Licensing
{
	public class HardwareRestriction : Restriction
	{
		private string _hardwareKey;
		private byte[] _data;

		public HardwareRestriction()
		{
			_hardwareKey = string.Empty;
			_data = new byte[0];
		}

		public override string Name
		{
			get { return "HardwareRestriction"; }
		}

		public string HardwareKey
		{
			get { return _hardwareKey; }
			set { _hardwareKey = value; }
		}

		public byte[] Data
		{
			get { return _data; }
			set { _data = value; }
		}

		public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if (context == null)
				throw new ArgumentNullException("context");

			ISystemInformation systemInformation = (ISystemInformation) context.GetService(typeof (ISystemInformation));

			// An absent service throws instead of producing a result.
			if (systemInformation == null)
				throw new InvalidOperationException("system_information_service");

			HardwareMatcher keyGenerator = new HardwareMatcher(systemInformation);

			// A key mismatch returns NotPassed at once, so expiry is checked only for a matching
			// machine.
			if (keyGenerator.Validate(_hardwareKey) == false)
				return ValidationResult.NotPassed;

			return base.Validate(context, type, instance);
		}
	}
}
