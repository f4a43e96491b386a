using System;
using System.Collections.ObjectModel;
using System.Globalization;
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
internal	static	class ArrayExtensions{
	public	static	bool IsNullOrEmpty<T>(this	T[]	array)
	{
		return array==null||array.Length==0;
	}
}
internal sealed partial class VersionRange
{
	private	int	major;
	private	int?	minor;
	private	int?	build;
	private	int?	revision;

	public	static	bool TryParse(string value,out	VersionRange	range)
	{
		
		if(!string.IsNullOrEmpty(value))
		{
			string[] parts=value.Split(new[]{'.'});
			int count=parts.Length;
			int?	majorPart=ParsePart(parts[0]);
			if(majorPart!=null)
			{
				switch(count)
				{
					default:
					{
						int?	minorPart=ParsePart(parts[1]);
						if(minorPart!=null)
						{
							int?	buildPart=ParsePart(parts[2]);
							if(buildPart!=null)
							{
								if(count>3)
								{
									int?	revisionPart=ParsePart(parts[3]);
									if(revisionPart!=null)
									{
										range=new	VersionRange(majorPart.Value,minorPart.Value,buildPart.Value,revisionPart.Value);
										return	true;
									};
								}
								else
								{
									range=new	VersionRange(majorPart.Value,minorPart.Value,buildPart.Value);
									return	true;
								}
							}
						}
					}
					break;
					case 2:
					{
						int?	minorPart=ParsePart(parts[1]);
						if(minorPart!=null)
						{
							range=new	VersionRange(majorPart.Value,minorPart.Value);
							return	true;
						}
					}
					break;
					case 1:
					{
						range=new	VersionRange(majorPart.Value);
						return	true;	
					}
				}
			};
		};
		range= null;
		return	false;
	}
	public	bool	IsMatch(string	value)
	{
		if(value==null)
		{
			throw	new	ArgumentNullException(string.Empty);
		}
		System.Version version	=	null;
		return	System.Version.TryParse(value,out	version) && IsMatch(version);
	}
	public	bool	IsMatch(System.Version	version)
	{
		if(version==null)
		{
			throw	new	ArgumentNullException(string.Empty);
		}
		if(major!=-1&&version.Major!=major)
		{
			return	false;
		}
		if(minor!=null&&minor.Value!=-1&&minor.Value!=version.Minor)
		{
			return	false;
		}
		if(build!=null&&build.Value!=-1&&build.Value!=version.Build)
		{
			return	false;
		}
		if(revision!=null&&revision.Value!=-1&&revision.Value!=version.Revision)
		{
			return	false;
		}
		return	true;
	}

	public	VersionRange(int	major)
	{
		if(major<-1)
		{
			throw	new	ArgumentOutOfRangeException(string.Empty);
		}
		this.major=major;
	}
	public	VersionRange(int	major,int	minor)
	{
		if(major<-1)
		{
			throw	new	ArgumentOutOfRangeException(string.Empty);
		}
		if(minor<-1)
		{
			throw	new	ArgumentOutOfRangeException(string.Empty);
		}
		this.major=major;
		this.minor=minor;
	}

	private	static	int?	ParsePart(string	part)
	{
		if(part=="*")
		{
			return	-1;
		}
		int	number;
		if(int.TryParse(part,NumberStyles.Integer,CultureInfo.InvariantCulture,out	number))
		{
			if(number<0)
			{
				return	null;
			}
			return	number;
		}
		return	null;
	}
}
internal sealed class RestrictionCollection:	KeyedCollection<System.Type,Torsavex.Licensing.Restriction>
{
	public	Torsavex.Licensing.Restriction FindByType(System.Type	type)
	{
		if(base.Dictionary!=null)
		{
			Torsavex.Licensing.Restriction	restriction;
			if(base.Dictionary.TryGetValue(type,out	restriction))
			{
				return	restriction;
			}
		}
		return	null;
	}
	protected	override	System.Type	GetKeyForItem(Torsavex.Licensing.Restriction	item)
	{
		return	item.GetType();
	}
}
