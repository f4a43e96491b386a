internal sealed partial class CommandRegistry
{
	internal partial class BasicLicenseBuilder : DecoderBase
	{
		/// <summary>
		/// Private, so only code within BasicLicenseBuilder, including its other partial parts, can
		/// create instances.
		/// </summary>
		private BasicLicenseBuilder()
		{
		}
	}
}
