/*
 * Exposes DSA parameters as a BouncyCastle asymmetric key, comparing keys by those parameters plus
 * PairEquals, with a hash that XORs the base hash and the parameters' hash.
 */
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;

internal partial class KeyedValue : AsymmetricKeyParameter
{
    public DsaParameters Key
    {
        get
        {
            return keyValue;
        }
    }

    public override bool Equals(object obj)
    {
        if (obj == (object)this)
            return true;

        KeyedValue other = obj as KeyedValue;
        if (other == null)
            return false;

        return KeysEqual(other);
    }

    protected bool KeysEqual(KeyedValue other)
    {
        // object.Equals treats two null parameter sets as equal, so null keys compare by
        // PairEquals alone.
        return object.Equals(keyValue, other.keyValue) && PairEquals(other);
    }

    public override int GetHashCode()
    {
        int hash = base.GetHashCode();
        if (keyValue != null)
        {
            hash ^= keyValue.GetHashCode();
        }
        return hash;
    }
}
