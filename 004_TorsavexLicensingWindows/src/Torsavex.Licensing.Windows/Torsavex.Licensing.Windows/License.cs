namespace Torsavex.Licensing
{
}
