// The embedded crypto library's renamed types, mapped onto BouncyCastle.Cryptography 2.7.0.
global using TextFragment = Org.BouncyCastle.Asn1.DerObjectIdentifier;
