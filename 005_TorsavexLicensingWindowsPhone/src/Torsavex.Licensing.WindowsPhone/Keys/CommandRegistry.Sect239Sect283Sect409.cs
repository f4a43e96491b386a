/*
 * Supplies four binary-field elliptic curve parameter sets through BouncyCastle: one over
 * GF(2^239), two over GF(2^283) and one over GF(2^409). Each decoder overrides CreateResult to
 * build an F2mCurve from a reduction polynomial, coefficients a and b, order n and cofactor h. It
 * then decodes the base point from hex text in StringTable and packs curve, point, order, cofactor
 * and optional seed into a CipherEntry. Each class is reached through one static instance, and
 * CodeSource also holds a small integer lookup, SelectConstant.
 */
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities.Encoders;

internal sealed partial class CommandRegistry {
    internal partial class EmptyProfile : DecoderBase {
        /// <summary>
        /// Builds y^2 + xy = x^3 + ax^2 + b with a = 0 and b = 1. No seed goes with these
        /// parameters, so CipherEntry receives null for it.
        /// </summary>
        protected override CipherEntry CreateResult() {
            BigInteger first = BigInteger.Zero;
            BigInteger second = BigInteger.ValueOf(1L);
            byte[] seed = null;
            BigInteger order = CommandRegistry.Create(
                StringTable.Get("", 62840));
            BigInteger cofactor = BigInteger.ValueOf(4L);

            // The integers 239 and 158 give the trinomial reduction polynomial x^239 + x^158 + 1.
            // A cofactor of 4 means the curve holds 4·n points, with the base point generating the
            // subgroup of order n.
            ECCurve curve = new F2mCurve(239, 158, first,
                second, order,
                cofactor);

            // DecodePoint reads a point encoding whose first byte marks compressed or uncompressed
            // form, and throws if the bytes give no point on this curve, so a bad table entry
            // fails here.
            ECPoint basePoint = curve
                .DecodePoint(
                    Hex.Decode(
                        StringTable.Get("",
                            61684)));

            return new CipherEntry(curve,
                basePoint,
                order, cofactor, seed);
        }

        /// <summary>
        /// Sole instance of this profile.
        /// </summary>
        internal static readonly DecoderBase FirstInstance =
            new CommandRegistry.EmptyProfile();
    }

    internal class SecondDecoder : DecoderBase {
        /// <summary>
        /// Private, so SecondInstance is the only object of this class.
        /// </summary>
        private SecondDecoder() {
        }

        protected override CipherEntry CreateResult() {
            BigInteger first = BigInteger.Zero;
            BigInteger second = BigInteger.ValueOf(1L);
            byte[] seed = null;
            BigInteger order = CommandRegistry.Create(
                StringTable.Get("", 61905));
            BigInteger cofactor = BigInteger.ValueOf(4L);

            // Four integers select the pentanomial x^283 + x^12 + x^7 + x^5 + 1 instead of a
            // trinomial.
            ECCurve curve = new F2mCurve(283, 5, 7, 12, first,
                second, order,
                cofactor);

            ECPoint basePoint = curve
                .DecodePoint(
                    Hex.Decode(
                        StringTable.Get("",
                            60406)));

            return new CipherEntry(curve,
                basePoint,
                order, cofactor, seed);
        }

        internal static readonly DecoderBase SecondInstance =
            new CommandRegistry.SecondDecoder();
    }

    internal class ThirdDecoder : DecoderBase {
        private ThirdDecoder() {
        }

        protected override CipherEntry CreateResult() {
            // Unlike the other sets, a = 1, b comes from table text, a seed is attached and the
            // cofactor is 2, on the same field polynomial as SecondDecoder.
            BigInteger first = BigInteger.ValueOf(1L);
            BigInteger second = CommandRegistry.Create(
                StringTable.Get("", 60789));
            // The seed bytes are handed to CipherEntry together with the curve values.
            byte[] seed =
                Hex.Decode(
                    StringTable.Get("", 62913));
            BigInteger order = CommandRegistry.Create(
                StringTable.Get("", 61084));
            BigInteger cofactor = BigInteger.ValueOf(2L);

            ECCurve curve = new F2mCurve(283, 5, 7, 12, first,
                second, order,
                cofactor);

            ECPoint basePoint = curve
                .DecodePoint(
                    Hex.Decode(
                        StringTable.Get("",
                            57689)));

            return new CipherEntry(curve,
                basePoint,
                order, cofactor, seed);
        }

        internal static readonly DecoderBase ThirdInstance =
            new CommandRegistry.ThirdDecoder();
    }

    internal class CodeSource : DecoderBase {
        private CodeSource() {
        }

        protected override CipherEntry CreateResult() {
            BigInteger first = BigInteger.Zero;
            BigInteger second = BigInteger.ValueOf(1L);
            byte[] seed = null;
            BigInteger order = CommandRegistry.Create(
                StringTable.Get("", 59827));
            BigInteger cofactor = BigInteger.ValueOf(4L);

            // Trinomial x^409 + x^87 + 1, with a = 0, b = 1 and cofactor 4, as in the 239-bit set.
            ECCurve curve = new F2mCurve(409, 87, first,
                second, order,
                cofactor);

            ECPoint basePoint = curve
                .DecodePoint(
                    Hex.Decode(
                        StringTable.Get("",
                            60727)));

            return new CipherEntry(curve,
                basePoint,
                order, cofactor, seed);
        }

        internal static readonly DecoderBase FourthInstance =
            new CommandRegistry.CodeSource();

        /// <summary>
        /// Maps an integer to a fixed integer. It performs no curve work and keeps no state.
        /// </summary>
        internal static int SelectConstant(int a) {
            int value = a;

            // Subtracts a constant offset from the argument and switches on the difference.
            // Differences 0, 2, 3, 4, 6, 7, 9, 10 and 13 to 18 each return their own constant
            // expression.
            switch ( value - ~~~(~-(619104684 ^ 2121649721) ^ -1519585218) )
            {
                case 0:
                    return ~~(-1037391186 ^ -1037391198);
                case 2:
                    return -(2117049467 ^ -2117049457);
                case 3:
                    return -~(1155938762 ^ -931529289 ^ 204213292) ^ 2135701414;
                case 4:
                    return ~(-(-~(-18)));
                case 6:
                    return 1437979422 ^ 579455483 ^ -2000427754;
                case 7:
                    return -(-(-111601101 ^ 721313293)) ^ 744012742;
                case 9:
                    return -(923818253 ^ 1321081665 ^ -1766210055) ^ 283670601;
                case 10:
                    return -(-1554057442 ^ -1554057451);
                case 13:
                    return -(-(~(897657704 ^ 1852522398 ^ 2129728105) ^ 622528161));
                case 14:
                    return -(727203741 ^ 889141682) ^ -263407925 ^ -269766425;
                case 15:
                    return -(~(-1459365075 ^ 1598147695) ^ 1232018871 ^ 1087567117);

                case 16:
                    return -~(-557338334 ^ -557338331);

                case 17:
                    return -(~-~-70769311 ^ 70769304);
                case 18:
                    return -1572902526 ^ -442400048 ^ 574911223 ^
                           1572389776 ^ -945969679;
                // Every other difference goes here, including the gaps 1, 5, 8, 11 and 12 and any
                // value below 0 or above 18.
                default:
                    return ~(-1962921838 ^ -2048251653 ^
                                -384987970) ^ -404253481;
            }
        }
    }

    internal partial class EmptyDecoder : DecoderBase {
        /// <summary>
        /// Private, so only code inside EmptyDecoder can create it.
        /// </summary>
        private EmptyDecoder() {
        }
    }
}
