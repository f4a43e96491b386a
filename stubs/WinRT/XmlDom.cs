// Stand-in for the namespace Windows.Data.Xml.Dom (WinRT), which part 004 only imports.
namespace Windows.Data.Xml.Dom
{
    internal static class NamespaceMarker
    {
    }
}
