using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Torsavex.Licensing.Windows.Tests")]
