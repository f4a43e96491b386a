using System;
using System.Globalization;
using System.Text;
using Torsavex.Licensing;

static class StringHelpers
{
    public static Guid ToGuid(string text)
    {
        Digest digest = new
            Digest(GetStableHashCode(text));
        byte[] buffer = Encoding.UTF8.GetBytes(text);
        digest.Update(buffer, 0, buffer.Length);
        return digest.GetGuid();
    }

    // The string hash of Silverlight and the .NET Framework (32-bit), the same in every run.
    private static int GetStableHashCode(string text)
    {
        int hash1 = (5381 << 16) + 5381;
        int hash2 = hash1;

        for (int index = 0; index < text.Length; index += 2)
        {
            hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ text[index];
            if (index + 1 < text.Length)
            {
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ text[index + 1];
            }
        }

        return hash1 + (hash2 * 1566083941);
    }

    public static bool IsNullOrWhiteSpace(string text)
    {
        int index;

        if (text == default(string))
        {
            return true;
        }

        for (index = 0; index < text.Length; index++)
        {
            if (!char.IsWhiteSpace(text[index]))
            {
                return false;
            }
        }

        return true;
    }
}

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

internal sealed class ChainedLicenseContext : ILicenseContext,
    IServiceProvider
{
    private ILicenseContext innerContext;
    public ChainedLicenseContext()
    {
    }

    public string ContextName
    {
        get
        {
            return StringResources.LookupString(10879);
        }
    }
    public object GetService(Type serviceType)
    {
        object service = LicenseServices.Current.GetService(serviceType);

        if (service != null)
        {
            return service;
        }

        if (innerContext != null)
        {
            return innerContext.GetService(serviceType);
        }

        return null;
    }
}
internal static class LicenseStatusMessages
{
    public static string GetStatusMessage(LicenseStatus
        status)
    {
        switch (status)
        {
        case LicenseStatus.InternalError:
            return StringResources.LookupString(11111);
        case LicenseStatus.TimeRollback:
            return StringResources.LookupString(11112);
        case LicenseStatus.LicenseExpired:
            return StringResources.LookupString(11074);
        case LicenseStatus.BadLicenseFormat:
            return StringResources.LookupString(11090);
        case LicenseStatus.AssemblyNotLicensed:
            return StringResources.LookupString(11055);
        case LicenseStatus.AssemblyNotSigned:
            return StringResources.LookupString(11065);
        case LicenseStatus.NoLicenseId:
            return StringResources.LookupString(11029);
        case LicenseStatus.NoSignature:
            return StringResources.LookupString(10988);
        case LicenseStatus.NoPublicKey:
            return StringResources.LookupString(10944);
        case LicenseStatus.InvalidSignature:
            return StringResources.LookupString(15994);
        case LicenseStatus.BadRestrictionFormat:
            return StringResources.LookupString(10973);
        case LicenseStatus.RestrictionNotPassed:
            return StringResources.LookupString(10929);
        case LicenseStatus.RestrictionExpired:
            return StringResources.LookupString(10890);
        case LicenseStatus.ComponentNotLicensed:
            return StringResources.LookupString(10854);
        case LicenseStatus.Valid:
        default:
            return string.Empty;
        }
    }
}
