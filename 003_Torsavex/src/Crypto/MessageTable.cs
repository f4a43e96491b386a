internal abstract class MessageTable {
    protected MessageTable() {
    }
    public static readonly EncodedText Message01 = new EncodedText(StringResources.LookupString(18090));
    public static readonly EncodedText Message02 = new EncodedText(StringResources.LookupString(18053));
    public static readonly EncodedText Message03 = new EncodedText(StringResources.LookupString(18066));
    public static readonly EncodedText Message04 = new EncodedText(StringResources.LookupString(18031));
}
