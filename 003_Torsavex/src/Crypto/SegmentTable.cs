internal sealed class SegmentTable {
    public static readonly EncodedText BaseSegment;
    public static readonly EncodedText SegmentC;
    public static readonly EncodedText SegmentD;
    public static readonly EncodedText SegmentE;
    public static readonly EncodedText SegmentF;
    public static readonly EncodedText SegmentG;
    public static readonly EncodedText SegmentH;
    public static readonly EncodedText SegmentI;
    public static readonly EncodedText SegmentJ;
    public static readonly EncodedText SegmentK;
    public static readonly EncodedText SegmentL;
    public static readonly EncodedText SegmentM;
    public static readonly EncodedText SegmentN;
    public static readonly EncodedText SegmentO;
    public static readonly EncodedText SegmentP;
    public static readonly EncodedText SegmentQ;
    public static readonly EncodedText SegmentR;
    public static readonly EncodedText SegmentS;
    public static readonly EncodedText SegmentT;
    public static readonly EncodedText SegmentU;
    public static readonly EncodedText SegmentV;
    public static readonly EncodedText SegmentW;
    public static readonly EncodedText SegmentX;
    public static readonly EncodedText SegmentY;
    public static readonly EncodedText SegmentZ;
    public static readonly EncodedText TailSegmentA;
    public static readonly EncodedText TailSegmentB;
    public static readonly EncodedText TailSegmentC;

    private SegmentTable() {
    }

    static SegmentTable() {
        BaseSegment = new EncodedText(StringResources.LookupString(28328));
        SegmentC = Extend(BaseSegment, 28293);
        SegmentD = Extend(BaseSegment, 28288);
        SegmentE = Extend(BaseSegment, 28351);
        SegmentF = Extend(BaseSegment, 28346);
        SegmentG = Extend(SegmentF, 1426);
        SegmentH = Extend(SegmentF, 1503);
        SegmentI = Extend(SegmentF, 1497);
        SegmentJ = Extend(BaseSegment, 28308);
        SegmentK = Extend(SegmentJ, 1429);
        SegmentL = Extend(SegmentJ, 1426);
        SegmentM = Extend(BaseSegment, 28299);
        SegmentN = Extend(SegmentM, 1429);
        SegmentO = Extend(SegmentN, 1429);
        SegmentP = Extend(SegmentO, 1429);
        SegmentQ = Extend(SegmentO, 1426);
        SegmentR = Extend(SegmentO, 1503);
        SegmentS = Extend(SegmentO, 1497);
        SegmentT = Extend(SegmentO, 1500);
        SegmentU = Extend(SegmentO, 1456);
        SegmentV = Extend(SegmentO, 1466);
        SegmentW = Extend(SegmentO, 1469);
        SegmentX = Extend(SegmentO, 1439);
        SegmentY = Extend(SegmentO, 1436);
        SegmentZ = Extend(SegmentO, 1432);
        TailSegmentA = Extend(SegmentO, 1308);
        TailSegmentB = Extend(SegmentO, 1304);
        TailSegmentC = Extend(SegmentO, 1252);
    }

    private static EncodedText Extend(EncodedText prefix, int resourceId) {
        return new EncodedText(string.Concat((object)prefix, (object)StringResources.LookupString(resourceId)));
    }
}
