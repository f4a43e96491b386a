using System.Collections.Generic;
using System.IO;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Builds, signs, loads and saves a set of licenses.
	/// </summary>
	public interface ILicenseBuilder
	{
		ISignatureProvider SignatureProvider { get; set; }
		void AddOrUpdate(ILicense license);
		bool Remove(ILicense license);
		IEnumerable<ILicense> ToLicenses();
		void Sign();
		bool Validate();
		void Load(Stream stream);
		void Save(Stream stream);
	}
}
