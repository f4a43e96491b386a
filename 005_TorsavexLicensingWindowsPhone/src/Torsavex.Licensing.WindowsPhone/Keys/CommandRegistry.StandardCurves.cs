using Org.BouncyCastle.Asn1.Sec;

/// <summary>
/// The SEC curves of the registry that have no holder of their own: their parameters come from BouncyCastle.
/// </summary>
internal sealed partial class CommandRegistry
{
	internal sealed class StandardCurve : DecoderBase
	{
		private readonly string name;

		public StandardCurve(string name)
		{
			this.name = name;
		}

		protected override CipherEntry CreateResult()
		{
			return Create(name);
		}

		internal static CipherEntry Create(string name)
		{
			var parameters = SecNamedCurves.GetByName(name);
			return new CipherEntry(parameters.Curve, parameters.G, parameters.N, parameters.H, parameters.GetSeed());
		}
	}

	internal partial class DefaultLicenseBuilder
	{
		internal static readonly DecoderBase DefaultInstance = new DefaultLicenseBuilder();

		protected override CipherEntry CreateResult()
		{
			return StandardCurve.Create("secp160k1");
		}
	}

	internal partial class EmptyDecoder
	{
		internal static readonly DecoderBase Instance = new EmptyDecoder();

		protected override CipherEntry CreateResult()
		{
			return StandardCurve.Create("sect409r1");
		}
	}

	internal static class EntryH { internal static readonly DecoderBase Instance = new StandardCurve("secp160r1"); }
	internal static class EntryI { internal static readonly DecoderBase Instance = new StandardCurve("secp160r2"); }
	internal static class EntryJ { internal static readonly DecoderBase Instance = new StandardCurve("secp192k1"); }
	internal static class EntryK { internal static readonly DecoderBase Instance = new StandardCurve("secp192r1"); }
	internal static class EntryL { internal static readonly DecoderBase Instance = new StandardCurve("secp224k1"); }
	internal static class EntryM { internal static readonly DecoderBase Instance = new StandardCurve("secp224r1"); }
	internal static class EntryN { internal static readonly DecoderBase Instance = new StandardCurve("secp256k1"); }
	internal static class EntryO { internal static readonly DecoderBase Instance = new StandardCurve("secp256r1"); }
	internal static class EntryP { internal static readonly DecoderBase Instance = new StandardCurve("secp384r1"); }
	internal static class EntryQ { internal static readonly DecoderBase Instance = new StandardCurve("secp521r1"); }
	internal static class EntryR { internal static readonly DecoderBase Instance = new StandardCurve("sect113r1"); }
	internal static class EntryS { internal static readonly DecoderBase Instance = new StandardCurve("sect113r2"); }
	internal static class EntryT { internal static readonly DecoderBase Instance = new StandardCurve("sect131r1"); }
	internal static class EntryU { internal static readonly DecoderBase Instance = new StandardCurve("sect131r2"); }
	internal static class EntryV { internal static readonly DecoderBase Instance = new StandardCurve("sect163k1"); }
	internal static class EntryW { internal static readonly DecoderBase Instance = new StandardCurve("sect163r1"); }
	internal static class EntryX { internal static readonly DecoderBase Instance = new StandardCurve("sect163r2"); }
	internal static class DecoderH { internal static readonly DecoderBase Instance = new StandardCurve("sect571k1"); }
	internal static class DecoderI { internal static readonly DecoderBase Instance = new StandardCurve("sect571r1"); }
}
