/// <summary>
/// Holds twenty-one ASN.1 object identifiers as shared static constants, each built during type
/// initialization by passing a string and a number to StringDecoder.Decrypt and wrapping the
/// returned text in a BouncyCastle DerObjectIdentifier. Callers read the fields through the class
/// name, since none of the shown members needs an instance; the abstract modifier and protected
/// constructor let only derived classes create one.
/// </summary>
internal abstract class KeyTable2 {
    /// <summary>
    /// Static field initializers run in declaration order the first time the type is touched, so
    /// KeyEntry01 is built first; if Decrypt throws, or returns text that the DerObjectIdentifier
    /// constructor rejects as an identifier, the failure surfaces as a TypeInitializationException
    /// and every field of this class stays unreadable for the rest of the process.
    /// </summary>
    public static readonly DerObjectIdentifier KeyEntry01 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            61225
            )
        );
    /// <summary>
    /// Because the field is readonly, only the type initializer assigns it, so after first access
    /// every caller shares the same DerObjectIdentifier instance for this entry.
    /// </summary>
    public static readonly DerObjectIdentifier KeyEntry02 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            58454
            )
        );
    public static readonly DerObjectIdentifier KeyEntry03 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            59363
            )
        );
    public static readonly DerObjectIdentifier KeyEntry04 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            60535
            )
        );
    public static readonly DerObjectIdentifier KeyEntry05 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            60349
            )
        );
    public static readonly DerObjectIdentifier KeyEntry06 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            62414
            )
        );
    public static readonly DerObjectIdentifier KeyEntry07 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            57768
            )
        );
    public static readonly DerObjectIdentifier KeyEntry08 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            62393
            )
        );
    public static readonly DerObjectIdentifier KeyEntry09 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            59245
            )
        );
    public static readonly DerObjectIdentifier KeyEntry10 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            62666
            )
        );
    public static readonly DerObjectIdentifier KeyEntry11 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            57969
            )
        );
    public static readonly DerObjectIdentifier KeyEntry12 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            63557
            )
        );
    public static readonly DerObjectIdentifier KeyEntry13 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            62874
            )
        );
    public static readonly DerObjectIdentifier KeyEntry14 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            59087
            )
        );
    public static readonly DerObjectIdentifier KeyEntry15 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            60440
            )
        );
    public static readonly DerObjectIdentifier KeyEntry16 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            60912
            )
        );
    public static readonly DerObjectIdentifier KeyEntry17 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            61403
            )
        );
    public static readonly DerObjectIdentifier KeyEntry18 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            57942
            )
        );
    public static readonly DerObjectIdentifier KeyEntry19 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            61434
            )
        );
    public static readonly DerObjectIdentifier KeyEntry20 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            57942
            )
        );
    public static readonly DerObjectIdentifier KeyEntry21 = new DerObjectIdentifier(
        StringDecoder.Decrypt(
            "",
            61434
            )
        );
    /// <summary>
    /// No instance state exists, so a derived constructor only chains to this empty body and gains
    /// no setup; outside code cannot call new KeyTable2() because the class is abstract.
    /// </summary>
    protected KeyTable2(  ) {
    }
}
