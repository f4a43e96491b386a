#region Using Directives

using System;

using Torsavex.Licensing.Properties;

#endregion

namespace Torsavex.Licensing
{
	/// <summary>
	/// Represents a restriction that restricts the usage of a license to specified machines.
	/// </summary>
	public class HardwareRestriction : Restriction
	{

		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the HardwareRestriction class.
		/// </summary>
		public HardwareRestriction()
		{
			this.m_hardwareKey		= string.Empty;
			this.m_data				= new byte[0];
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the name of the restriction.
		/// </summary>
		public override string Name
		{
			get	{ return Resources.HardwareRestrictionName; }
		}

		private string m_hardwareKey;
		/// <summary>
		/// Gets or sets the serial number of the hardware for which the license is renderable.
		/// </summary>
		public string HardwareKey
		{
			get	{ return m_hardwareKey; }
			set { m_hardwareKey = value; }
		}

		private byte[] m_data;
		/// <summary>
		/// Gets or sets an option user defined data container.
		/// </summary>
		public byte[] Data
		{
			get	{ return m_data; }
			set { m_data = value; }
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Checks the current system hardware against the hardware key using the ISystemInformation object in the licensing context.
		/// </summary>
		/// <param name="context">The licensing context, containing ISystemInformation.</param>
		/// <param name="type">Inherited from Restriction.</param>
		/// <param name="instance">Inherited from Restriction.</param>
		/// <returns>Passed or NotPassed depending on whether the hardware key matches the current system.</returns>
		public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if(context == null)
				throw new ArgumentNullException("context");
			
			// Get the system information from the information service.
			ISystemInformation systemInformation = (ISystemInformation) context.GetService(typeof(ISystemInformation));

			if(systemInformation == null)
				throw new InvalidOperationException(Resources.SystemInformationNotLoaded);

			SystemKeyValidator matcher = new SystemKeyValidator(systemInformation);

			if(!matcher.VerifyHardwareKey(m_hardwareKey))
				return ValidationResult.NotPassed;

			return base.Validate(context, type, instance);
		}

		#endregion

	}

}
