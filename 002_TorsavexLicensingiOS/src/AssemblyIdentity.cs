using System;
using System.Text;

internal sealed class AssemblyIdentity
{
	private string _name;
	private string _culture;
	private string _version;
	private string _publicKeyToken;
	private string _fullName;

	public string Name
	{
		get { return _name; }
		set { _name = value; _fullName = null; }
	}
	public string Culture
	{
		get { return _culture; }
		set { _culture = value; _fullName = null; }
	}
	public string Version
	{
		get { return _version; }
		set { _version = value; _fullName = null; }
	}
	public string PublicKeyToken
	{
		get { return _publicKeyToken; }
		set { _publicKeyToken = value; _fullName = null; }
	}

	public string Serialized
	{
		get
		{
			if (_fullName != null)
			{
				return _fullName;
			}
			StringBuilder xml = new StringBuilder(Name);
			if (Version != null)
			{
				xml.Append(Torsavex.Licensing.Resources.AssemblyNameSeparator);
				xml.Append(Torsavex.Licensing.Resources.AssemblyNameVersion);
				xml.Append(Version);
			}
			xml.Append(Torsavex.Licensing.Resources.AssemblyNameSeparator);
			xml.Append(Torsavex.Licensing.Resources.AssemblyNameCulture);
			xml.Append(((!string.IsNullOrEmpty(_culture)) ? _culture : Torsavex.Licensing.Resources.LicenseSectionValueNone));
			xml.Append(Torsavex.Licensing.Resources.AssemblyNameSeparator);
			xml.Append(Torsavex.Licensing.Resources.AssemblyNamePublicKeyToken);
			xml.Append(((!string.IsNullOrEmpty(_publicKeyToken)) ? _publicKeyToken : Torsavex.Licensing.Resources.LicenseSectionValueNone));
			return _fullName = xml.ToString();
		}
	}
	/// <summary>
	/// Parses an assembly name.
	/// </summary>
	public static AssemblyIdentity Parse(string assemblyName)
	{
		string[] sections;

		if (assemblyName == null)
		{
			throw new ArgumentNullException(Torsavex.Licensing.Resources.ArgumentLicenseNullException);
		}
		if (assemblyName.Length == 0)
		{
			throw new ArgumentException(Torsavex.Licensing.Resources.ArgumentLicenseEmptyException);
		}
		AssemblyIdentity license = new AssemblyIdentity();
		sections = assemblyName.Split(new char[] { ',' });

		for (int i = 0; i < sections.Length; i++)
		{
			var section = sections[i].Trim();
			if (i == 0)
			{
				license.Name = section;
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
					license.Version = parts[1];
				}
				else if (pname == Torsavex.Licensing.Resources.LicenseSectionKeyCulture)
				{
					license.Culture = parts[1];
				}
				else if (pname == Torsavex.Licensing.Resources.LicenseSectionKeyPublicKeyToken)
				{
					license.PublicKeyToken = parts[1];
				}
			}
		}
		return license;
	}

	internal AssemblyIdentity()
	{

	}

	public AssemblyIdentity(string name, string version)
	{
		if (name == null)
		{
			throw new ArgumentNullException(Torsavex.Licensing.Resources.ArgumentLicenseKeyNullException);
		}
		_name = name;
		_version = version;
	}

	public override string ToString()
	{
		return Serialized;
	}
}
