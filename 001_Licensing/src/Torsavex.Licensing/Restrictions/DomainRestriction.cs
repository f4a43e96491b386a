using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Enables you checking the Active Directory domain of the client.
	/// </summary>
	public class DomainRestriction : Restriction
	{
		private string m_domain;
		private string m_role;

		/// <summary>
		/// Restriction name.
		/// </summary>
		public override string Name
		{
			get
			{
				return "DomainRestriction";
			}
		}

		/// <summary>
		/// The domain name that client connected.
		/// </summary>
		public string Domain { get { return this.m_domain; } set { this.m_domain = value; } }

		/// <summary>
		/// The minimum role of the object (ActiveDirectory user) that has this license.
		/// </summary>
		/// <remarks>This option is for future use, do not use.</remarks>
		public string Role { get { return this.m_role; } set { this.m_role = value; } }

		/// <summary>
		/// Initializes a new instance of the <see cref="DomainRestriction"/> class.
		/// </summary>
		public DomainRestriction()
		{
			this.m_domain = string.Empty;
			this.m_role = string.Empty;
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

			INetworkInformation net = (INetworkInformation)context.GetService(typeof(INetworkInformation));

			if (net == null)
			{
				throw new InvalidOperationException("License Context does not have INetworkInformation service. Use LicenseContext.AddService(INetworkInformation) to add network information service.");
			}

			foreach(var domain1 in net.NetworkDomains)
			{
				if (!string.IsNullOrEmpty(this.m_domain))
				{
					if (!string.Equals(this.m_domain, domain1, StringComparison.OrdinalIgnoreCase))
					{
						//Can't validate it.
						return ValidationResult.NotPassed;
					}
				}
			}

			return base.Validate(context, type, instance);
		}
	}
}
