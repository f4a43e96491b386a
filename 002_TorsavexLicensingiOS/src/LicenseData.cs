using System;
using System.Text;

internal sealed class LicenseData
{
	private string _key;
	private string _public;
	private string _tertiary;
	private string _private;
	private string _formattedLicense;

	public string PrimaryValue
	{
		get { return _key; }
		set { _key = value; _formattedLicense = null; }
	}
	public string SecondaryValue
	{
		get { return _public; }
		set { _public = value; _formattedLicense = null; }
	}
	public string TertiaryValue
	{
		get { return _tertiary; }
		set { _tertiary = value; _formattedLicense = null; }
	}
	public string QuaternaryValue
	{
		get { return _private; }
		set { _private = value; _formattedLicense = null; }
	}

	public string Serialized
	{
		get
		{
			if (_formattedLicense != null)
			{
				return _formattedLicense;
			}
			StringBuilder xml = new StringBuilder(PrimaryValue);
			if (TertiaryValue != null)
			{
				xml.Append(Torsavex.Licensing.Resources.LicenseFormat1);
				xml.Append(Torsavex.Licensing.Resources.LicenseFormat2);
				xml.Append(TertiaryValue);
			}
			xml.Append(Torsavex.Licensing.Resources.LicenseFormat1);
			xml.Append(Torsavex.Licensing.Resources.LicenseFormat3);
			xml.Append(((!string.IsNullOrEmpty(_public)) ? _public : Torsavex.Licensing.Resources.LicenseSectionValueNone));
			xml.Append(Torsavex.Licensing.Resources.LicenseFormat1);
			xml.Append(Torsavex.Licensing.Resources.LicenseFormat4);
			xml.Append(((!string.IsNullOrEmpty(_private)) ? _private : Torsavex.Licensing.Resources.LicenseSectionValueNone));
			return _formattedLicense = xml.ToString();
		}
	}
	/// <summary>
	/// Parses a license string.
	/// </summary>
	public static LicenseData Parse(string licenseId)
	{
		string[] sections;

		if (licenseId == null)
		{
			throw new ArgumentNullException(Torsavex.Licensing.Resources.ArgumentLicenseNullException);
		}
		if (licenseId.Length == 0)
		{
			throw new ArgumentException(Torsavex.Licensing.Resources.ArgumentLicenseEmptyException);
		}
		LicenseData license = new LicenseData();
		sections = licenseId.Split(new char[] { ',' });

		for (int i = 0; i < sections.Length; i++)
		{
			var section = sections[i].Trim();
			if (i == 0)
			{
				license.PrimaryValue = section;
			}
			else
			{
				var parts = section.Split(new char[] { '=' });

				if (parts.Length != 2)
				{
					throw new ArgumentException(Torsavex.Licensing.Resources.ArgumentLicenseInvalidException);
				}
				var pname = parts[0].ToLowerInvariant();
				if (pname == Torsavex.Licensing.Resources.LicenseSectionKeyVersion)
				{
					license.TertiaryValue = parts[1];
				}
				else if (pname == Torsavex.Licensing.Resources.LicenseSectionKeyPublic)
				{
					license.SecondaryValue = parts[1];
				}
				else if (pname == Torsavex.Licensing.Resources.LicenseSectionKeyPrivate)
				{
					license.QuaternaryValue = parts[1];
				}
			}
		}
		return license;
	}

	internal LicenseData()
	{

	}

	public LicenseData(string key, string pub)
	{
		if (key == null)
		{
			throw new ArgumentNullException(Torsavex.Licensing.Resources.ArgumentLicenseKeyNullException);
		}
		_key = key;
		_tertiary = pub;
	}

	public override string ToString()
	{
		return Serialized;
	}
}
