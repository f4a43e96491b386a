using System;
using System.Xml.Linq;

namespace Torsavex.Licensing.Tests
{
	/// <summary>
	/// Builds signed XML licenses for the tests; each license gets a new Id, so its trial records are its own.
	/// </summary>
	internal static class TestLicenses
	{
		private static readonly ECDsaSignature Signer = CreateSigner();

		public static XmlLicense New(params Restriction[] restrictions)
		{
			var license = new XmlLicense(new XElement("License")) { Id = Guid.NewGuid().ToString("N") };
			license.Components.Add("Any");
			foreach (Restriction restriction in restrictions)
				license.Restrictions.Add(restriction);
			return license;
		}

		public static string Sign(ILicense license)
		{
			var builder = new XmlLicenseBuilder(Signer);
			builder.AddOrUpdate(license);
			builder.Sign();
			return builder.ToXml();
		}

		public static string SignNew(params Restriction[] restrictions)
		{
			return Sign(New(restrictions));
		}

		public static LicenseStatus StatusOf(string xml, XmlLicenseManager manager = null, Type type = null)
		{
			try
			{
				(manager ?? new XmlLicenseManager()).Validate(xml, type);
				return LicenseStatus.Valid;
			}
			catch (TorsavexLicenseException e)
			{
				return e.Status;
			}
		}

		private static ECDsaSignature CreateSigner()
		{
			var signer = new ECDsaSignature(ECDsaKeySize.KeySize112bit);
			signer.CreateKeyPair();
			return signer;
		}
	}
}
