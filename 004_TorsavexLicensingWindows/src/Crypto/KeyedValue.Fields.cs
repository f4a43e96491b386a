using Org.BouncyCastle.Crypto.Parameters;

internal partial class KeyedValue
{
    private readonly DsaParameters keyValue;

    protected KeyedValue(bool isPrivate, DsaParameters keyValue)
        : base(isPrivate)
    {
        this.keyValue = keyValue;
    }

    protected bool PairEquals(KeyedValue other)
    {
        return base.Equals(other);
    }
}
