using System;
using System.Text;

internal sealed class AssemblyIdentity {
	private	string name;
	private	string culture;
	private	string version;
	private	string publicKeyToken;
	private	string fullName;

	public	string Name
	{
		get
		{
			return name;
		}
		set
		{
			name=value;
			fullName=null;
		}
	}
	public	string Culture
	{
		get
		{
			return culture;
		}
		set
		{
			culture=value;
			fullName=null;
		}
	}
	public	string Version
	{
		get
		{
			return version;
		}
		set
		{
			version=value;
			fullName=null;
		}
	}
	public	string PublicKeyToken
	{
		get
		{
			return publicKeyToken;
		}
		set
		{
			publicKeyToken=value;
			fullName=null;
		}
	}
	public	string Text
	{
		get
		{
			if(fullName!=null)
			{
				return fullName;
			}
			StringBuilder builder=new StringBuilder();
			builder.Append(name);
			if(version!=null)
			{
				builder.Append(", Version=").Append(version);
			}
			builder.Append(", Culture=");
			builder.Append(string.Empty);
			builder.Append(string.IsNullOrEmpty(culture) ? "neutral" : culture);
			builder.Append(", PublicKeyToken=");
			builder.Append(string.Empty);
			builder.Append(string.IsNullOrEmpty(publicKeyToken) ? "null" : publicKeyToken);
			return fullName=builder.ToString();
		}
	}

	public	static	AssemblyIdentity Parse(string value)
	{
		if(value==null)
		{
			throw new ArgumentNullException(string.Empty);
		}
		if(value.Length==0)
		{
			throw new ArgumentException(string.Empty);
		}
		var data=new AssemblyIdentity();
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
				data.Version=pair[1];
			}
			else if(key=="culture")
			{
				data.Culture=pair[1];
			}
			else if(key=="publickeytoken")
			{
				data.PublicKeyToken=pair[1];
			}
		}
		return data;
	}
	internal	AssemblyIdentity()
	{
	}
	public	AssemblyIdentity(string name,string version)
	{
		if(name==null)
		{
			throw	new	ArgumentNullException(string.Empty);
		}
		this.name=name;
		this.version=version;
	}

	public	override string ToString()
	{
		return Text;
	}
}
