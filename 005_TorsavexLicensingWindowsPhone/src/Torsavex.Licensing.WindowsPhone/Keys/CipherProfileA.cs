using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;

sealed class CipherProfileA : CryptoSettingsBase
{
	byte[] seed;
	public override byte[] Seed => this.seed;

	ECCurve curve;
	public override ECCurve Curve => this.curve;

	ECDomainParameters parameters;
	public override ECDomainParameters Parameters => this.parameters;

	string encodedValue;
	public override string EncodedValue => this.encodedValue;

    public CipherProfileA()
    {
        this.seed = BigIntegers.AsUnsignedByteArray(new BigInteger(StringTable.Get("BgIAAACkAABSU0ExAAgAAAEAAQA" + "FM8IFiu44nO9jmM03rHH57r0SP9B" + "V0dFMKhryDNTk1W9/595yI0gBCe" + "VIIWjISHGumPocZoQoXh68gzsZX" + "+v/ClwYAotiXaL/EIQyRwSEW2P/" + "J+rZVWadtCzT+KvN06FOXWLuW2" + "8S7dPtKqoT0dFMKhryDNTk1W9/5" + "95yI0gBCeYCQ==", 61411), 16));
        this.encodedValue = StringTable.Get("AQAB", 60001);
        CipherEntry entry = CommandRegistry.FindByName(StringTable.Get("", 57965));
        this.curve = entry.Curve;
        this.parameters = new ECDomainParameters(entry.Curve, entry.G, entry.N, entry.H);
    }
}
