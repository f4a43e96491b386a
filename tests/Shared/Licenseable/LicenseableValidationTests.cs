using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Torsavex.Licensing.Tests.Shared
{
	/// <summary>
	/// Licenseable.ValidateWithPublicKey in the parts that have it (002 to 005; 001's tests leave this folder out).
	/// </summary>
	public class LicenseableValidationTests
	{
		[Fact]
		public void ALicenseReadBackValidatesWithThePublishersPublicKeyOnly()
		{
			var signer = new ECDsaSignature(ECDsaKeySize.KeySize256bit);
			signer.CreateKeyPair();
			var other = new ECDsaSignature(ECDsaKeySize.KeySize256bit);
			other.CreateKeyPair();

			var xml = new XmlLicenseBuilder(signer);
			xml.AddOrUpdate(new XmlLicense(new XElement("License")) { Id = "L1" });
			xml.AddOrUpdate(new XmlLicense(new XElement("License")) { Id = "L3" });
			xml.Sign();
			var loaded = new XmlLicenseBuilder();
			loaded.LoadXml(xml.ToXml());

			var text = new StringLicenseBuilder(signer);
			text.AddOrUpdate(new StringLicense { Id = "42" });
			text.Sign();
			var parsed = new StringLicenseBuilder();
			parsed.Parse(text.ToReadableString());

			foreach (ILicense license in new[] { loaded.ToLicenses().First(), parsed.ToLicenses().Single() })
			{
				Assert.True(license.ValidateWithPublicKey(signer.PublicKey).Validate());
				Assert.Throws<ArgumentException>(() => license.ValidateWithPublicKey(other.PublicKey));
			}
			Assert.Throws<ArgumentException>(() => new XmlLicense(new XElement("License")) { Id = "L2" }.ValidateWithPublicKey(signer.PublicKey));
		}
	}
}
