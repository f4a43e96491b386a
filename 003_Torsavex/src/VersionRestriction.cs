using System;
using System.Globalization;

internal sealed partial class VersionRestriction
{
    private int major;
    private int? minor;
    private int? build;
    private int? revision;

    public static bool TryParse(string text,
        out VersionRestriction restriction)
    {
        restriction = null;

        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        string[] array = text.Split('.');
        int count = array.Length;
        int? majorPart = ParseComponent(array[0]);

        if (!majorPart.HasValue)
        {
            return false;
        }

        if (count <= 1)
        {
            restriction = new VersionRestriction(majorPart.Value);
            return true;
        }

        int? minorPart = ParseComponent(array[1]);

        if (!minorPart.HasValue)
        {
            return false;
        }

        if (count <= 2)
        {
            restriction = new
                VersionRestriction(
                majorPart.Value,
                minorPart.Value);
            return true;
        }

        int? buildPart = ParseComponent(array[2]);

        if (!buildPart.HasValue)
        {
            return false;
        }

        if (count <= 3)
        {
            restriction = new
                VersionRestriction(
                majorPart.Value,
                minorPart.Value,
                buildPart.Value);
            return true;
        }

        int? revisionPart = ParseComponent(array[3]);

        if (!revisionPart.HasValue)
        {
            return false;
        }

        restriction = new
            VersionRestriction(
            majorPart.Value,
            minorPart.Value,
            buildPart.Value,
            revisionPart.Value);
        return true;
    }
    public bool Matches(string version)
    {
        string text = version;

        if(text == default(string))
        {
            throw new ArgumentNullException(StringResources.LookupString(14295));
        }

        Version parsed;

        if(Version.TryParse(version, out parsed))
        {
            return Matches(parsed);
        }

        return false;
    }
    public bool Matches(Version version)
    {
        if (version == default(Version))
        {
            throw new ArgumentNullException(StringResources.LookupString(14295));
        }

        if (major != -1 && major != version.Major)
        {
            return false;
        }

        if (minor.HasValue && minor.Value != -1 && minor.Value != version.Minor)
        {
            return false;
        }

        if (build.HasValue &&
                build.Value != -1 && build.Value != version.Build)
        {
            return false;
        }

        if (revision.HasValue && revision.Value != -1)
        {
            if (revision.Value != version.Revision)
            {
                return false;
            }
        }

        return true;
    }
    public VersionRestriction(int major)
    {
        if (major < -1)
        {
            throw new ArgumentOutOfRangeException(StringResources.LookupString(11138));
        }
        else
        {
            this.major = major;
        }
    }
    public VersionRestriction(int major, int minor)
    {
        if (major < -1)
        {
            throw new ArgumentOutOfRangeException(StringResources.LookupString(11138));
        }

        if (minor < -1)
        {
            throw new ArgumentOutOfRangeException(StringResources.LookupString(11148));
        }

        this.major = major;
        this.minor = new int?(minor);
    }

    static int? ParseComponent(string s)
    {
        if(s == StringResources.LookupString(13302))
        {
            return new int?(-1);
        }

        int result;

        if(int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            if(result >= 0)
            {
                return new int?(result);
            }
        }

        return null;
    }
}
