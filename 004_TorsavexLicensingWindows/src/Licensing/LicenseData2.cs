using System;
using System.Text;

internal sealed class LicenseData2 {
	private	string name;
	private	string edition;
	private	string customer;
	private	string expiry;
	private	string text;

	public	string Name
	{
		get
		{
			return name;
		}
		set
		{
			name=value;
			text=null;
		}
	}
	public	string Edition
	{
		get
		{
			return edition;
		}
		set
		{
			edition=value;
			text=null;
		}
	}
	public	string Customer
	{
		get
		{
			return customer;
		}
		set
		{
			customer=value;
			text=null;
		}
	}
	public	string Expiry
	{
		get
		{
			return expiry;
		}
		set
		{
			expiry=value;
			text=null;
		}
	}
	public	string Text
	{
		get
		{
			if(text!=null)
			{
				return text;
			}
			StringBuilder builder=new StringBuilder();
			builder.Append(name);
			if(customer!=null)
			{
				builder.Append(", Version=").Append(customer);
			}
			builder.Append(", Culture=");
			builder.Append(string.Empty);
			builder.Append(string.IsNullOrEmpty(edition) ? "neutral" : edition);
			builder.Append(", PublicKeyToken=");
			builder.Append(string.Empty);
			builder.Append(string.IsNullOrEmpty(expiry) ? "null" : expiry);
			return text=builder.ToString();
		}
	}

	public	static	LicenseData2 Parse(string value)
	{
		if(value==null)
		{
			throw new ArgumentNullException(string.Empty);
		}
		if(value.Length==0)
		{
			throw new ArgumentException(string.Empty);
		}
		var data=new LicenseData2();
		string[] parts=value.Split(new[]{','});
		for(int index=0;index<parts.Length;index++)
		{
			string part=parts[index].Trim();
			if(index==0)
			{
				data.Name=part;
				continue;
			}
			string[] pair=part.Split(new[]{'='});
			if(pair.Length!=2)
			{
				throw new ArgumentException(string.Empty);
			}
			string key=pair[0].ToLowerInvariant();
			if(key=="version")
			{
				data.Customer=pair[1];
			}
			else if(key=="culture")
			{
				data.Edition=pair[1];
			}
			else if(key=="publickeytoken")
			{
				data.Expiry=pair[1];
			}
		}
		return data;
	}
	internal	LicenseData2()
	{
	}
	public	LicenseData2(string name,string customer)
	{
		if(name==null)
		{
			throw	new	ArgumentNullException(string.Empty);
		}
		this.name=name;
		this.customer=customer;
	}

	public	override string ToString()
	{
		return Text;
	}
}
