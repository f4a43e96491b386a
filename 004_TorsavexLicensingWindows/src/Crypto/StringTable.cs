internal sealed class StringTable
{
    public static readonly DerObjectIdentifier RootText;

    public static readonly DerObjectIdentifier PartK;

    public static readonly DerObjectIdentifier PartL;

    public static readonly DerObjectIdentifier PartM;

    public static readonly DerObjectIdentifier PartN;

    public static readonly DerObjectIdentifier PartO;

    public static readonly DerObjectIdentifier PartP;

    public static readonly DerObjectIdentifier PartQ;

    public static readonly DerObjectIdentifier PartR;

    public static readonly DerObjectIdentifier PartS;

    public static readonly DerObjectIdentifier PartT;

    public static readonly DerObjectIdentifier PartU;

    public static readonly DerObjectIdentifier PartV;

    public static readonly DerObjectIdentifier PartW;

    public static readonly DerObjectIdentifier PartX;

    public static readonly DerObjectIdentifier PartY;

    public static readonly DerObjectIdentifier PartZ;

    public static readonly DerObjectIdentifier ExtraA;

    public static readonly DerObjectIdentifier ExtraB;

    public static readonly DerObjectIdentifier ExtraC;

    public static readonly DerObjectIdentifier ExtraD;

    public static readonly DerObjectIdentifier ExtraE;

    public static readonly DerObjectIdentifier ExtraF;

    public static readonly DerObjectIdentifier ExtraG;

    public static readonly DerObjectIdentifier ExtraH;

    public static readonly DerObjectIdentifier ExtraI;

    public static readonly DerObjectIdentifier ExtraJ;

    public static readonly DerObjectIdentifier ExtraK;

    private StringTable()
    {
    }

    static StringTable()
    {
        RootText = new DerObjectIdentifier(StringDecoder.Decrypt("", 60261));
        PartK = new DerObjectIdentifier(string.Concat(RootText, StringDecoder.Decrypt("", 58440)));
        PartL = new DerObjectIdentifier(string.Concat(RootText, StringDecoder.Decrypt("", 61524)));
        PartM = new DerObjectIdentifier(string.Concat(RootText, StringDecoder.Decrypt("", 62901)));
        PartN = new DerObjectIdentifier(string.Concat(RootText, StringDecoder.Decrypt("", 59327)));
        PartO = new DerObjectIdentifier(string.Concat(PartN, StringDecoder.Decrypt("", 62840)));
        PartP = new DerObjectIdentifier(string.Concat(PartN, StringDecoder.Decrypt("", 57560)));
        PartQ = new DerObjectIdentifier(string.Concat(PartN, StringDecoder.Decrypt("", 59461)));
        PartR = new DerObjectIdentifier(string.Concat(RootText, StringDecoder.Decrypt("", 58764)));
        PartS = new DerObjectIdentifier(string.Concat(PartR, StringDecoder.Decrypt("", 61087)));
        PartT = new DerObjectIdentifier(string.Concat(PartR, StringDecoder.Decrypt("", 62840)));
        PartU = new DerObjectIdentifier(string.Concat(RootText, StringDecoder.Decrypt("", 63578)));
        PartV = new DerObjectIdentifier(string.Concat(PartU, StringDecoder.Decrypt("", 61087)));
        PartW = new DerObjectIdentifier(string.Concat(PartV, StringDecoder.Decrypt("", 61087)));
        PartX = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 61087)));
        PartY = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 62840)));
        PartZ = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 57560)));
        ExtraA = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 59461)));
        ExtraB = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 63503)));
        ExtraC = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 61789)));
        ExtraD = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 63734)));
        ExtraE = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 63271)));
        ExtraF = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 60210)));
        ExtraG = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 60856)));
        ExtraH = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 63028)));
        ExtraI = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 62003)));
        ExtraJ = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 60964)));
        ExtraK = new DerObjectIdentifier(string.Concat(PartW, StringDecoder.Decrypt("", 62692)));
    }
}
