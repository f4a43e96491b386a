using Xunit;

namespace Torsavex.Licensing.Tests
{
	public class TypedValidationTests
	{
		public class LicensedComponent
		{
		}

		[Fact]
		public void ALicenseMatchesTheTypesOfItsAssemblyAndComponentsOnly()
		{
			XmlLicense license = TestLicenses.New();
			license.Components.Clear();
			license.Components.Add(typeof(LicensedComponent).FullName);
			license.Assemblies.Add(typeof(LicensedComponent).Assembly.FullName);
			string xml = TestLicenses.Sign(license);
			var manager = new XmlLicenseManager();

			Assert.Equal(license.Id, manager.Validate(xml, typeof(LicensedComponent)).Id);
			Assert.True(manager.IsValid(xml, typeof(LicensedComponent), new LicensedComponent()));
			Assert.Equal(LicenseStatus.ComponentNotLicensed, TestLicenses.StatusOf(xml, manager, typeof(TypedValidationTests)));
			Assert.Equal(LicenseStatus.AssemblyNotLicensed, TestLicenses.StatusOf(xml, manager, typeof(string)));
			license.Assemblies.Clear();
			license.Assemblies.Add(typeof(LicensedComponent).Assembly.GetName().Name + ", Culture=neutral, PublicKeyToken=null");
			Assert.Equal(LicenseStatus.Valid, TestLicenses.StatusOf(TestLicenses.Sign(license), manager, typeof(LicensedComponent)));
		}
	}
}
