using System;
using System.Xml.Linq;
using Torsavex.Licensing;

// Keys: an ECDSA key pair signs licenses; its public key validates them.
var signer = new ECDsaSignature(ECDsaKeySize.KeySize256bit);
signer.CreateKeyPair();
Console.WriteLine("Public key:  " + signer.PublicKey);
Console.WriteLine("Private key: " + signer.PrivateKey);

// An XML license, built and signed (this evaluation build writes Expires = today + 10 days).
var license = new XmlLicense(new XElement("License"))
{
	Id = "EXAMPLE-1",
	Licensee = new Licensee { Name = "Jane Doe", Company = "ACME" },
	Product = new Product { Name = "Example", Version = "1.0" }
};
license.Components.Add("Any");
var builder = new XmlLicenseBuilder(signer);
builder.AddOrUpdate(license);
builder.Sign();
string xml = builder.ToXml();
Console.WriteLine(xml);
Console.WriteLine("XmlLicenseBuilder.Validate: " + builder.Validate());

// The license validated as an application validates it.
var manager = new XmlLicenseManager();
Console.WriteLine("XmlLicenseManager.Validate: license " + manager.Validate(xml).Id);
try
{
	manager.Validate(xml.Replace("EXAMPLE-1", "EXAMPLE-2"));
}
catch (TorsavexLicenseException e)
{
	Console.WriteLine("A changed license: " + e.Status);
}

#if PART_005 || PART_002 // 002 and 005 have no serial numbers: a string license, made and checked
var strings = new StringLicenseBuilder(signer);
strings.AddOrUpdate(new StringLicense { Id = "42", ExpireDate = new DateTime(2030, 1, 1) });
strings.Sign();
Console.WriteLine("String license: " + strings.ToReadableString());
Console.WriteLine("StringLicenseBuilder.Validate: " + strings.Validate());
#else
// A serial number, made and checked.
var serials = new SerialBuilder { LicenseId = 42, LicenseInfo = "Standard", ExpireDays = 30 };
serials.CreateKeyPair();
string serial = serials.GenerateSerial(5);
Console.WriteLine("Serial: " + serial);
Console.WriteLine("SerialBuilder.IsValid: " + serials.IsValid(serial));
#if !PART_004 // 004 has no SerialManager
Console.WriteLine("SerialManager.IsValid: " + new SerialManager { PublicKey = serials.PublicKey }.IsValid(serial)
	+ " (this evaluation build refuses every serial after 2016-01-01)");
#endif
#endif
