using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Enables you checking the client hardware using a license.
	/// </summary>
	public class HardwareRestriction : Restriction
	{
		private string m_hardwareKey;
		private byte[] m_data;

		/// <summary>
		/// Restriction name.
		/// </summary>
		public override string Name
		{
			get
			{
				return "HardwareRestriction";
			}
		}

		/// <summary>
		/// The required hardware key of the client.
		/// </summary>
		public string HardwareKey { get { return this.m_hardwareKey; } set { this.m_hardwareKey = value; } }

		/// <summary>
		/// The extra data.
		/// </summary>
		public byte[] Data { get { return this.m_data; } set { this.m_data = value; } }

		/// <summary>
		/// Initializes a new instance of the <see cref="HardwareRestriction"/> class.
		/// </summary>
		public HardwareRestriction()
		{
			this.m_hardwareKey = string.Empty;
			this.m_data = new byte[0];
		}

		/// <summary>
		/// Validates the license context with specified license cotext.
		/// </summary>
		/// <param name="context">The context that uses this restriction.</param>
		/// <param name="type">The type that uses this.</param>
		/// <param name="instance">The instance that uses this.</param>
		/// <returns>The validation result.</returns>
		public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			ISystemInformation system = (ISystemInformation)context.GetService(typeof(ISystemInformation));

			if (system == null)
			{
				throw new InvalidOperationException("License Context does not have ISystemInformation service. Use LicenseContext.AddService(ISystemInformation) to add environment information service.");
			}

			HardwareMatcher verify = new HardwareMatcher(system);

			if (!verify.Verify(this.m_hardwareKey))
			{
				return ValidationResult.NotPassed;
			}

			return base.Validate(context, type, instance);
		}
	}
}
