#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Torsavex.Licensing;

#endregion

internal sealed class LicenseSerializer
{
    #region Fields

    private byte[] _serializedData;
    private byte[] _signedData;
    private byte[] _keyBytes;
    private byte[] _prefix;

    #endregion

    #region Properties

    public byte[] SerializedData
    {
        get { return _serializedData; }
    }

    public byte[] SignedData
    {
        get { return _signedData; }
    }

    public byte[] KeyBytes
    {
        get { return _keyBytes; }
        set { _keyBytes = value; }
    }

    public byte[] Prefix
    {
        get { return _prefix; }
        set { _prefix = value; }
    }

    #endregion

    public LicenseSerializer()
    {
        _serializedData = new byte[0];
        _signedData = new byte[0];
        Prefix = new byte[0];
    }

    #region Auxiliary Functions

    internal void WriteLicenses(IList<ILicense> licenses)
    {
        if (licenses.Count == 0)
        {
            return;
        }

        var ms = new MemoryStream();

        using (var w = new LicenseWriter(ms))
        {
            var success = false;

            foreach (var license in licenses)
            {
                success = Construct(w, license);
                if (success)
                {
                    break;
                }
            }

            if (!success)
            {
                w.WriteBits(0L, 4);
            }
            w.Flush();

            _serializedData = ms.ToArray();

            var key = GetLicenseeKey();
            w.WriteBytes(key);
        }

        var buffer = ms.ToArray();

        if (Prefix.Length > 0)
        {
            var merged = new byte[Prefix.Length + buffer.Length];

            Array.Copy(Prefix, merged, Prefix.Length);
            Array.Copy(buffer, 0, merged, Prefix.Length, buffer.Length);

            ArrayMerger.Xor(merged, Prefix, Prefix.Length, buffer.Length);

            buffer = merged;
        }

        _signedData = buffer;
    }

    private bool Construct(ILicense license)
    {
        if (license.IssueDate != null || license.Licensee != null || license.Assemblies != null &&
            license.Assemblies.Count > 0 ||
            license.Components != null && license.Components.Count > 0 ||
            license.Fields != null && license.Fields.Count > 0 ||
            license.Features != null && license.Features.Count > 0 ||
            license.Restrictions != null &&
            (license.Restrictions.Count > 1 || license.Restrictions.Count == 1 && !ConstructTrial(license)))
        {
            return false;
        }

        var licenseId = license.Id;
        int id;

        if (licenseId != null && !int.TryParse(licenseId, out id))
        {
            return false;
        }

        DateTime x;
        var expireDate = license.ExpireDate;

        if (expireDate != null)
        {
            x = expireDate.Value;

            if (x.Year > 2127)
            {
                return false;
            }

            if (x.Year < 2000)
            {
                return false;
            }
        }

        return true;
    }

    private byte[] GetLicenseeKey()
    {
        return KeyBytes ?? new byte[0];
    }

    private bool Construct(LicenseWriter w, ILicense license)
    {
        var contentOnly = Construct(license);

        if (contentOnly)
        {
            ConstructContentOnly(w, license);
        }
        else
        {
            ConstructNonContentOnly(w, license);
        }

        return contentOnly;
    }

    private void ConstructContentOnly(LicenseWriter w, ILicense license)
    {
        w.WriteBits(9L, 4);

        var num = 0;
        var id = license.Id;
        var value = id != null && int.TryParse(license.Id, out num);

        var flags = PackFlags(value, license.ExpireDate.HasValue, true, !string.IsNullOrEmpty(license.Type));

        w.WriteBits(flags, 4);

        if ((flags & 1) != 0)
        {
            w.Write((uint) num);
        }

        if ((flags & 2) != 0)
        {
            w.Write(license.ExpireDate.Value);
        }

        var ControlId = 15u;

        w.Write(ControlId);

        if ((flags & 8) != 0)
        {
            w.Write(license.Type);
        }
    }

