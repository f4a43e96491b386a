internal sealed class FragmentTable
{
    public static readonly Handler FragmentC;
    public static readonly Handler FragmentD;
    public static readonly Handler FragmentE;
    public static readonly Handler FragmentF;
    public static readonly Handler FragmentG;
    public static readonly Handler FragmentH;
    public static readonly Handler FragmentI;
    public static readonly Handler FragmentJ;
    public static readonly Handler FragmentK;
    public static readonly Handler FragmentL;
    public static readonly Handler FragmentM;
    public static readonly Handler FragmentN;
    public static readonly Handler FragmentO;
    public static readonly Handler FragmentP;
    public static readonly Handler FragmentQ;
    public static readonly Handler FragmentR;
    public static readonly Handler FragmentS;
    public static readonly Handler FragmentT;
    public static readonly Handler FragmentU;
    public static readonly Handler FragmentV;
    public static readonly Handler FragmentW;
    public static readonly Handler FragmentX;
    public static readonly Handler FragmentY;
    public static readonly Handler FragmentZ;
    public static readonly Handler SecondFragmentA;
    public static readonly Handler SecondFragmentB;
    public static readonly Handler SecondFragmentC;
    public static readonly Handler SecondFragmentD;
    public static readonly Handler SecondFragmentE;
    public static readonly Handler SecondFragmentF;
    public static readonly Handler SecondFragmentG;
    public static readonly Handler SecondFragmentH;

    private FragmentTable() { }
}
