// The crypto types of this part, over BouncyCastle.Cryptography.
global using DerObjectIdentifier = Org.BouncyCastle.Asn1.DerObjectIdentifier;
global using PemWriter = Org.BouncyCastle.OpenSsl.PemWriter;

using System;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Security;

/// <summary>The parameters of a named curve: curve, base point, order, cofactor and seed.</summary>
internal sealed class CipherEntry : X9ECParameters
{
    public CipherEntry(ECCurve curve, ECPoint g, BigInteger n, BigInteger h, byte[] seed)
        : base(curve, new X9ECPoint(g, false), n, h, seed)
    {
    }
}

/// <summary>Builds the parameters of a named curve once, when they are first asked for.</summary>
internal abstract class DecoderBase
{
    private CipherEntry entry;

    public CipherEntry Entry
    {
        get
        {
            lock (this)
            {
                return entry ?? (entry = CreateResult());
            }
        }
    }

    protected abstract CipherEntry CreateResult();
}

/// <summary>The object identifiers of the SEC curves.</summary>
internal static class LicenseKeys
{
    public static readonly DerObjectIdentifier AltKeyR = SecObjectIdentifiers.SecT163k1;
    public static readonly DerObjectIdentifier AltKeyS = SecObjectIdentifiers.SecT163r1;
    public static readonly DerObjectIdentifier AltKeyT = SecObjectIdentifiers.SecT239k1;
    public static readonly DerObjectIdentifier AltKeyU = SecObjectIdentifiers.SecT113r1;
    public static readonly DerObjectIdentifier AltKeyV = SecObjectIdentifiers.SecT113r2;
    public static readonly DerObjectIdentifier AltKeyW = SecObjectIdentifiers.SecP112r1;
    public static readonly DerObjectIdentifier AltKeyX = SecObjectIdentifiers.SecP112r2;
    public static readonly DerObjectIdentifier AltKeyY = SecObjectIdentifiers.SecP160r1;
    public static readonly DerObjectIdentifier AltKeyZ = SecObjectIdentifiers.SecP160k1;
    public static readonly DerObjectIdentifier KeyA = SecObjectIdentifiers.SecP256k1;
    public static readonly DerObjectIdentifier KeyB = SecObjectIdentifiers.SecT163r2;
    public static readonly DerObjectIdentifier KeyC = SecObjectIdentifiers.SecT283k1;
    public static readonly DerObjectIdentifier KeyD = SecObjectIdentifiers.SecT283r1;
    public static readonly DerObjectIdentifier KeyE = SecObjectIdentifiers.SecT131r1;
    public static readonly DerObjectIdentifier KeyF = SecObjectIdentifiers.SecT131r2;
    public static readonly DerObjectIdentifier KeyG = SecObjectIdentifiers.SecT193r1;
    public static readonly DerObjectIdentifier KeyH = SecObjectIdentifiers.SecT193r2;
    public static readonly DerObjectIdentifier KeyI = SecObjectIdentifiers.SecT233k1;
    public static readonly DerObjectIdentifier KeyJ = SecObjectIdentifiers.SecT233r1;
    public static readonly DerObjectIdentifier KeyK = SecObjectIdentifiers.SecP128r1;
    public static readonly DerObjectIdentifier KeyL = SecObjectIdentifiers.SecP128r2;
    public static readonly DerObjectIdentifier KeyM = SecObjectIdentifiers.SecP160r2;
    public static readonly DerObjectIdentifier KeyN = SecObjectIdentifiers.SecP192k1;
    public static readonly DerObjectIdentifier KeyO = SecObjectIdentifiers.SecP224k1;
    public static readonly DerObjectIdentifier KeyP = SecObjectIdentifiers.SecP224r1;
    public static readonly DerObjectIdentifier KeyQ = SecObjectIdentifiers.SecP384r1;
    public static readonly DerObjectIdentifier KeyR = SecObjectIdentifiers.SecP521r1;
    public static readonly DerObjectIdentifier KeyS = SecObjectIdentifiers.SecT409k1;
    public static readonly DerObjectIdentifier KeyT = SecObjectIdentifiers.SecT409r1;
    public static readonly DerObjectIdentifier KeyU = SecObjectIdentifiers.SecT571k1;
    public static readonly DerObjectIdentifier KeyV = SecObjectIdentifiers.SecT571r1;
    public static readonly DerObjectIdentifier KeyW = SecObjectIdentifiers.SecP192r1;
    public static readonly DerObjectIdentifier KeyX = SecObjectIdentifiers.SecP256r1;
}

/// <summary>The object identifiers of the CryptoPro GOST R 34.10-2001 parameter sets.</summary>
internal static class KeyNames
{
    public static readonly DerObjectIdentifier First = CryptoProObjectIdentifiers.GostR3410x2001CryptoProA;
    public static readonly DerObjectIdentifier Second = CryptoProObjectIdentifiers.GostR3410x2001CryptoProB;
    public static readonly DerObjectIdentifier Third = CryptoProObjectIdentifiers.GostR3410x2001CryptoProC;
    public static readonly DerObjectIdentifier Fourth = CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchA;
    public static readonly DerObjectIdentifier Fifth = CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchB;
}

/// <summary>
/// A source of random bytes. BouncyCastle draws through the span overload, so it is routed to the array overload
/// that subclasses override.
/// </summary>
internal class RandomBytesSource : SecureRandom
{
    public override void NextBytes(Span<byte> buffer)
    {
        var bytes = new byte[buffer.Length];
        NextBytes(bytes);
        bytes.CopyTo(buffer);
    }
}

/// <summary>A generated key pair, each key in Base32.</summary>
internal struct GeneratedKeyPair
{
    internal string privateKey;

    internal string publicKey;

    public string PublicKey
    {
        get { return publicKey; }
    }

    public string PrivateKey
    {
        get { return privateKey; }
    }
}

/// <summary>
/// The settings of a key profile: the seed of its fixed k, its curve, its domain and its r tag.
/// </summary>
internal abstract class CryptoSettingsBase
{
    public abstract byte[] Seed { get; }

    public abstract ECCurve Curve { get; }

    public abstract ECDomainParameters Parameters { get; }

    public abstract string EncodedValue { get; }
}
