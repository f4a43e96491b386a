using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;

sealed class CipherProfileB : CryptoSettingsBase
{
    byte[] seed;
    ECCurve curve;
    ECDomainParameters parameters;
    string encodedValue;

    public override byte[] Seed
    {
        get
        {
            return this.seed;
        }
    }

    public override ECCurve Curve
    {
        get
        {
            return this.curve;
        }
    }

    public override ECDomainParameters Parameters
    {
        get
        {
            return this.parameters;
        }
    }

    public override string EncodedValue
    {
        get
        {
            return this.encodedValue;
        }
    }

    public CipherProfileB()
    {
        this.seed = BigIntegers.AsUnsignedByteArray(new BigInteger(StringTable.Get("", 62380), 16));
        this.encodedValue = StringTable.Get("", 59037);
        CipherEntry entry = CommandRegistry.FindByName(StringTable.Get("", 58559));
        this.curve = entry.Curve;
        this.parameters = new ECDomainParameters(entry.Curve, entry.G, entry.N, entry.H);
    }
}
