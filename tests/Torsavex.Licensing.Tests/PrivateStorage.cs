using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Torsavex.Licensing.Tests
{
	/// <summary>
	/// Points the user's data folder, where IsolatedStorage keeps trial records, at a private folder
	/// for this test run, and deletes that folder when the run ends.
	/// </summary>
	internal static class PrivateStorage
	{
		internal static readonly string Root = Path.Combine(Path.GetTempPath(), "torsavex-tests-" + Guid.NewGuid().ToString("N"));

		[ModuleInitializer]
		internal static void Initialize()
		{
			Directory.CreateDirectory(Root);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(Root, true);
		}
	}
}
