using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Torsavex.Licensing.SL.Tests
{
    /// <summary>
    /// Points the user's data folder, where IsolatedStorage keeps the usage records, at a private folder for this
    /// test run (deleted when the run ends), and starts this run as an application of its own name, so that its
    /// instance counting does not meet other programs.
    /// </summary>
    internal static class PrivateStorage
    {
        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "torsavex-sl-tests-" + Guid.NewGuid().ToString("N"));

        [ModuleInitializer]
        internal static void Initialize()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(Root, true);
            new TestApplication();
        }

        private sealed class TestApplication : Application
        {
        }
    }
}
