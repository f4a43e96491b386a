using System.IO.IsolatedStorage;
using Torsavex.Licensing;

// The trial state files that validations leave in isolated storage, removed after each test.
internal static class TrialFiles
{
	// The state of a license (its id) and of each of its restrictions.
	public static void Delete(ILicense license)
	{
		Delete(license.Id);
		foreach (var restriction in license.Restrictions)
			Delete(EnvironmentInformation.Instance.ApplicationName + restriction.Name + restriction.Id);
	}

	public static void Delete(params string[] names)
	{
		using (var store = IsolatedStorageFile.GetUserStoreForAssembly())
		{
			foreach (var name in names)
			{
				var file = string.Format(LiteralDecoder.DecodeLiteral("", 59095), PathKeys.FromName(name));
				if (store.FileExists(file))
					store.DeleteFile(file);
			}
		}
	}
}
