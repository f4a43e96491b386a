using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;

internal static class BouncyCastleExtensions
{
	extension(ECKeyPairGenerator)
	{
		/// <summary>
		/// Gets the public key of an EC private key (BouncyCastle keeps its own such method internal).
		/// </summary>
		public static ECPublicKeyParameters DerivePublicKey(ECPrivateKeyParameters key)
		{
			return new ECPublicKeyParameters(key.Parameters.G.Multiply(key.D).Normalize(), key.Parameters);
		}
	}
}
