/*
 * Restriction tying a license to a network domain: Validate reads the domain list from the
 * context's INetworkInformation service, then defers to the base expiry check.
 */
using System;

namespace Torsavex.Licensing
{
	public class DomainRestriction : Restriction
	{
		private string _domain;
		private string _role;

		public DomainRestriction()
		{
			_domain = string.Empty;
			_role = string.Empty;
		}

		public override string Name
		{
			get { return "DomainRestriction"; }
		}

		public string Domain
		{
			get { return _domain; }
			set { _domain = value; }
		}

		public string Role
		{
			get { return _role; }
			set { _role = value; }
		}

		public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			// A missing context or service throws rather than returning a validation result.
			if (context == null)
				throw new ArgumentNullException("context");

			INetworkInformation networkInformation = (INetworkInformation) context.GetService(typeof (INetworkInformation));

			if (networkInformation == null)
				throw new InvalidOperationException("network_information_service");

			// Every reported domain must equal _domain, ignoring case, and the first mismatch
			// fails; an empty _domain skips the comparison, and an empty domain list passes
			// straight to the base check.
			foreach (string domain in networkInformation.NetworkDomains)
			{
				if (string.IsNullOrEmpty(_domain) == false)
				{
					if (string.Equals(_domain, domain, StringComparison.OrdinalIgnoreCase) == false)
						return ValidationResult.NotPassed;
				}
			}

			return base.Validate(context, type, instance);
		}
	}
}
