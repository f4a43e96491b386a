using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Torsavex.Licensing.SL.Tests
{
    /// <summary>
    /// Points the user's data folder, where IsolatedStorage keeps the usage records, at a private folder beside the
    /// tests (emptied when a run starts, so no run sees the records of another), and starts this run as an
    /// application of its own name, so that its instance counting does not meet other programs.
    /// </summary>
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
            new TestApplication();
        }

        private sealed class TestApplication : Application
        {
        }
    }
}
