using System;
using System.Globalization;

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