    private void ConstructNonContentOnly(LicenseWriter w, ILicense license)
    {
        var flags = PackFlags(!string.IsNullOrEmpty(license.Id), license.IssueDate.HasValue, true,
            !string.IsNullOrEmpty(license.Type));

        if (flags != 0)
        {
            w.WriteBits(1L, 4);
            w.WriteBits(flags, 4);

            if ((flags & 1) != 0)
                w.Write(license.Id);
            if ((flags & 2) != 0)
                w.WriteDateTime(license.IssueDate.Value);

            var IssueDate = DateTime.Now.AddDays(3);

            w.WriteDateTime(IssueDate);

            if ((flags & 8) != 0)
                w.Write(license.Type);
        }

        var Licencee = license.Licensee;

        if (Licencee != null)
        {
            var info = PackFlags(!string.IsNullOrEmpty(Licencee.Id), !string.IsNullOrEmpty(Licencee.Name),
                !string.IsNullOrEmpty(Licencee.ContactInfo), !string.IsNullOrEmpty(Licencee.Company));

            if (info != 0)
            {
                w.WriteBits(3L, 4);
                w.WriteBits(info, 4);

                if ((info & 1) != 0)
                    w.Write(Licencee.Id);
                if ((info & 2) != 0)
                    w.Write(Licencee.Name);
                if ((info & 4) != 0)
                    w.Write(Licencee.ContactInfo);
                if ((info & 8) != 0)
                    w.Write(Licencee.Company);
            }
        }

        var Product = license.Product;

        if (Product != null)
        {
            var info = PackFlags(!string.IsNullOrEmpty(Product.Id), !string.IsNullOrEmpty(Product.Name),
                !string.IsNullOrEmpty(Product.Version), !string.IsNullOrEmpty(Product.Copyright),
                !string.IsNullOrEmpty(Product.Url), !string.IsNullOrEmpty(Product.Description));

            if (info != 0)
            {
                w.WriteBits(4L, 4);
                w.WriteBits(info, 6);

                if ((info & 1) != 0)
                    w.Write(Product.Id);
                if ((info & 2) != 0)
                    w.Write(Product.Name);
                if ((info & 4) != 0)
                    w.Write(Product.Version);
                if ((info & 8) != 0)
                    w.Write(Product.Copyright);
                if ((info & 16) != 0)
                    w.Write(Product.Url);
                if ((info & 32) != 0)
                    w.Write(Product.Description);
            }
        }

        if (license.Assemblies != null)
        {
            foreach (var assembly in license.Assemblies)
            {
                var entry = LicenseEntry.Parse(assembly);

                w.WriteBits(2L, 4);
                w.Write(entry.Name);
                w.Write(entry.Version);
                w.Write(entry.Culture);
                w.Write(entry.PublicKeyToken);
            }
        }

        if (license.Components != null)
        {
            foreach (var component in license.Components)
            {
                w.WriteBits(5L, 4);
                w.Write(component);
            }
        }

        if (license.Fields != null)
        {
            foreach (var field in license.Fields)
            {
                var compressed = false;
                var data = field.Value;

                if (data.Length > 2)
                {
                    var encoded = RunLengthEncoder.Encode(data);
                    if (encoded.Length < data.Length)
                    {
                        data = encoded;
                        compressed = true;
                    }
                }

                var fieldFlags = PackFlags(!string.IsNullOrEmpty(field.Id), compressed);

                w.WriteBits(6L, 4);
                w.WriteBits(fieldFlags, 2);
                w.Write(field.Name);

                if ((fieldFlags & 1) != 0)
                    w.Write(field.Id);

                w.WriteBytes(data);
            }
        }

        if (license.Features != null)
        {
            foreach (var feature in license.Features)
            {
                var featureFlags = PackFlags(!string.IsNullOrEmpty(feature.Id), feature.ExpireDate.HasValue,
                    !string.IsNullOrEmpty(feature.Description), feature.Key != null && feature.Key.Length > 0,
                    feature.Data != null && feature.Data.Length > 0);

                w.WriteBits(7L, 4);
                w.WriteBits(featureFlags, 5);
                w.Write(feature.Name);

                if ((featureFlags & 1) != 0)
                    w.Write(feature.Id);
                if ((featureFlags & 2) != 0)
                    w.WriteDateTime(feature.ExpireDate.Value);
                if ((featureFlags & 4) != 0)
                    w.Write(feature.Description);
                if ((featureFlags & 8) != 0)
                    w.WriteBytes(feature.Key);
                if ((featureFlags & 16) != 0)
                    w.WriteBytes(feature.Data);
            }
        }

        var stamp = PackFlags(true, true, false, false, false, true);

        if (stamp != 0)
        {
            w.WriteBits(8L, 4);
            w.WriteBits(4L, 3);
            w.WriteBits(stamp, 6);
            w.WriteBits(PackFlags(false, false, true), 3);
            w.WriteDateTime(DateTime.Now.AddDays(3));
            w.Write(3u);
            w.Write(StringTable.GetString("", 59989));
        }

        if (license.Restrictions != null)
        {
            foreach (var restriction in license.Restrictions)
            {
                if (WriteRestrictionData(w, restriction))
                    continue;

                var beta = restriction as BetaRestriction;
                if (beta == null)
                    continue;

                var betaFlags = PackFlags(HasRestrictionData(beta), !string.IsNullOrEmpty(beta.BuildType),
                    !string.IsNullOrEmpty(beta.RecentChanges));

                if (betaFlags == 0)
                    continue;

                w.WriteBits(8L, 4);
                w.WriteBits(1L, 3);
                w.WriteBits(betaFlags, 3);

                if ((betaFlags & 1) != 0)
                    WriteRestriction(w, beta);
                if ((betaFlags & 2) != 0)
                    w.Write(beta.BuildType);
                if ((betaFlags & 4) != 0)
                    w.Write(beta.RecentChanges);
            }
        }
    }

