using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Torsavex.Licensing;

/// <summary>
/// Reads a string license: the mirror of <see cref="LicenseFile"/> and <see cref="LicenseWriter"/>.
/// </summary>
internal sealed class LicenseData
{
    private byte[] signature;
    private Stream stream;
    private int buffer;
    private int count;

    public LicenseData()
    {
        MaskLength = StringLicense.DefaultMaskSize;
    }

    public int MaskLength { get; set; }

    public byte[] Signature
    {
        get { return signature; }
    }

    public List<ILicense> ParseLicenses(string text)
    {
        if (text == null)
            throw new ArgumentNullException("text");

        var sb = new StringBuilder();
        foreach (char c in text)
        {
            if (c != '-' && !char.IsWhiteSpace(c) && !char.IsControl(c))
                sb.Append(c);
        }
        string clean = sb.ToString();

        try
        {
            if (Base32Encoder.IsValid(clean))
            {
                try
                {
                    return Parse(new Base32Encoder().Decode(clean), clean);
                }
                catch (Exception)
                {
                    // a text of the other form may only hold Base32 letters
                }
            }
            return Parse(new AlternateEncoder().Decode(clean), clean);
        }
        catch (Exception e)
        {
            throw new TorsavexLicenseException(LicenseStatus.BadLicenseFormat, e);
        }
    }

    private List<ILicense> Parse(byte[] data, string text)
    {
        if (data.Length <= MaskLength)
            throw new InvalidOperationException("The license is too short.");

        if (MaskLength > 0)
        {
            byte[] mask = new byte[MaskLength];
            Array.Copy(data, mask, MaskLength);
            ByteHelper.Xor(data, mask, MaskLength, data.Length - MaskLength);
        }

        stream = new MemoryStream(data, MaskLength, data.Length - MaskLength);
        buffer = 0;
        count = 0;

        var licenses = new List<ILicense>();
        StringLicense license = null;
        int kind;
        while ((kind = (int)Read(4)) != 0)
        {
            if (kind == 1 || kind == 9)
            {
                license = new StringLicense(text, null, null);
                licenses.Add(license);
                if (kind == 9)
                {
                    ReadCompact(license);
                    break;
                }
                ReadHeader(license);
                continue;
            }
            if (license == null)
                throw new InvalidOperationException("A license record precedes the license header.");

            switch (kind)
            {
                case 2: ReadAssembly(license); break;
                case 3: ReadLicensee(license); break;
                case 4: ReadProduct(license); break;
                case 5: license.Components.Add(ReadString()); break;
                case 6: ReadField(license); break;
                case 7: ReadFeature(license); break;
                case 8: ReadRestriction(license); break;
                default: throw new InvalidOperationException("Unknown license record.");
            }
        }

        count = 0;
        signature = ReadData();
        return licenses;
    }

    private void ReadCompact(StringLicense license)
    {
        int flags = (int)Read(4);
        if (IsSet(flags, 0))
            license.Id = ReadNumber().ToString();
        if (IsSet(flags, 1))
            license.ExpireDate = new DateTime((int)Read(7) + 2000, (int)Read(4), (int)Read(5));
        var trial = new TrialRestriction();
        trial.ExpireDays = (int)ReadNumber();
        if (IsSet(flags, 2))
            license.Restrictions.Add(trial);
        if (IsSet(flags, 3))
            license.Type = ReadString();
    }

    private void ReadHeader(StringLicense license)
    {
        int flags = (int)Read(4);
        if (IsSet(flags, 0))
            license.Id = ReadString();
        if (IsSet(flags, 1))
            license.IssueDate = ReadDate();
        license.ExpireDate = ReadDate();
        if (IsSet(flags, 3))
            license.Type = ReadString();
    }

    private void ReadAssembly(StringLicense license)
    {
        var assembly = new AssemblyIdentity(ReadString(), Blank(ReadString()));
        assembly.Culture = Blank(ReadString());
        assembly.PublicKeyToken = Blank(ReadString());
        license.Assemblies.Add(assembly.ToString());
    }

    private void ReadLicensee(StringLicense license)
    {
        int flags = (int)Read(4);
        var licensee = new Licensee();
        if (IsSet(flags, 0))
            licensee.Id = ReadString();
        if (IsSet(flags, 1))
            licensee.Name = ReadString();
        if (IsSet(flags, 2))
            licensee.ContactInfo = ReadString();
        if (IsSet(flags, 3))
            licensee.Company = ReadString();
        license.Licensee = licensee;
    }

    private void ReadProduct(StringLicense license)
    {
        int flags = (int)Read(6);
        var product = new Product();
        if (IsSet(flags, 0))
            product.Id = ReadString();
        if (IsSet(flags, 1))
            product.Name = ReadString();
        if (IsSet(flags, 2))
            product.Version = ReadString();
        if (IsSet(flags, 3))
            product.Copyright = ReadString();
        if (IsSet(flags, 4))
            product.Url = ReadString();
        if (IsSet(flags, 5))
            product.Description = ReadString();
        license.Product = product;
    }

