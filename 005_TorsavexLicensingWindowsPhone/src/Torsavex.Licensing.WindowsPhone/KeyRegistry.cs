/// <summary>
/// Exposes four shared DerObjectIdentifier fields, and being abstract with a protected constructor,
/// it can be constructed only through subclasses.
/// </summary>
internal abstract class KeyRegistry
{
    public static readonly DerObjectIdentifier FirstKey;
    public static readonly DerObjectIdentifier SecondKey;
    public static readonly DerObjectIdentifier ThirdKey;
    public static readonly DerObjectIdentifier FourthKey;

    protected KeyRegistry()
    {
    }
}