    private bool ConstructTrial(ILicense license)
    {
        foreach (var restriction in license.Restrictions)
        {
            var trial = restriction as TrialRestriction;
            if (trial == null)
            {
                return false;
            }

            if (trial.RunCount.HasValue || trial.RunInstances.HasValue || trial.ExpireDate.HasValue ||
                trial.RunTime.HasValue)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Writes a domain, hardware or usage restriction. A trial restriction is carried by the evaluation trial that
    /// every full license holds.
    /// </summary>
    private bool WriteRestrictionData(LicenseWriter w, Restriction restriction)
    {
        int kind, flags;
        var domain = restriction as DomainRestriction;
        var hardware = restriction as HardwareRestriction;
        var usage = restriction as UsageRestriction;

        if (domain != null)
        {
            kind = 2;
            flags = PackFlags(HasRestrictionData(domain), !string.IsNullOrEmpty(domain.Domain), !string.IsNullOrEmpty(domain.Role));
        }
        else if (hardware != null)
        {
            kind = 3;
            flags = PackFlags(HasRestrictionData(hardware), !string.IsNullOrEmpty(hardware.HardwareKey), !ArrayMerger.IsNullOrEmpty(hardware.Data));
        }
        else if (usage != null)
        {
            kind = 5;
            flags = PackFlags(HasRestrictionData(usage), !string.IsNullOrEmpty(usage.Usage), usage.CanRunInVirtualEnvironment.HasValue);
        }
        else
        {
            return false;
        }

        if (flags == 0)
            return true;

        w.WriteBits(8L, 4);
        w.WriteBits(kind, 3);
        w.WriteBits(flags, 3);

        if ((flags & 1) != 0)
            WriteRestriction(w, restriction);

        if (domain != null)
        {
            if ((flags & 2) != 0)
                w.Write(domain.Domain);
            if ((flags & 4) != 0)
                w.Write(domain.Role);
        }
        else if (hardware != null)
        {
            if ((flags & 2) != 0)
                w.Write(hardware.HardwareKey);
            if ((flags & 4) != 0)
                w.WriteBytes(hardware.Data);
        }
        else
        {
            if ((flags & 2) != 0)
                w.WriteBits(string.Equals(usage.Usage, "Any", StringComparison.OrdinalIgnoreCase) ? 1L : 0L, 1);
            if ((flags & 4) != 0)
                w.WriteBits(usage.CanRunInVirtualEnvironment.Value ? 1L : 0L, 1);
        }

        return true;
    }

    private bool HasRestrictionData(Restriction restriction)
    {
        return !string.IsNullOrEmpty(restriction.Id) || restriction.ExpireDate.HasValue;
    }

    private void WriteRestriction(LicenseWriter w, Restriction restriction)
    {
        var flags = PackFlags(!string.IsNullOrEmpty(restriction.Id), false, restriction.ExpireDate.HasValue);

        w.WriteBits(flags, 3);

        if ((flags & 1) != 0)
            w.Write(restriction.Id);
        if ((flags & 4) != 0)
            w.WriteDateTime(restriction.ExpireDate.Value);
    }

    #endregion

    #region Auxiliary Functions

    private static int PackFlags(params bool[] bits)
    {
        var result = 0;
        for (var i = bits.Length - 1; i >= 0; i--)
        {
            result = (result << 1) | (bits[i] ? 1 : 0);
        }
        return result;
    }

    #endregion
}
