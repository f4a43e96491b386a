using System;

namespace Torsavex.Licensing.SL.Tests
{
    /// <summary>
    /// Signed XML licenses for the tests, each with an id of its own (usage records are kept per id).
    /// </summary>
    internal static class Licenses
    {
        internal static readonly ECDsaSignature Keys = NewKeys();

        internal static XmlLicense New(params Restriction[] restrictions)
        {
            var license = new XmlLicense(null) { Id = "L-" + Guid.NewGuid().ToString("N") };
            license.Components.Add("*");
            foreach (var restriction in restrictions)
                license.Restrictions.Add(restriction);
            return license;
        }

        internal static string Sign(ILicense license)
        {
            var builder = new XmlLicenseBuilder(Keys);
            builder.AddOrUpdate(license);
            builder.Sign();
            return builder.ToXml();
        }

        internal static LicenseStatus StatusOf(string xml, XmlLicenseManager manager = null, Type type = null)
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

        internal static LicenseStatus StatusOf(params Restriction[] restrictions)
        {
            return StatusOf(Sign(New(restrictions)));
        }

        private static ECDsaSignature NewKeys()
        {
            var keys = new ECDsaSignature(ECDsaKeySize.KeySize192bit);
            keys.CreateKeyPair();
            return keys;
        }
    }
}
