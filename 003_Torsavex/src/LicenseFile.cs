using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Torsavex.Licensing;

/// <summary>
/// Reads the bit stream of a string license (the mirror of LicenseBinaryWriter): numbers of a given bit count,
/// most significant bit first; numbers as 7-bit groups; strings and byte arrays with their length; dates as ticks.
/// </summary>
internal sealed class LicenseBinaryReader : IDisposable
{
    private readonly Stream stream;
    private int current;
    private int remaining;

    public LicenseBinaryReader(Stream stream)
    {
        this.stream = stream;
    }

    public Stream BaseStream
    {
        get { return stream; }
    }

    /// <summary>
    /// Reads a number of the given bit count.
    /// </summary>
    public long ReadBits(int bits)
    {
        long value = 0;
        for (int index = 0; index < bits; index++)
        {
            if (remaining == 0)
            {
                current = stream.ReadByte();
                if (current < 0)
                    throw new EndOfStreamException();
                remaining = 8;
            }
            remaining--;
            value = (value << 1) | (long)((current >> remaining) & 1);
        }
        return value;
    }

    public DateTime? ReadNullableDateTime()
    {
        return ReadDateTime();
    }

    public string ReadString()
    {
        return Encoding.UTF8.GetString(ReadBytes());
    }

    public DateTime ReadDateTime()
    {
        return new DateTime(ReadInt64());
    }

    public long ReadNumber()
    {
        long value = 0;
        for (int shift = 0; ; shift += 7)
        {
            long group = ReadBits(8);
            value |= (group & 0x7F) << shift;
            if ((group & 0x80) == 0)
                return value;
        }
    }

    public byte[] ReadBytes()
    {
        long length = ReadNumber();
        if (length < 0 || length > stream.Length)
            throw new InvalidDataException();
        var data = new byte[length];
        for (int index = 0; index < data.Length; index++)
            data[index] = (byte)ReadBits(8);
        return data;
    }

    public bool ReadFlag()
    {
        return ReadBits(1) == 1;
    }

    public long ReadInt64()
    {
        return ReadBits(64);
    }

    /// <summary>
    /// Skips the given number of bytes.
    /// </summary>
    public void SkipBytes(int count)
    {
        for (int index = 0; index < count; index++)
            ReadBits(8);
    }

    /// <summary>
    /// Skips to the next byte boundary.
    /// </summary>
    public void Align()
    {
        remaining = 0;
    }

    public void Dispose()
    {
        stream.Dispose();
    }
}

/// <summary>
/// Writes the bit stream LicenseBinaryReader reads.
/// </summary>
internal sealed class LicenseBinaryWriter
{
    private readonly MemoryStream stream = new MemoryStream();
    private int current;
    private int used;

    public void Bits(long value, int bits)
    {
        for (int index = bits - 1; index >= 0; index--)
        {
            current = (current << 1) | (int)((value >> index) & 1);
            if (++used == 8)
            {
                stream.WriteByte((byte)current);
                current = 0;
                used = 0;
            }
        }
    }

    public void Number(long value)
    {
        do
        {
            long group = value & 0x7F;
            value >>>= 7;
            Bits(value != 0 ? group | 0x80 : group, 8);
        }
        while (value != 0);
    }

    public void Bytes(byte[] data)
    {
        Number(data.Length);
        foreach (byte b in data)
            Bits(b, 8);
    }

    public void Text(string text)
    {
        Bytes(Encoding.UTF8.GetBytes(text ?? string.Empty));
    }

    public void Flag(bool value)
    {
        Bits(value ? 1 : 0, 1);
    }

    public void Date(DateTime value)
    {
        Bits(value.Ticks, 64);
    }

    public void Align()
    {
        if (used > 0)
            Bits(0, 8 - used);
    }

    public byte[] ToArray()
    {
        return stream.ToArray();
    }
}

/// <summary>
/// Writes licenses in the string license format LicenseReader reads: the mask (Header), then, XORed with the mask,
/// the license blocks (the signed data) and the signature (Key).
/// </summary>
internal sealed class LicenseFile
{
    private byte[] serializedLicense;

