internal abstract class KeyTable2 {
    public static readonly TextFragment KeyEntry01 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            61225
            )
        );
    public static readonly TextFragment KeyEntry02 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            58454
            )
        );
    public static readonly TextFragment KeyEntry03 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            59363
            )
        );
    public static readonly TextFragment KeyEntry04 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            60535
            )
        );
    public static readonly TextFragment KeyEntry05 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            60349
            )
        );
    public static readonly TextFragment KeyEntry06 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            62414
            )
        );
    public static readonly TextFragment KeyEntry07 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            57768
            )
        );
    public static readonly TextFragment KeyEntry08 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            62393
            )
        );
    public static readonly TextFragment KeyEntry09 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            59245
            )
        );
    public static readonly TextFragment KeyEntry10 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            62666
            )
        );
    public static readonly TextFragment KeyEntry11 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            57969
            )
        );
    public static readonly TextFragment KeyEntry12 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            63557
            )
        );
    public static readonly TextFragment KeyEntry13 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            62874
            )
        );
    public static readonly TextFragment KeyEntry14 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            59087
            )
        );
    public static readonly TextFragment KeyEntry15 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            60440
            )
        );
    public static readonly TextFragment KeyEntry16 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            60912
            )
        );
    public static readonly TextFragment KeyEntry17 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            61403
            )
        );
    public static readonly TextFragment KeyEntry18 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            57942
            )
        );
    public static readonly TextFragment KeyEntry19 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            61434
            )
        );
    public static readonly TextFragment KeyEntry20 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            57942
            )
        );
    public static readonly TextFragment KeyEntry21 = new TextFragment(
        StringDecoder.Decrypt(
            "",
            61434
            )
        );
    protected KeyTable2(  ) {
    }
}
