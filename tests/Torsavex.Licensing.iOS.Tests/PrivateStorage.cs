using System;
using System.IO;
using System.Runtime.CompilerServices;

// Points the user's data folder, where IsolatedStorage keeps trial state, at a private folder beside the
// test assembly (under artifacts/), emptied at the start of each run.
internal static class PrivateStorage
{
	internal static readonly string Root = Path.Combine(AppContext.BaseDirectory, "test-storage");

	[ModuleInitializer]
	internal static void Initialize()
	{
		if (Directory.Exists(Root))
			Directory.Delete(Root, true);
		Directory.CreateDirectory(Root);
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
	}
}
