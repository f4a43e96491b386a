using System;

/// <summary>
/// A name together with a license entry, parsed from a string of the form &lt;name&gt;,&lt;value&gt;.
/// </summary>
internal sealed class NameValuePair
{
    private string name;
    private LicenseEntry entry;
    private string cachedText;

    /// <summary>Sets the name.</summary>
    public string Name
    {
        set
        {
            name = value;
            cachedText = null;
        }
    }

    /// <summary>Gets or sets the license entry.</summary>
    public LicenseEntry Value
    {
        get { return entry; }
        set
        {
            entry = value;
            cachedText = null;
        }
    }

    internal NameValuePair()
    {
    }

    /// <summary>
    /// Parses a string of the form &lt;name&gt;,&lt;value&gt;. The name is trimmed; the value is parsed as a license entry.
    /// </summary>
    /// <param name="text">A string of the form &lt;name&gt;,&lt;value&gt;.</param>
    /// <returns>The parsed pair.</returns>
    public static NameValuePair Parse(string text)
    {
        if (text == null)
        {
            throw new ArgumentNullException(StringTable.Lookup("J0D_^..U-_)+,ep^_-_", 60883));
        }
        if (text.Length == 0)
        {
            throw new ArgumentException(StringTable.Lookup("%>&,8:/a[ZgHX^OSn|Rr^%`z3+qjyNFBUKNH,@:_q5?ivhvvlk7/=8:r ", 61237));
        }

        var pair = new NameValuePair();

        int separatorIndex = text.IndexOf(',');
        if (separatorIndex == -1)
        {
            throw new ArgumentException(StringTable.Lookup("550/*=6-g+djx~'!piei~%~|r/1,*b`XWjrrcDHHOQRR$,,_ld,ovu-qqp9><?;p!!", 58150));
        }

        pair.Name = text.Substring(0, separatorIndex).Trim();
        pair.Value = LicenseEntry.Parse(text.Substring(separatorIndex + 1));

        return pair;
    }
}
