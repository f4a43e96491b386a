/*
 * Builds elliptic-curve parameter sets over prime fields, one per nested builder, each reached
 * through a single static instance. Every CreateResult override follows the same steps: it reads
 * values from StringTable by resource name and numeric id, turns them into BigIntegers with
 * CommandRegistry.Create, and builds an FpCurve from the first three. It then decodes a base point
 * on that curve and wraps the curve, point, key, small factor and decoded byte data in a
 * CipherEntry. TrialLicenseBuilder also has ResolveCode, a fixed mapping from integer codes to
 * integer results.
 */
using System.Resources;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Torsavex.Licensing;
using Org.BouncyCastle.Utilities.Encoders;


internal sealed partial class CommandRegistry
{
    internal partial class BasicLicenseBuilder : DecoderBase
    {
        /// <summary>
        /// The three BigIntegers passed to FpCurve are taken in Bouncy Castle order: field modulus,
        /// then the a and b coefficients. The same resource name and id for the modulus appear in
        /// ExtendedLicenseBuilder, so the two builders share a field but differ in coefficients and
        /// base point.
        /// </summary>
        protected override CipherEntry CreateResult()
        {
            BigInteger baseValue = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.LicenseManager.wmw", 59112));
            BigInteger left = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.wlanFreeT.wmw", 63479));
            BigInteger right = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.PublicTag.wmw", 57937));
            // The seed-like bytes are decoded from hex text and handed to CipherEntry without
            // further use here.
            byte[] data = Hex.Decode(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.syckey.qpd", 59724));
            BigInteger key = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.wlanDefaultT.wmw", 60740));
            // The factor is 1 here and in TrialLicenseBuilder, and 4 in ExtendedLicenseBuilder and
            // StandardLicenseBuilder.
            BigInteger factor = BigInteger.ValueOf(1L);
            ECCurve curve = new FpCurve(baseValue, left, right);
            // DecodePoint parses the encoded point against this curve, so a string that does not
            // encode a point on it makes the call throw instead of returning a result.
            ECPoint basePoint = curve.DecodePoint(Hex.Decode(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.LicSvr.pub", 59116)));
            return new CipherEntry(curve, basePoint, key, factor, data);
        }

        /// <summary>
        /// The single shared instance of this builder, created when the type is initialized.
        /// </summary>
        internal static readonly DecoderBase BasicInstance =
            new BasicLicenseBuilder();
    }

    internal class ExtendedLicenseBuilder : DecoderBase
    {
        /// <summary>
        /// The private constructor leaves ExtendedInstance as the only instance.
        /// </summary>
        private ExtendedLicenseBuilder()
        {
        }

        protected override CipherEntry CreateResult()
        {
            BigInteger baseValue = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.LicenseManager.wmw", 59112));
            BigInteger left = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.LicSvr.pub", 59831));
            BigInteger right = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.PublicTag.wmw", 57663));
            byte[] data = Hex.Decode(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.syckey.qpd", 57687));
            BigInteger key = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.wlanPriceT.wmw", 59855));
            // This builder and StandardLicenseBuilder take their key from the same resource name,
            // with different ids.
            BigInteger factor = BigInteger.ValueOf(4L);
            ECCurve curve = new FpCurve(baseValue, left, right);
            ECPoint basePoint = curve.DecodePoint(Hex.Decode(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.wlanSFreeT.wmw", 57787)));
            return new CipherEntry(curve, basePoint, key, factor, data);
        }

        internal static readonly DecoderBase ExtendedInstance =
            new ExtendedLicenseBuilder();
    }

    internal class TrialLicenseBuilder : DecoderBase
    {
        private TrialLicenseBuilder()
        {
        }

        protected override CipherEntry CreateResult()
        {
            // The modulus id 58415 is also used by StandardLicenseBuilder, so these two builders
            // share a field.
            BigInteger baseValue = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.LicenseManager.wmw", 58415));
            BigInteger left = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.wlanRegionT.wmw", 60590));
            BigInteger right = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.PublicTag.wmw", 63671));
            byte[] data = Hex.Decode(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.syckey.qpd", 61598));
            BigInteger key = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.wlanDefaultT.wmw", 58405));
            BigInteger factor = BigInteger.ValueOf(1L);
            ECCurve curve = new FpCurve(baseValue, left, right);
            ECPoint basePoint = curve.DecodePoint(Hex.Decode(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.LicSvr.pub", 60216)));
            return new CipherEntry(curve, basePoint, key, factor, data);
        }

        internal static readonly DecoderBase TrialInstance =
            new TrialLicenseBuilder();

        /// <summary>
        /// Selects a case by subtracting a computed constant from code, so only six consecutive
        /// codes reach the numbered cases. Any other code goes to default, which returns one of two
        /// results depending on whether the code equals a second computed constant.
        /// </summary>
        internal static int ResolveCode(int code)
        {
            int value = code;
            // The unchecked wrappers let these constant expressions wrap around in 32-bit
            // arithmetic instead of failing to compile on overflow.
            switch (value - (~unchecked(-(-(1817473467))) ^ -266773908 ^ 1672664192))
            {
                default:
                    if (value != (unchecked(-~(1726977870 ^ 1872892770)) ^ 156075160))
                    {
                        // This expression is identical to the one returned by case 1, so those
                        // paths give the same result.
                        return ~(unchecked(-~679117243) ^ -829719879 ^ -420349179);
                    }
                    return ~unchecked(-~(-(514560901) ^ -514560949));
                case 4:
                    return (unchecked(-(~~~286258572 ^ -612724639)) ^ -1219045691 ^ 2099491605);
                case 3:
                    return unchecked(-(-~(-~1104434647 ^ 1104434670)));
                case 0:
                    // Two bitwise complements cancel and the two negations cancel, so case 0
                    // returns 22.
                    return unchecked(-~~-(22));
                case 2:
                    return ~(~unchecked(-(892507300 ^ -925001422)) ^ 34665081);
                case 5:
                    return ~(unchecked(-(-(-232216756))) ^ -232216705);
                case 1:
                    return ~(unchecked(-~679117243) ^ -829719879 ^ -420349179);
            }
        }
    }

    internal class StandardLicenseBuilder : DecoderBase
    {
        /// <summary>
        /// The private constructor means StandardInstance is the only way other code reaches this
        /// builder.
        /// </summary>
        private StandardLicenseBuilder()
        {
        }

        protected override CipherEntry CreateResult()
        {
            BigInteger baseValue = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.LicenseManager.wmw", 58415));
            BigInteger left = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.LicSvr.pub", 60895));
            BigInteger right = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.PublicTag.wmw", 62062));
            byte[] data = Hex.Decode(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.syckey.qpd", 60643));
            BigInteger key = CommandRegistry.Create(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.wlanPriceT.wmw", 63361));
            // Like ExtendedLicenseBuilder, this builder takes its base point from a separate
            // resource rather than the one the factor-1 builders use.
            BigInteger factor = BigInteger.ValueOf(4L);
            ECCurve curve = new FpCurve(baseValue, left, right);
            ECPoint basePoint = curve.DecodePoint(Hex.Decode(StringTable.GetString(
                "Torsavex.Licensing.WindowsPhone.wlanFreeT.wmw", 60676)));
            return new CipherEntry(curve, basePoint, key, factor, data);
        }

        internal static readonly DecoderBase StandardInstance =
            new StandardLicenseBuilder();
    }

    internal partial class DefaultLicenseBuilder : DecoderBase
    {
        /// <summary>
        /// The private constructor limits creation to the class's own members, as with the other
        /// builders.
        /// </summary>
        private DefaultLicenseBuilder()
        {
        }
    }

}
