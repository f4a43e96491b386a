internal sealed class StringTable
{
    public static readonly TextFragment RootText;

    public static readonly TextFragment PartK;

    public static readonly TextFragment PartL;

    public static readonly TextFragment PartM;

    public static readonly TextFragment PartN;

    public static readonly TextFragment PartO;

    public static readonly TextFragment PartP;

    public static readonly TextFragment PartQ;

    public static readonly TextFragment PartR;

    public static readonly TextFragment PartS;

    public static readonly TextFragment PartT;

    public static readonly TextFragment PartU;

    public static readonly TextFragment PartV;

    public static readonly TextFragment PartW;

    public static readonly TextFragment PartX;

    public static readonly TextFragment PartY;

    public static readonly TextFragment PartZ;

    public static readonly TextFragment ExtraA;

    public static readonly TextFragment ExtraB;

    public static readonly TextFragment ExtraC;

    public static readonly TextFragment ExtraD;

    public static readonly TextFragment ExtraE;

    public static readonly TextFragment ExtraF;

    public static readonly TextFragment ExtraG;

    public static readonly TextFragment ExtraH;

    public static readonly TextFragment ExtraI;

    public static readonly TextFragment ExtraJ;

    public static readonly TextFragment ExtraK;

    private StringTable()
    {
    }

    static StringTable()
    {
        RootText = new TextFragment(StringDecoder.Decrypt("", 60261));
        PartK = new TextFragment(string.Concat(RootText, StringDecoder.Decrypt("", 58440)));
        PartL = new TextFragment(string.Concat(RootText, StringDecoder.Decrypt("", 61524)));
        PartM = new TextFragment(string.Concat(RootText, StringDecoder.Decrypt("", 62901)));
        PartN = new TextFragment(string.Concat(RootText, StringDecoder.Decrypt("", 59327)));
        PartO = new TextFragment(string.Concat(PartN, StringDecoder.Decrypt("", 62840)));
        PartP = new TextFragment(string.Concat(PartN, StringDecoder.Decrypt("", 57560)));
        PartQ = new TextFragment(string.Concat(PartN, StringDecoder.Decrypt("", 59461)));
        PartR = new TextFragment(string.Concat(RootText, StringDecoder.Decrypt("", 58764)));
        PartS = new TextFragment(string.Concat(PartR, StringDecoder.Decrypt("", 61087)));
        PartT = new TextFragment(string.Concat(PartR, StringDecoder.Decrypt("", 62840)));
        PartU = new TextFragment(string.Concat(RootText, StringDecoder.Decrypt("", 63578)));
        PartV = new TextFragment(string.Concat(PartU, StringDecoder.Decrypt("", 61087)));
        PartW = new TextFragment(string.Concat(PartV, StringDecoder.Decrypt("", 61087)));
        PartX = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 61087)));
        PartY = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 62840)));
        PartZ = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 57560)));
        ExtraA = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 59461)));
        ExtraB = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 63503)));
        ExtraC = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 61789)));
        ExtraD = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 63734)));
        ExtraE = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 63271)));
        ExtraF = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 60210)));
        ExtraG = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 60856)));
        ExtraH = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 63028)));
        ExtraI = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 62003)));
        ExtraJ = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 60964)));
        ExtraK = new TextFragment(string.Concat(PartW, StringDecoder.Decrypt("", 62692)));
    }
}