    public byte[] Header { get; set; }

    public byte[] Key { get; set; }

    public byte[] SerializedLicense
    {
        get { return serializedLicense; }
    }

    public byte[] LicenseBytes
    {
        get
        {
            var key = new LicenseBinaryWriter();
            key.Bytes(Key ?? new byte[0]);
            byte[] signature = key.ToArray();
            byte[] mask = Header ?? new byte[0];
            var data = new byte[mask.Length + serializedLicense.Length + signature.Length];
            mask.CopyTo(data, 0);
            serializedLicense.CopyTo(data, mask.Length);
            signature.CopyTo(data, mask.Length + serializedLicense.Length);
            if (mask.Length > 0)
                ArrayHelper.XorWithMask(data, mask, mask.Length, data.Length - mask.Length);
            return data;
        }
    }

    public void WriteLicenses(IEnumerable<ILicense> licenses)
    {
        var writer = new LicenseBinaryWriter();
        foreach (var license in licenses)
            WriteLicense(writer, license);
        writer.Bits(0, 4);
        writer.Align();
        serializedLicense = writer.ToArray();
    }

    private static void WriteLicense(LicenseBinaryWriter writer, ILicense license)
    {
        writer.Bits(1, 4);
        writer.Bits(Flags(Has(license.Id), license.IssueDate.HasValue, license.ExpireDate.HasValue, Has(license.Type)), 4);
        if (Has(license.Id)) writer.Text(license.Id);
        if (license.IssueDate.HasValue) writer.Date(license.IssueDate.Value);
        if (license.ExpireDate.HasValue) writer.Date(license.ExpireDate.Value);
        if (Has(license.Type)) writer.Text(license.Type);

        foreach (var assembly in license.Assemblies)
        {
            var name = AssemblyIdentity.Parse(assembly);
            writer.Bits(2, 4);
            writer.Text(name.Name);
            writer.Text(name.Version);
            writer.Text(name.Culture);
            writer.Text(name.PublicKeyToken);
        }

        var licensee = license.Licensee;
        if (licensee != null)
        {
            writer.Bits(0x0A, 4);
            writer.Bits(Flags(Has(licensee.Id), Has(licensee.Name), Has(licensee.ContactInfo), Has(licensee.Company), Has(licensee.Url), Has(licensee.Data)), 6);
            if (Has(licensee.Id)) writer.Text(licensee.Id);
            if (Has(licensee.Name)) writer.Text(licensee.Name);
            if (Has(licensee.ContactInfo)) writer.Text(licensee.ContactInfo);
            if (Has(licensee.Company)) writer.Text(licensee.Company);
            if (Has(licensee.Url)) writer.Text(licensee.Url);
            if (Has(licensee.Data)) writer.Bytes(licensee.Data);
        }

        var product = license.Product;
        if (product != null)
        {
            writer.Bits(4, 4);
            writer.Bits(Flags(Has(product.Id), Has(product.Name), Has(product.Version), Has(product.Copyright), Has(product.Url), Has(product.Description)), 6);
            if (Has(product.Id)) writer.Text(product.Id);
            if (Has(product.Name)) writer.Text(product.Name);
            if (Has(product.Version)) writer.Text(product.Version);
            if (Has(product.Copyright)) writer.Text(product.Copyright);
            if (Has(product.Url)) writer.Text(product.Url);
            if (Has(product.Description)) writer.Text(product.Description);
        }

        foreach (var component in license.Components)
        {
            writer.Bits(5, 4);
            writer.Text(component);
        }

        foreach (var field in license.Fields)
        {
            writer.Bits(6, 4);
            writer.Bits(Flags(Has(field.Id), Has(field.Name)), 2);
            if (Has(field.Id)) writer.Text(field.Id);
            if (Has(field.Name)) writer.Text(field.Name);
            writer.Bytes(field.Value ?? new byte[0]);
        }

        foreach (var feature in license.Features)
        {
            writer.Bits(7, 4);
            writer.Bits(Flags(Has(feature.Id), feature.ExpireDate.HasValue, Has(feature.Description), Has(feature.Key), Has(feature.Data)), 5);
            writer.Text(feature.Name);
            if (Has(feature.Id)) writer.Text(feature.Id);
            if (feature.ExpireDate.HasValue) writer.Date(feature.ExpireDate.Value);
            if (Has(feature.Description)) writer.Text(feature.Description);
            if (Has(feature.Key)) writer.Bytes(feature.Key);
            if (Has(feature.Data)) writer.Bytes(feature.Data);
        }

        foreach (var restriction in license.Restrictions)
            WriteRestriction(writer, restriction);
    }