    private void ReadField(StringLicense license)
    {
        int flags = (int)Read(2);
        string name = ReadString();
        string id = IsSet(flags, 0) ? ReadString() : null;
        byte[] value = ReadData();
        if (IsSet(flags, 1))
            value = ByteTrimmer.Decompress(value);
        license.Fields.Add(new Field(name, value) { Id = id });
    }

    private void ReadFeature(StringLicense license)
    {
        int flags = (int)Read(5);
        var feature = new Feature(ReadString());
        if (IsSet(flags, 0))
            feature.Id = ReadString();
        if (IsSet(flags, 1))
            feature.ExpireDate = ReadDate();
        if (IsSet(flags, 2))
            feature.Description = ReadString();
        if (IsSet(flags, 3))
            feature.Key = ReadData();
        if (IsSet(flags, 4))
            feature.Data = ReadData();
        license.Features.Add(feature);
    }

    private void ReadRestriction(StringLicense license)
    {
        int type = (int)Read(3);
        int flags = (int)Read(type == 4 ? 6 : 3);
        Restriction restriction;
        switch (type)
        {
            case 1: restriction = new BetaRestriction(); break;
            case 2: restriction = new DomainRestriction(); break;
            case 3: restriction = new HardwareRestriction(); break;
            case 4: restriction = new TrialRestriction(); break;
            case 5: restriction = new UsageRestriction(); break;
            default: throw new InvalidOperationException("Unknown restriction record.");
        }

        if (IsSet(flags, 0))
        {
            int setup = (int)Read(3);
            if (IsSet(setup, 0))
                restriction.Id = ReadString();
            if (IsSet(setup, 1))
                Read(1);
            if (IsSet(setup, 2))
                restriction.ExpireDate = ReadDate();
        }

        if (restriction is BetaRestriction beta)
        {
            if (IsSet(flags, 1))
                beta.BuildType = ReadString();
            if (IsSet(flags, 2))
                beta.RecentChanges = ReadString();
        }
        else if (restriction is DomainRestriction domain)
        {
            if (IsSet(flags, 1))
                domain.Domain = ReadString();
            if (IsSet(flags, 2))
                domain.Role = ReadString();
        }
        else if (restriction is HardwareRestriction hardware)
        {
            if (IsSet(flags, 1))
                hardware.HardwareKey = ReadString();
            if (IsSet(flags, 2))
                hardware.Data = ReadData();
        }
        else if (restriction is UsageRestriction usage)
        {
            if (IsSet(flags, 1))
                Read(1);
            if (IsSet(flags, 2))
                usage.CanRunInVirtualEnvironment = Read(1) != 0;
        }
        else if (restriction is TrialRestriction trial)
        {
            if (IsSet(flags, 1))
                trial.ExpireDays = (int)ReadNumber();
            if (IsSet(flags, 2))
                trial.RunCount = (int)ReadNumber();
            if (IsSet(flags, 3))
                trial.RunInstances = (int)ReadNumber();
            if (IsSet(flags, 4))
                trial.RunTime = TimeSpan.FromTicks(ReadNumber());
            if (IsSet(flags, 5))
                trial.Terms = ReadString();
        }

        license.Restrictions.Add(restriction);
    }

    private long Read(int bits)
    {
        long value = 0;
        for (int i = 0; i < bits; i++)
        {
            if (count == 0)
            {
                buffer = stream.ReadByte();
                if (buffer < 0)
                    throw new EndOfStreamException();
                count = 8;
            }
            value |= (long)(buffer & 1) << i;
            buffer >>= 1;
            count--;
        }
        return value;
    }

    private uint ReadNumber()
    {
        uint value = 0;
        for (int shift = 0; ; shift += 7)
        {
            long group = Read(8);
            value |= (uint)(group & 0x7F) << shift;
            if ((group & 0x80) == 0)
                return value;
        }
    }

    private byte[] ReadData()
    {
        byte[] data = new byte[ReadNumber()];
        for (int i = 0; i < data.Length; i++)
            data[i] = (byte)Read(8);
        return data;
    }

    private string ReadString()
    {
        return Encoding.UTF8.GetString(ReadData());
    }

    private DateTime ReadDate()
    {
        int year = (int)ReadNumber();
        return new DateTime(year, (int)Read(4), (int)Read(5));
    }

    private static string Blank(string value)
    {
        return value.Length == 0 ? null : value;
    }

    private static bool IsSet(int flags, int bit)
    {
        return (flags & (1 << bit)) != 0;
    }
}
