using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The context a license is validated in: it serves the services restrictions ask for.
	/// </summary>
	public interface ILicenseContext : IServiceProvider
	{
		string ContextName { get; }
	}
}
