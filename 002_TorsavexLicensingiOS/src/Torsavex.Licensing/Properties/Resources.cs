namespace Torsavex.Licensing
{
	/// <summary>
	/// The texts and names of the library: assembly-name keys, restriction names and messages.
	/// </summary>
	internal class Resources
	{
		internal const string ArgumentHistoryNullException = "typeName";
		internal const string ArgumentHistoryEmptyException = "The type name is empty.";
		internal const string ArgumentHistoryInvalidException = "The type name is not assembly-qualified.";
		internal const string ArgumentLicenseNullException = "assemblyName";
		internal const string ArgumentLicenseEmptyException = "The assembly name is empty.";
		internal const string ArgumentLicenseInvalidException = "The assembly name is not valid.";
		internal const string ArgumentLicenseKeyNullException = "key";

		internal const string AssemblyNameSeparator = ", ";
		internal const string AssemblyNameVersion = "Version=";
		internal const string AssemblyNameCulture = "Culture=";
		internal const string AssemblyNamePublicKeyToken = "PublicKeyToken=";
		internal const string LicenseSectionKeyVersion = "version";
		internal const string LicenseSectionKeyCulture = "culture";
		internal const string LicenseSectionKeyPublicKeyToken = "publickeytoken";
		internal const string LicenseSectionValueNone = "null";

		internal const string BetaRestrictionName = "BetaRestriction";
		internal const string DomainRestrictionName = "DomainRestriction";
		internal const string HardwareRestrictionName = "HardwareRestriction";
		internal const string TrialRestrictionName = "TrialRestriction";
		internal const string UsageRestrictionName = "UsageRestriction";
		internal const string SystemInformationNotLoaded = "ISystemInformation was not loaded in the context.";
	}

	/// <summary>
	/// The messages of the license status and of the hardware check.
	/// </summary>
	internal static class Strings
	{
		internal const string ArgumentNull_RstrEMAC = "hardwareKey";
		internal const string ArgumentNull_SystemInformation = "systemInformation";

		internal const string GlobalMessage_LicenseInternalError = "An internal error occurred while validating the license.";
		internal const string GlobalMessage_LicenseTimeRollback = "The system clock was set back since the license was last used.";
		internal const string GlobalMessage_LicenseExpired = "The license has expired.";
		internal const string GlobalMessage_BadLicenseFormat = "The license is not in a valid format.";
		internal const string GlobalMessage_AssemblyNotLicensed = "The assembly is not licensed.";
		internal const string GlobalMessage_AssemblyNotSigned = "The assembly is not signed.";
		internal const string GlobalMessage_NoLicenseId = "The license has no id.";
		internal const string GlobalMessage_NoSignature = "The license has no signature.";
		internal const string GlobalMessage_NoPublicKey = "No public key was found to verify the license.";
		internal const string GlobalMessage_InvalidSignature = "The license signature is not valid.";
		internal const string GlobalMessage_BadRestrictionFormat = "A license restriction is not in a valid format.";
		internal const string GlobalMessage_RestrictionNotPassed = "A license restriction was not passed.";
		internal const string GlobalMessage_RestrictionExpired = "A license restriction has expired.";
		internal const string GlobalMessage_ComponentNotLicensed = "The component is not licensed.";
	}
}

namespace Torsavex.Licensing.Properties
{
	/// <summary>
	/// The messages of the license builders.
	/// </summary>
	internal class Resources : global::Resources
	{
		internal const string EX_XMLLICENSE_NOSP = "No trusted signature provider is set: assign SignatureProvider before signing or validating the licenses.";
	}
}

namespace Torsavex.Licensing.Services
{
}

/// <summary>
/// The library's names, as the files outside the Torsavex.Licensing namespace reach them.
/// </summary>
internal class Resources : Torsavex.Licensing.Resources
{
}
