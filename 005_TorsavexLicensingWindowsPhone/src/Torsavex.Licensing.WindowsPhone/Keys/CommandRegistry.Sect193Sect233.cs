/*
 * Defines four elliptic-curve profiles over binary fields. Each one overrides CreateResult to
 * build a CipherEntry from hex text. CommandRegistry.Create turns the coefficients and order into
 * unsigned big integers, the seed stays as raw bytes, and the base point is decoded against the
 * curve just built. Each profile exposes one static instance, which CommandRegistry's static
 * constructor registers under a name and an identifier. The first two profiles share a field of
 * degree 193 and the last two a field of degree 233.
 */
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities.Encoders;

internal sealed partial class CommandRegistry
{
    internal partial class PrimaryProfile : DecoderBase
    {
        protected override CipherEntry CreateResult() {
            BigInteger curveA = CommandRegistry.Create(StringTable.Get("", 59787));
            BigInteger curveB = CommandRegistry.Create(StringTable.Get("", 58130));
            byte[] seed = Hex.Decode(StringTable.Get("", 63404));
            BigInteger order = CommandRegistry.Create(StringTable.Get("", 62594));
            BigInteger cofactor = BigInteger.ValueOf(2L);
            // F2mCurve's constructor takes 193 as the field degree m and 15 as the middle exponent
            // k of the reduction trinomial x^193 + x^15 + 1. The order and cofactor are stored on
            // the curve as well.
            ECCurve curve = new F2mCurve(193, 15, curveA, curveB, order, cofactor);
            // The point can only be decoded after the curve exists, because DecodePoint reads the
            // bytes as field elements of this particular curve.
            ECPoint basePoint = curve.DecodePoint(Hex.Decode(StringTable.Get("", 60483)));
            return new CipherEntry(curve, basePoint, order, cofactor, seed);
        }

        /// <summary>
        /// This instance is created once during type initialization, and it is the object
        /// CommandRegistry registers for this profile.
        /// </summary>
        internal static readonly DecoderBase PrimaryInstance = new CommandRegistry.PrimaryProfile();
    }

    internal class SecondaryProfile : DecoderBase
    {
        /// <summary>
        /// The private constructor makes SecondaryInstance the only instance outside this class.
        /// </summary>
        private SecondaryProfile() {
        }

        protected override CipherEntry CreateResult() {
            BigInteger curveA = CommandRegistry.Create(StringTable.Get("", 63456));
            BigInteger curveB = CommandRegistry.Create(StringTable.Get("", 57944));
            byte[] seed = Hex.Decode(StringTable.Get("", 60943));
            BigInteger order = CommandRegistry.Create(StringTable.Get("", 58007));
            BigInteger cofactor = BigInteger.ValueOf(2L);
            ECCurve curve = new F2mCurve(193, 15, curveA, curveB, order, cofactor);
            ECPoint basePoint = curve.DecodePoint(Hex.Decode(StringTable.Get("", 62457)));
            return new CipherEntry(curve, basePoint, order, cofactor, seed);
        }

        internal static readonly DecoderBase SecondaryInstance = new CommandRegistry.SecondaryProfile();
    }

    internal class TertiaryProfile : DecoderBase
    {
        private TertiaryProfile() {
        }

        protected override CipherEntry CreateResult() {
            // Here the coefficients a = 0 and b = 1 are fixed in code rather than read from text.
            // The seed is null, so anything reading CipherEntry must handle a missing seed.
            BigInteger curveA = BigInteger.Zero;
            BigInteger curveB = BigInteger.ValueOf(1L);
            byte[] seed = null;
            BigInteger order = CommandRegistry.Create(StringTable.Get("", 58957));
            BigInteger cofactor = BigInteger.ValueOf(4L);
            // The field has degree 233 with trinomial term 74, that is x^233 + x^74 + 1, the same
            // as QuaternaryProfile, but the cofactor here is 4 instead of 2.
            ECCurve curve = new F2mCurve(233, 74, curveA, curveB, order, cofactor);
            ECPoint basePoint = curve.DecodePoint(Hex.Decode(StringTable.Get("", 60049)));
            return new CipherEntry(curve, basePoint, order, cofactor, seed);
        }

        internal static readonly DecoderBase TertiaryInstance = new CommandRegistry.TertiaryProfile();
    }

    internal class QuaternaryProfile : DecoderBase
    {
        private QuaternaryProfile() {
        }

        protected override CipherEntry CreateResult() {
            BigInteger curveA = BigInteger.ValueOf(1L);
            BigInteger curveB = CommandRegistry.Create(StringTable.Get("", 63264));
            byte[] seed = Hex.Decode(StringTable.Get("", 60705));
            BigInteger order = CommandRegistry.Create(StringTable.Get("", 60693));
            BigInteger cofactor = BigInteger.ValueOf(2L);
            ECCurve curve = new F2mCurve(233, 74, curveA, curveB, order, cofactor);
            ECPoint basePoint = curve.DecodePoint(Hex.Decode(StringTable.Get("", 59415)));
            return new CipherEntry(curve, basePoint, order, cofactor, seed);
        }

        internal static readonly DecoderBase QuaternaryInstance = new CommandRegistry.QuaternaryProfile();
    }

    internal partial class EmptyProfile : DecoderBase
    {
        private EmptyProfile() {
        }
    }
}
