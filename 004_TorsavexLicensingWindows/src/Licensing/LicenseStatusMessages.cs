/*
 * Turns a LicenseStatus value into the message shown for it, building each message on demand
 * through StringDecoder.Decrypt with a number chosen per status. A caller gets an empty string
 * when there is nothing to report.
 */
using Torsavex.Licensing;


/// <summary>
/// Maps license states to their messages.
/// </summary>
internal static class LicenseStatusMessages
{
	#region public static string GetStatusMessage(LicenseStatus status) //////////////

	/// <summary>
	/// Returns the message for the given license state, or an empty string if it is valid.
	/// </summary>
	public static string GetStatusMessage(LicenseStatus status)
		{
		// Each listed failure state has its own decode number. A LicenseStatus member with no case
		// here falls through to the default branch and returns an empty message.
		switch(status)
			{
			case LicenseStatus.InternalError:
				return(StringDecoder.Decrypt("", 62887));
			case LicenseStatus.TimeRollback:
				return(StringDecoder.Decrypt("", 58071));
			case LicenseStatus.LicenseExpired:
				return(StringDecoder.Decrypt("", 61879));
			case LicenseStatus.BadLicenseFormat:
				return(StringDecoder.Decrypt("", 59028));
			case LicenseStatus.AssemblyNotLicensed:
				return(StringDecoder.Decrypt("", 59799));
			case LicenseStatus.AssemblyNotSigned:
				return(StringDecoder.Decrypt("", 60779));
			case LicenseStatus.NoLicenseId:
				return(StringDecoder.Decrypt("", 60439));
			case LicenseStatus.NoSignature:
				return(StringDecoder.Decrypt("", 61727));
			case LicenseStatus.NoPublicKey:
				return(StringDecoder.Decrypt("", 60874));
			case LicenseStatus.InvalidSignature:
				return(StringDecoder.Decrypt("", 61022));
			case LicenseStatus.BadRestrictionFormat:
				return(StringDecoder.Decrypt("", 58077));
			case LicenseStatus.RestrictionNotPassed:
				return(StringDecoder.Decrypt("", 63720));
			case LicenseStatus.RestrictionExpired:
				return(StringDecoder.Decrypt("", 59557));
			case LicenseStatus.ComponentNotLicensed:
				return(StringDecoder.Decrypt("", 60282));
			// Valid shares the default branch, so an unlisted or out-of-range enum value is
			// reported the same way as a valid license.
			case LicenseStatus.Valid:
			default:
				return(string.Empty);
			}
		}

	#endregion
	}
