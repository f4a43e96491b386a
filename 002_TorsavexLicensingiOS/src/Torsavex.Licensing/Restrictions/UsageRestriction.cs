#region Using Directives

using System;

using Torsavex.Licensing.Properties;

#endregion

namespace Torsavex.Licensing
{
	/// <summary>
	/// Represents a restriction that restricts the usage of a license by usage type.
	/// </summary>
	public class UsageRestriction : Restriction
	{

		#region Default Constructors

		/// <summary>
		/// Initializes a new instance of the UsageRestriction class.
		/// </summary>
		public UsageRestriction()
		{
		}

		#endregion

		#region Public Methods

		private string m_usageMode;
		/// <summary>
		/// Gets or sets the usage mode of a licensed item (either runtime or development).
		/// </summary>
		public string Usage
		{
			get { return m_usageMode; }
			set { m_usageMode = value;	}
		}

		/// <summary>
		/// Gets the name of the restriction.
		/// </summary>
		public override string Name
		{
			get	{ return Resources.UsageRestrictionName; }
		}

		private bool? m_canRunInVm;
		/// <summary>
		/// Returns if the license allows them to run it in virtual environments such as VMWare and VirtualPC
		/// </summary>
		public bool? CanRunInVirtualEnvironment
		{
			get { return m_canRunInVm; }
			set { m_canRunInVm = value;	}
		}
		#endregion

		#region Public Mehtods

		/// <summary>
		/// Checks the current usage mode (either development or run-time) against the usage mode specified in the license.
		/// </summary>
		/// <param name="context">The context, loaded with IEnvironmentInformation.</param>
		/// <param name="type">Not used.</param>
		/// <param name="instance">Not used.</param>
		/// <returns>Passed or NotPassed.</returns>
		public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if(context == null)
				throw new ArgumentNullException("context");

			// Get the current usage mode from the information service.
			IEnvironmentInformation environmentInformation = (IEnvironmentInformation)context.GetService(typeof(IEnvironmentInformation));

			if(environmentInformation == null)
				throw new InvalidOperationException("IEnvironmentInformation was not loaded in the context.  Do you need to add EnvironmentInformation as a load in your LicenseManager?");

			// If the usage mode wasn't set, then ignore this feature.
			string usageMode = this.m_usageMode;

			if(!string.IsNullOrEmpty(usageMode))
			{
				// Some usage modes:
				//
				// design
				// runtime
				if(environmentInformation.GetLicenseUsageMode(context) != usageMode)
					return ValidationResult.NotPassed;
			}

			// Check whether running in a virtual environment is forbidden
			if(m_canRunInVm.HasValue
				&& !m_canRunInVm.Value
				&& environmentInformation.IsVirtualEnvironment)
			{
				// Fail
				return ValidationResult.NotPassed;
			}

			return base.Validate (context, type, instance);
		}

		#endregion

	}

}
