using System;
using Torsavex.Licensing;


/// <summary>
/// License context that resolves services from the current license services.
/// </summary>
internal sealed class ChainedLicenseContext : ILicenseContext, IServiceProvider
{
	// Fields
	private ILicenseContext _parentContext;


	#region public string ContextName { get; } ///////////////////////////////////////

	/// <summary>
	/// Gets the name of this context.
	/// </summary>
	public string ContextName
		{
		get { return(StringDecoder.Decrypt("", 58323)); }
		}

	#endregion


	#region public ChainedLicenseContext() /////////////////////////////////////////////////

	/// <summary>
	/// This is the default constructor for the context.
	/// </summary>
	public ChainedLicenseContext()
		{
		}

	#endregion


	#region public object GetService(Type serviceType) ///////////////////////////////

	/// <summary>
	/// Looks up a service from the current license services, then from the parent context.
	/// </summary>
	public object GetService(Type serviceType)
		{
		object service = LicenseServices.Current.GetService(serviceType);
		if(service != null)
			return(service);

		if(_parentContext != null)
			return(_parentContext.GetService(serviceType));

		return(null);
		}

	#endregion
	}
