#pragma warning disable 1591

using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("2.1.0.0")]

#pragma warning restore 1591
