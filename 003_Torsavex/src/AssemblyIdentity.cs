using System;
using System.Linq;
using System.Text;

/// <summary>
/// An assembly name: its simple name, version, culture and public key token, and its text form.
/// </summary>
internal sealed class AssemblyIdentity
{
	#region Fields

	private string _name;
	private string _version;
	private string _culture;
	private string _publicKeyToken;
	private string _text;

	#endregion

	#region Properties

	/// <summary>
	/// Gets the full name of the assembly.
	/// The text is lazy-evaluated from the individual properties.
	/// </summary>
	/// <value>
	/// The full name of the assembly.
	/// </value>
	public string FullName
	{
		get
		{
			if (_text == null)
			{
				var builder = new StringBuilder();
				builder.Append(_name);
				if (_version != null)
				{
					builder.Append(",");
					builder.Append(StringResources.LookupString(12380));
					builder.Append(_version);
				}
				builder.Append(",");
				builder.Append("Culture=");
				builder.Append(String.IsNullOrEmpty(_culture) ? "?" : _culture);
				builder.Append(",");
				builder.Append("PublicKeyToken=");
				builder.Append(String.IsNullOrEmpty(_publicKeyToken) ? "$" : _publicKeyToken);

				_text = builder.ToString();
			}
			return _text;
		}
	}

	/// <summary>
	/// Gets or sets the name.
	/// </summary>
	public string Name
	{
		get { return _name; }
		set
		{
			_name = value;
			_text = null;
		}
	}

	/// <summary>
	/// Gets or sets the version.
	/// </summary>
	public string Version
	{
		get { return _version; }
		set
		{
			_version = value;
			_text = null;
		}
	}

	/// <summary>
	/// Gets or sets the culture.
	/// </summary>
	/// <value>
	/// The culture or an empty string if it is not set.
	/// </value>
	public string Culture
	{
		get { return _culture; }
		set
		{
			_culture = value;
			_text = null;
		}
	}

	/// <summary>
	/// Gets or sets the public key token.
	/// </summary>
	/// <value>
	/// The public key token or an empty string if it is not set.
	/// </value>
	public string PublicKeyToken
	{
		get { return _publicKeyToken; }
		set
		{
			_publicKeyToken = value;
			_text = null;
		}
	}

	#endregion

	#region Methods

	internal AssemblyIdentity()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="AssemblyIdentity"/> class.
	/// </summary>
	/// <param name="productCode">The name.</param>
	/// <param name="featureCode">The version.</param>
	public AssemblyIdentity(string productCode, string featureCode)
	{
		if (productCode == null)
		{
			throw new ArgumentNullException("productCode");
		}

		_name = productCode;
		_version = featureCode;
	}

	/// <summary>
	/// Converts the value to its text representation.
	/// </summary>
	/// <returns>Text representation of the descriptor.</returns>
	public override string ToString()
	{
		return this.FullName;
	}

	/// <summary>
	/// Converts a text value to a descriptor.
	/// Unknown parameters are ignored.
	/// </summary>
	/// <param name="text">The text to convert.</param>
	/// <returns>The descriptor.</returns>
	public static AssemblyIdentity Parse(string text)
	{
		if (text == null)
		{
			throw new ArgumentNullException("text");
		}
		int length = text.Length;
		if (length == 0)
		{
			throw new ArgumentException("Cannot be an empty string.");
		}

		AssemblyIdentity result = new AssemblyIdentity();
		string[] parts = text.Split(',');
		int index = 0;
		while (index < parts.Length)
		{
			string part = parts[index].Trim();
			if (index == 0)
			{
				result.Name = part;
			}
			else
			{
				string[] pieces = part.Split('=');
				if (pieces.Length != 2)
				{
					throw new ArgumentException("descriptor does not have format '<parameter>=<value>'.");
				}
				var key = pieces[0].ToLowerInvariant();
				switch (key)
				{
					case "version":
						result.Version = pieces[1];
						break;

					case "culture":
						result.Culture = pieces[1];
						break;

					case "publickeytoken":
						result.PublicKeyToken = pieces[1];
						break;
				}
			}
			++index;
		}
		return result;
	}

	#endregion

}
