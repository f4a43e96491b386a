using System;

internal sealed partial class VersionRange
{
	public	VersionRange(int	major,int	minor,int	build)
		:	this(major,minor)
	{
		if(build<-1)
		{
			throw	new	ArgumentOutOfRangeException("build");
		}
		this.build=build;
	}
	public	VersionRange(int	major,int	minor,int	build,int	revision)
		:	this(major,minor,build)
	{
		if(revision<-1)
		{
			throw	new	ArgumentOutOfRangeException("revision");
		}
		this.revision=revision;
	}
}
