using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Binds a license to the machine whose hardware key it names.
	/// </summary>
	public class HardwareRestriction : Restriction
	{
		private string hardwareKey;
		private byte[] data;

		public HardwareRestriction()
		{
			hardwareKey = string.Empty;
			data = new byte[0];
		}

		public override string Name
		{
			get { return "HardwareRestriction"; }
		}

		public string HardwareKey
		{
			get { return hardwareKey; }
			set { hardwareKey = value; }
		}

		public byte[] Data
		{
			get { return data; }
			set { data = value; }
		}

		public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if (context == null)
				throw new ArgumentNullException("context");

			var system = (ISystemInformation)context.GetService(typeof(ISystemInformation));
			if (system == null)
				throw new InvalidOperationException("no system information service declared");

			if (!new LicenseKeyValidator(system).IsKeyValid(hardwareKey))
				return ValidationResult.NotPassed;

			return base.Validate(context, type, instance);
		}
	}
}