    private static void WriteRestriction(LicenseBinaryWriter writer, Restriction restriction)
    {
        bool common = Has(restriction.Id) || restriction.ExpireDate.HasValue;
        if (restriction is BetaRestriction beta)
        {
            WriteKind(writer, 1, Flags(common, Has(beta.BuildType), Has(beta.RecentChanges)), 3, restriction);
            if (Has(beta.BuildType)) writer.Text(beta.BuildType);
            if (Has(beta.RecentChanges)) writer.Text(beta.RecentChanges);
        }
        else if (restriction is DomainRestriction domain)
        {
            WriteKind(writer, 2, Flags(common, Has(domain.Domain), Has(domain.Role)), 3, restriction);
            if (Has(domain.Domain)) writer.Text(domain.Domain);
            if (Has(domain.Role)) writer.Text(domain.Role);
        }
        else if (restriction is HardwareRestriction hardware)
        {
            WriteKind(writer, 3, Flags(common, Has(hardware.HardwareKey), Has(hardware.Data)), 3, restriction);
            if (Has(hardware.HardwareKey)) writer.Text(hardware.HardwareKey);
            if (Has(hardware.Data)) writer.Bytes(hardware.Data);
        }
        else if (restriction is TrialRestriction trial)
        {
            WriteKind(writer, 4, Flags(common, trial.ExpireDays.HasValue, trial.RunCount.HasValue, trial.RunInstances.HasValue, trial.RunTime.HasValue, Has(trial.Terms)), 6, restriction);
            if (trial.ExpireDays.HasValue) writer.Number(trial.ExpireDays.Value);
            if (trial.RunCount.HasValue) writer.Number(trial.RunCount.Value);
            if (trial.RunInstances.HasValue) writer.Number(trial.RunInstances.Value);
            if (trial.RunTime.HasValue) writer.Bits(trial.RunTime.Value.Ticks, 64);
            if (Has(trial.Terms)) writer.Text(trial.Terms);
        }
        else if (restriction is UsageRestriction usage)
        {
            WriteKind(writer, 5, Flags(common, Has(usage.Usage), usage.CanRunInVirtualEnvironment.HasValue), 3, restriction);
            if (Has(usage.Usage)) writer.Flag(usage.Usage == StringResources.LookupString(12394));
            if (usage.CanRunInVirtualEnvironment.HasValue) writer.Flag(usage.CanRunInVirtualEnvironment.Value);
        }
        // other restrictions have no string form
    }

    private static void WriteKind(LicenseBinaryWriter writer, int kind, int flags, int flagBits, Restriction restriction)
    {
        writer.Bits(8, 4);
        writer.Bits(kind, 3);
        writer.Bits(flags, flagBits);
        if ((flags & 1) == 0)
            return;
        writer.Bits(Flags(Has(restriction.Id), false, restriction.ExpireDate.HasValue), 3);
        if (Has(restriction.Id)) writer.Text(restriction.Id);
        if (restriction.ExpireDate.HasValue) writer.Date(restriction.ExpireDate.Value);
    }

    private static int Flags(params bool[] flags)
    {
        int result = 0;
        for (int index = 0; index < flags.Length; index++)
            if (flags[index])
                result |= 1 << index;
        return result;
    }

    private static bool Has(string text)
    {
        return !string.IsNullOrEmpty(text);
    }

    private static bool Has(byte[] data)
    {
        return data != null && data.Length > 0;
    }
}
