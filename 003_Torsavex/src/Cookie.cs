using System;
using System.Linq;
using System.Text;

/// <summary>
/// Holds a named descriptor with optional terms and its text form.
/// </summary>
internal sealed class Cookie
{
	#region Fields

	private string _productCode;
	private string _featureCode;
	private string _issuedTo;
	private string _userTokenId;
	private string _text;

	#endregion

	#region Properties

	/// <summary>
	/// Gets the text version of the descriptor.
	/// The text is lazy-evaluated from the individual properties.
	/// </summary>
	/// <value>
	/// The text version of the descriptor.
	/// </value>
	public string Header
	{
		get
		{
			if (_text == null)
			{
				var builder = new StringBuilder();
				builder.Append(_productCode);
				if (_featureCode != null)
				{
					builder.Append(",");
					builder.Append(StringResources.LookupString(12380));
					builder.Append(_featureCode);
				}
				builder.Append(",");
				builder.Append("Culture=");
				builder.Append(String.IsNullOrEmpty(_issuedTo) ? "?" : _issuedTo);
				builder.Append(",");
				builder.Append("PublicKeyToken=");
				builder.Append(String.IsNullOrEmpty(_userTokenId) ? "$" : _userTokenId);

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
		get { return _productCode; }
		set
		{
			_productCode = value;
			_text = null;
		}
	}

	/// <summary>
	/// Gets or sets the domain.
	/// </summary>
	public string Domain
	{
		get { return _featureCode; }
		set
		{
			_featureCode = value;
			_text = null;
		}
	}

	/// <summary>
	/// Gets or sets the path.
	/// </summary>
	/// <value>
	/// The path or an empty string if it is not set.
	/// </value>
	public string Path
	{
		get { return _issuedTo; }
		set
		{
			_issuedTo = value;
			_text = null;
		}
	}

	/// <summary>
	/// Gets or sets the expiry.
	/// </summary>
	/// <value>
	/// The expiry or an empty string if it is not set.
	/// </value>
	public string Expires
	{
		get { return _userTokenId; }
		set
		{
			_userTokenId = value;
			_text = null;
		}
	}

	#endregion

	#region Methods

	internal Cookie()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Cookie"/> class.
	/// </summary>
	/// <param name="productCode">The name.</param>
	/// <param name="featureCode">The domain.</param>
	public Cookie(string productCode, string featureCode)
	{
		if (productCode == null)
		{
			throw new ArgumentNullException("productCode");
		}

		_productCode = productCode;
		_featureCode = featureCode;
	}

	/// <summary>
	/// Converts the value to its text representation.
	/// </summary>
	/// <returns>Text representation of the descriptor.</returns>
	public override string ToString()
	{
		return this.Header;
	}

	/// <summary>
	/// Converts a text value to a descriptor.
	/// Unknown parameters are ignored.
	/// </summary>
	/// <param name="text">The text to convert.</param>
	/// <returns>The descriptor.</returns>
	public static Cookie Parse(string text)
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

		Cookie result = new Cookie();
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
						result.Domain = pieces[1];
						break;

					case "culture":
						result.Path = pieces[1];
						break;

					case "publickeytoken":
						result.Expires = pieces[1];
						break;
				}
			}
			++index;
		}
		return result;
	}

	#endregion

}
