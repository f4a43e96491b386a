using System;
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>
/// Points the WinRT stand-in's application data (expiry state files) at a private folder, removed when the tests end.
/// </summary>
internal static class TestFolder
{
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "Torsavex.WindowsPhone.Tests." + Guid.NewGuid().ToString("N"));

    [ModuleInitializer]
    internal static void Init()
    {
        Environment.SetEnvironmentVariable("WINRT_APPDATA", Root);
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(Root, true); } catch (IOException) { } };
    }
}
