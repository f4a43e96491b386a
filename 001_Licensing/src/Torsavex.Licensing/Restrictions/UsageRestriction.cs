using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Enables you checking the usage status of product.
	/// </summary>
	public class UsageRestriction : Restriction
	{
		private string m_usage;
		/// <summary>
		/// The target usage of product.
		/// </summary>
		public string Usage { get { return this.m_usage; } set { this.m_usage = value; } }

		/// <summary>
		/// Restriction name.
		/// </summary>
		public override string Name
		{
			get
			{
				return "UsageRestriction";
			}
		}

		private bool? canRunInVirtualEnvironment;
		/// <summary>
		/// If null, this prop will be ignored.
		/// </summary>
		public bool? CanRunInVirtualEnvironment
		{
			get
			{
				return this.canRunInVirtualEnvironment;
			}
			set
			{
				this.canRunInVirtualEnvironment = value;
			}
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

			IEnvironmentInformation info = (IEnvironmentInformation)context.GetService(typeof(IEnvironmentInformation));

			if (info == null)
			{
				throw new InvalidOperationException("The context does not have IEnvironmentInformation. Use LicenseContext.AddService(IEnvironmentInformation) to add environment information service.");
			}

			if (!string.IsNullOrEmpty(this.m_usage))
			{
				if (info.GetLicenseUsageMode(context) != this.m_usage)
				{
					//Check failed.
					return Licensing.ValidationResult.NotPassed;
				}
			}

			if (this.canRunInVirtualEnvironment != null)
			{
				if (!this.canRunInVirtualEnvironment.Value && info.IsVirtualEnvironment)
				{
					return Licensing.ValidationResult.NotPassed;
				}
			}

			return base.Validate(context, type, instance);
		}
	}
}
