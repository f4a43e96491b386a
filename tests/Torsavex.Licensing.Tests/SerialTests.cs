using System;
using System.Linq;
using Xunit;

namespace Torsavex.Licensing.Tests
{
	public class SerialTests
	{
		private static SerialBuilder NewBuilder(StringFormat format = StringFormat.Base32)
		{
			var builder = new SerialBuilder
			{
				LicenseId = 42,
				LicenseInfo = "Standard",
				ExpireDate = new DateTime(2030, 5, 1),
				ExpireDays = 30,
				RunInstances = 2,
				DomainName = "example.com",
				HardwareKey = "ABCDE-FGHIJ",
				SerialFormat = format
			};
			builder.CreateKeyPair();
			return builder;
		}

		[Fact]
		public void GenerateSerialWritesADashedSignedSerialCarryingItsData()
		{
			SerialBuilder builder = NewBuilder();
			string serial = builder.GenerateSerial(5);

			Assert.All(serial.Split('-'), token => Assert.InRange(token.Length, 1, 5));
			Assert.True(builder.IsValid(serial));
			char[] changed = serial.ToCharArray();
			int last = serial[serial.Length - 2] != '-' ? serial.Length - 2 : serial.Length - 3; // a character of the signature
			changed[last] = changed[last] == 'A' ? 'B' : 'A';
			Assert.False(builder.IsValid(new string(changed)));

			var reader = new StringLicenseBuilder();
			reader.Parse(serial);
			var license = Assert.IsType<StringLicense>(Assert.Single(reader.ToLicenses()));
			Assert.Equal("42", license.Id);
			Assert.Equal("Standard", license.Type);
			Assert.Equal(new DateTime(2030, 5, 1), license.ExpireDate);
			var trial = license.Restrictions.OfType<TrialRestriction>().Single();
			Assert.Equal(30, trial.ExpireDays);
			Assert.Equal(2, trial.RunInstances);
			Assert.Equal("example.com", license.Restrictions.OfType<DomainRestriction>().Single().Domain);
			Assert.Equal("ABCDE-FGHIJ", license.Restrictions.OfType<HardwareRestriction>().Single().HardwareKey);
			Assert.True(license.IsTrial);
		}

		[Fact]
		public void TheSecondSerialFormatIsAscii85()
		{
			SerialBuilder builder = NewBuilder(StringFormat.Ascii85);
			string serial = builder.GenerateSerial(5);

			Assert.False(Base32Codec.IsValid(serial));
			Assert.True(builder.IsValid(serial));
			Assert.False(NewBuilder(StringFormat.Ascii85).IsValid(serial));
		}

		[Fact]
		public void SerialManagerRefusesEverySerialAfter2016()
		{
			SerialBuilder builder = NewBuilder();
			string serial = builder.GenerateSerial(5);
			var manager = new SerialManager { PublicKey = builder.PublicKey };

			Assert.False(manager.IsValid(serial));
			var error = Assert.Throws<TorsavexLicenseException>(() => manager.Validate(serial));
			Assert.Equal(LicenseStatus.RestrictionExpired, error.Status);
		}
	}
}
