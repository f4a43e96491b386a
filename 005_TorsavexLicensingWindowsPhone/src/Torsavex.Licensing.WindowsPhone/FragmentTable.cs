/// <summary>
/// Holds a fixed set of shared DerObjectIdentifier values as static read-only fields. Callers read
/// them through the type and never create an instance. Because every field is static readonly, each
/// one can be assigned only by a field initializer or the static constructor, and it cannot be
/// changed after the type is initialized.
/// </summary>
internal sealed class FragmentTable
{
    /// <summary>
    /// The first group of fields is lettered C through Z, twenty-four fields in all.
    /// </summary>
    public static readonly DerObjectIdentifier FragmentC;
    public static readonly DerObjectIdentifier FragmentD;
    public static readonly DerObjectIdentifier FragmentE;
    public static readonly DerObjectIdentifier FragmentF;
    public static readonly DerObjectIdentifier FragmentG;
    public static readonly DerObjectIdentifier FragmentH;
    public static readonly DerObjectIdentifier FragmentI;
    public static readonly DerObjectIdentifier FragmentJ;
    public static readonly DerObjectIdentifier FragmentK;
    public static readonly DerObjectIdentifier FragmentL;
    public static readonly DerObjectIdentifier FragmentM;
    public static readonly DerObjectIdentifier FragmentN;
    public static readonly DerObjectIdentifier FragmentO;
    public static readonly DerObjectIdentifier FragmentP;
    public static readonly DerObjectIdentifier FragmentQ;
    public static readonly DerObjectIdentifier FragmentR;
    public static readonly DerObjectIdentifier FragmentS;
    public static readonly DerObjectIdentifier FragmentT;
    public static readonly DerObjectIdentifier FragmentU;
    public static readonly DerObjectIdentifier FragmentV;
    public static readonly DerObjectIdentifier FragmentW;
    public static readonly DerObjectIdentifier FragmentX;
    public static readonly DerObjectIdentifier FragmentY;
    public static readonly DerObjectIdentifier FragmentZ;
    /// <summary>
    /// The second group restarts the lettering at A and runs through H, eight fields in all.
    /// </summary>
    public static readonly DerObjectIdentifier SecondFragmentA;
    public static readonly DerObjectIdentifier SecondFragmentB;
    public static readonly DerObjectIdentifier SecondFragmentC;
    public static readonly DerObjectIdentifier SecondFragmentD;
    public static readonly DerObjectIdentifier SecondFragmentE;
    public static readonly DerObjectIdentifier SecondFragmentF;
    public static readonly DerObjectIdentifier SecondFragmentG;
    public static readonly DerObjectIdentifier SecondFragmentH;

    /// <summary>
    /// The private constructor stops code outside the class from creating an instance, and because
    /// the class is sealed no subclass can add a public constructor.
    /// </summary>
    private FragmentTable() { }
}
