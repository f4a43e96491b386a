/*
 * Picks which fixed-curve EcdsaKey class to instantiate, either from a requested key size or from
 * the byte length of a public or private key. Each call returns a new instance. The arrays are
 * read only for their Length, and an input that matches no case throws ArgumentException.
 */
using System;
using Torsavex.Licensing;

internal static class CurveFactory {
    public static EcdsaKey Create(ECDsaKeySize keySize) {
        switch (keySize) {
            case ECDsaKeySize.KeySize112bit:
                return new Ecdsa112Key();
            case ECDsaKeySize.KeySize192bit:
                return new Ecdsa192Key();
            case ECDsaKeySize.KeySize256bit:
                return new Ecdsa256Key();
            case ECDsaKeySize.KeySize384bit:
                return new Ecdsa384Key();
            case ECDsaKeySize.KeySize521bit:
                return new Ecdsa521Key();
        }
        // Reached only when keySize matches none of the five cases, such as a value cast from an
        // unlisted integer.
        throw new ArgumentException(StringResources.LookupString(15270));
    }

    public static EcdsaKey Create(byte[] publicKey) {
        // Each curve accepts two lengths here, except the largest, which accepts 130 through 133;
        // for example, a 65-byte key yields Ecdsa256Key.
        var l = publicKey.Length;
        if (l == 28 || l == 29)
            return new Ecdsa112Key();
        else if (l == 48 || l == 49)
            return new Ecdsa192Key();
        else if (l == 64 || l == 65)
            return new Ecdsa256Key();
        else if (l == 96 || l == 97)
            return new Ecdsa384Key();
        else if (l >= 130 && l <= 133)
            return new Ecdsa521Key();

        throw new ArgumentException(StringResources.LookupString(15294));
    }

    public static EcdsaKey CreateFromPrivateKey(byte[] privateKey) {
        // Works like Create(byte[]) but with private-key lengths, which overlap it: 48 bytes means
        // Ecdsa384Key here but Ecdsa192Key there, so the two methods are not interchangeable.
        var l = privateKey.Length;
        if (l == 14)
            return new Ecdsa112Key();
        else if (l == 24 || l == 25)
            return new Ecdsa192Key();
        else if (l == 32 || l == 33)
            return new Ecdsa256Key();
        else if (l == 48 || l == 49)
            return new Ecdsa384Key();
        else if (l == 65 || l == 66)
            return new Ecdsa521Key();

        throw new ArgumentException(StringResources.LookupString(15263));
    }
}
