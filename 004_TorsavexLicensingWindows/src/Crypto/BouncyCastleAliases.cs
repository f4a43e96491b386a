// The BouncyCastle.Cryptography 2.7.0 type the embedded crypto tables use.
global using DerObjectIdentifier = Org.BouncyCastle.Asn1.DerObjectIdentifier;
