internal abstract class KeyRegistry
{
    public static readonly Handler FirstKey;
    public static readonly Handler SecondKey;
    public static readonly Handler ThirdKey;
    public static readonly Handler FourthKey;

    protected KeyRegistry()
    {
    }
}
