#region Using Directives

using System;
using System.Security.Cryptography;

using Torsavex.Licensing.Properties;

#endregion

namespace Torsavex.Licensing
{
	/// <summary>
	/// Represents a constraint which only allows licensed components to run on specified computer domains.
	/// </summary>
	public class DomainRestriction : Restriction
	{

		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the DomainRestriction class.
		/// </summary>
		public DomainRestriction()
		{
			this.m_domain		= string.Empty;
			this.m_role		    = string.Empty;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the name of the restriction.
		/// </summary>
		public override string Name 
		{
			get	{ return Resources.DomainRestrictionName; }
		}

		private string m_domain;
		/// <summary>
		/// Gets or sets the computer domain. This must be a fully qualified DNS name.
		/// </summary>
		public string Domain
		{
			get	{ return m_domain; }
			set { m_domain = value;	}
		}

		private string m_role;
		/// <summary>
		/// Gets or sets an optional role specifier.
		/// </summary>
		public string Role
		{
			get { return m_role; }
			set { m_role = value; }
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Checks the current network domain against the list of network domains in the INetworkInformation object in the licensing context.
		/// </summary>
		/// <param name="context">The licensing context, containing INetworkInformation.</param>
		/// <param name="type">Inherited from Restriction.</param>
		/// <param name="instance">Inherited from Restriction.</param>
		/// <returns>Passed or NotPassed.</returns>
		public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if(context == null)
				throw new ArgumentNullException("context");
			
			// Get the network domain from the information service.
			INetworkInformation networkInformation = (INetworkInformation) context.GetService(typeof(INetworkInformation));

			if(networkInformation == null)
				throw new InvalidOperationException("INetworkInformation was not loaded in the context.  Did you add NetworkInformation as a load in your LicenseManager?");

			foreach(string domain in networkInformation.NetworkDomains)
			{
				if(!string.IsNullOrEmpty(this.m_domain) 
					&& !string.Equals(this.m_domain, domain, StringComparison.OrdinalIgnoreCase))
				{
					return ValidationResult.NotPassed;
				}
			}

			return base.Validate(context, type, instance);
		}

		#endregion

	}

}
