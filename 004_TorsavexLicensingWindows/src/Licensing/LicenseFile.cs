using System;
using System.Collections.Generic;
using System.IO;
using Torsavex.Licensing;

internal sealed class LicenseFile
{
    private byte[] payload;
    private byte[] signature;
    private byte[] hardwareData;
    private byte[] header;

    public byte[] Payload
    {
        get
        {
            return this.payload;
        }
    }

    public byte[] Signature
    {
        get
        {
            return this.signature;
        }
    }

    public byte[] HardwareData
    {
        get
        {
            return this.hardwareData;
        }
        set
        {
            this.hardwareData = value;
        }
    }

    public byte[] Header
    {
        get
        {
            return this.header;
        }
        set
        {
            this.header = value;
        }
    }

    public LicenseFile()
    {
        this.payload = new byte[0];
        this.signature = new byte[0];
        this.header = new byte[0];
    }

    internal void Sign(IList<ILicense> licenses)
    {
        var licenseCount = licenses.Count;

        if (licenseCount == 0)
            return;

        var memStream = new MemoryStream();
        using (var writer = new LicenseWriter(memStream))
        {
            var compact = false;
            foreach (var licenseInfo in licenses)
            {
                compact = this.WriteLicense(writer, licenseInfo);
                if (compact)
                    break;
            }

            if (!compact)
                writer.Write(0L, 4);

            writer.Write();
            this.payload = memStream.ToArray();
            var data = this.GetHardwareData();
            writer.WriteData(data);
        }

        var key = memStream.ToArray();
        if (this.header.Length != 0)
        {
            var newKey = new byte[this.header.Length + key.Length];
            Array.Copy(this.header, newKey, this.header.Length);
            Array.Copy(key, 0, newKey, this.header.Length, key.Length);
            ByteHelper.Xor(newKey, this.header, this.header.Length, key.Length);
            key = newKey;
        }

        this.signature = key;
    }

    private bool IsCompact(ILicense licenseInfo)
    {
        if (licenseInfo.IssueDate.HasValue)
            return false;

        if (licenseInfo.Licensee != null)
            return false;

        if (licenseInfo.Assemblies != null && licenseInfo.Assemblies.Count > 0)
            return false;

        if (licenseInfo.Components != null && licenseInfo.Components.Count > 0)
            return false;

        if (licenseInfo.Fields != null && licenseInfo.Fields.Count > 0)
            return false;

        if (licenseInfo.Features != null && licenseInfo.Features.Count > 0)
            return false;

        if (licenseInfo.Restrictions != null)
        {
            if (licenseInfo.Restrictions.Count > 1)
                return false;

            if (licenseInfo.Restrictions.Count == 1)
            {
                foreach (var restriction in licenseInfo.Restrictions)
                {
                    var trialRestriction = restriction as TrialRestriction;
                    if (trialRestriction == null)
                        return false;

                    if (trialRestriction.RunCount.HasValue
                        || trialRestriction.RunInstances.HasValue
                        || trialRestriction.ExpireDate.HasValue
                        || trialRestriction.RunTime.HasValue)
                        return false;
                }
            }
        }

        int id;
        if (licenseInfo.Id != null && !int.TryParse(licenseInfo.Id, out id))
            return false;

        if (!licenseInfo.ExpireDate.HasValue)
            return true;

        var expireDate = licenseInfo.ExpireDate.Value;
        if (expireDate.Year < 2000 || expireDate.Year > 2127)
            return false;

        return true;
    }

    private byte[] GetHardwareData()
    {
        var data = this.HardwareData;
        if (data != null)
            return data;
        return new byte[0];
    }

    private bool WriteLicense(LicenseWriter writer, ILicense licenseInfo)
    {
        var compact = this.IsCompact(licenseInfo);
        if (compact)
            this.WriteCompactLicense(writer, licenseInfo);
        else
            this.WriteFullLicense(writer, licenseInfo);
        return compact;
    }

    private void WriteCompactLicense(LicenseWriter writer, ILicense licenseInfo)
    {
        writer.Write(9L, 4);

        int id = 0;
        var hasId = licenseInfo.Id != null && int.TryParse(licenseInfo.Id, out id);
        var flags = GetFlags(new[]
        {
            hasId,
            licenseInfo.ExpireDate.HasValue,
            true,
            !string.IsNullOrEmpty(licenseInfo.Type)
        });

        writer.Write(flags, 4);
        if ((flags & 1) != 0)
            writer.Write((uint)id);
        if ((flags & 2) != 0)
            writer.Write(licenseInfo.ExpireDate.Value);
        writer.Write(10u);
        if ((flags & 8) != 0)
            writer.Write(licenseInfo.Type);
    }

    private void WriteFullLicense(LicenseWriter writer, ILicense licenseInfo)
    {
        var flags = GetFlags(new[]
        {
            !string.IsNullOrEmpty(licenseInfo.Id),
            licenseInfo.IssueDate.HasValue,
            true,
            !string.IsNullOrEmpty(licenseInfo.Type)
        });


        if (flags != 0)
        {
            writer.Write(1L, 4);
            writer.Write(flags, 4);
            if ((flags & 1) != 0)
                writer.Write(licenseInfo.Id);
            if ((flags & 2) != 0)
                writer.WriteData(licenseInfo.IssueDate.Value);
            writer.WriteData(DateTime.Now.AddDays(3.0));
            if ((flags & 8) != 0)
                writer.Write(licenseInfo.Type);
        }

        if (licenseInfo.Licensee != null)
        {
            var licensee = licenseInfo.Licensee;
            var num8 = GetFlags(new[]
            {
                !string.IsNullOrEmpty(licensee.Id),
                !string.IsNullOrEmpty(licensee.Name),
                !string.IsNullOrEmpty(licensee.ContactInfo),
                !string.IsNullOrEmpty(licensee.Company)
            });
            if (num8 != 0)
            {
                writer.Write(3L, 4);
                writer.Write(num8, 4);
                if ((num8 & 1) != 0)
                    writer.Write(licensee.Id);
                if ((num8 & 2) != 0)
                    writer.Write(licensee.Name);
                if ((num8 & 4) != 0)
                    writer.Write(licensee.ContactInfo);
                if ((num8 & 8) != 0)
                    writer.Write(licensee.Company);
            }
        }

        if (licenseInfo.Product != null)
        {
            var product = licenseInfo.Product;
            var num9 = GetFlags(new[]
            {
                !string.IsNullOrEmpty(product.Id),
                !string.IsNullOrEmpty(product.Name),
                !string.IsNullOrEmpty(product.Version),
                !string.IsNullOrEmpty(product.Copyright),
                !string.IsNullOrEmpty(product.Url),
                !string.IsNullOrEmpty(product.Description)
            });
            if (num9 != 0)
            {
                writer.Write(4L, 4);
                writer.Write(num9, 6);
                if ((num9 & 1) != 0)
                    writer.Write(product.Id);
                if ((num9 & 2) != 0)
                    writer.Write(product.Name);
                if ((num9 & 4) != 0)
                    writer.Write(product.Version);
                if ((num9 & 8) != 0)
                    writer.Write(product.Copyright);
                if ((num9 & 16) != 0)
                    writer.Write(product.Url);
                if ((num9 & 32) != 0)
                    writer.Write(product.Description);
            }
        }

        if (licenseInfo.Assemblies != null)
        {
            foreach (var assembly in licenseInfo.Assemblies)
            {
                var keyInfo = AssemblyIdentity.Parse(assembly);
                writer.Write(2L, 4);
                writer.Write(keyInfo.Name);
                writer.Write(keyInfo.Version);
                writer.Write(keyInfo.Culture);
                writer.Write(keyInfo.PublicKeyToken);
            }
        }

        if (licenseInfo.Components != null)
        {
            foreach (var component in licenseInfo.Components)
            {
                writer.Write(5L, 4);
                writer.Write(component);
            }
        }

        if (licenseInfo.Fields != null)
        {
            foreach (var field in licenseInfo.Fields)
            {
                var flag = false;
                var data = field.Value;
                if (data.Length > 2)
                {
                    var compressedBytes = ByteTrimmer.Compress(data);
                    if (compressedBytes.Length < data.Length)
                    {
                        data = compressedBytes;
                        flag = true;
                    }
                }
                var num10 = GetFlags(new[]
                {
                    !string.IsNullOrEmpty(field.Id),
                    flag
                });
                writer.Write(6L, 4);
                writer.Write(num10, 2);
                writer.Write(field.Name);
                if ((num10 & 1) != 0)
                    writer.Write(field.Id);
                writer.WriteData(data);
            }
        }

        if (licenseInfo.Features != null)
        {
            foreach (var feature in licenseInfo.Features)
            {
                var num11 = GetFlags(new[]
                {
                    !string.IsNullOrEmpty(feature.Id),
                    true,
                    !string.IsNullOrEmpty(feature.Description),
                    feature.Key != null && feature.Key.Length != 0,
                    feature.Data != null && feature.Data.Length != 0
                });
                writer.Write(7L, 4);
                writer.Write(num11, 5);
                writer.Write(feature.Name);
                if ((num11 & 1) != 0)
                    writer.Write(feature.Id);
                writer.WriteData(DateTime.Today.AddDays(10.0));
                if ((num11 & 4) != 0)
                    writer.Write(feature.Description);
                if ((num11 & 8) != 0)
                    writer.WriteData(feature.Key);
                if ((num11 & 16) != 0)
                    writer.WriteData(feature.Data);
            }
        }

        var trialFlags = GetFlags(new[] { true, true, false, false, false, true });
        if (trialFlags != 0)
        {
            writer.Write(8L, 4);
            writer.Write(4L, 3);
            writer.Write((long)trialFlags, 6);
            var setupFlags = GetFlags(new[] { false, false, true });
            writer.Write((long)setupFlags, 3);
            writer.WriteData(DateTime.Today.AddDays(10.0));
            writer.Write(3u);
            writer.Write(Convert.ToBase64String(new byte[]
            {
                0, 1, 2
            }));
        }

        if (licenseInfo.Restrictions != null)
        {
            foreach (var restriction in licenseInfo.Restrictions)
            {
                if (restriction is HardwareRestriction hardwareRestriction)
                {
                    var num12 = GetFlags(new[]
                    {
                        HasEvaluateExpression(hardwareRestriction),
                        !string.IsNullOrEmpty(hardwareRestriction.HardwareKey),
                        !ByteHelper.IsNullOrEmpty(hardwareRestriction.Data)
                    });
                    if (num12 != 0)
                    {
                        writer.Write(8L, 4);
                        writer.Write(3L, 3);
                        writer.Write(num12, 3);
                        if ((num12 & 1) != 0)
                            WriteEvaluationSetup(writer, hardwareRestriction);
                        if ((num12 & 2) != 0)
                            writer.Write(hardwareRestriction.HardwareKey);
                        if ((num12 & 4) != 0)
                            writer.WriteData(hardwareRestriction.Data);
                    }
                }
                else if (restriction is DomainRestriction domainRestriction)
                {
                    var num13 = GetFlags(new[]
                    {
                        HasEvaluateExpression(domainRestriction),
                        !string.IsNullOrEmpty(domainRestriction.Domain),
                        !string.IsNullOrEmpty(domainRestriction.Role)
                    });
                    if (num13 != 0)
                    {
                        writer.Write(8L, 4);
                        writer.Write(2L, 3);
                        writer.Write(num13, 3);
                        if ((num13 & 1) != 0)
                            WriteEvaluationSetup(writer, domainRestriction);
                        if ((num13 & 2) != 0)
                            writer.Write(domainRestriction.Domain);
                        if ((num13 & 4) != 0)
                            writer.Write(domainRestriction.Role);
                    }
                }
                else if (restriction is UsageRestriction usageRestriction)
                {
                    var buildType = string.Empty;
                    var num14 = GetFlags(new[]
                    {
                        HasEvaluateExpression(usageRestriction),
                        !string.IsNullOrEmpty(buildType),
                        usageRestriction.CanRunInVirtualEnvironment.HasValue
                    });
                    if (num14 != 0)
                    {
                        writer.Write(8L, 4);
                        writer.Write(5L, 3);
                        writer.Write(num14, 3);
                        if ((num14 & 1) != 0)
                            WriteEvaluationSetup(writer, usageRestriction);
                        if ((num14 & 2) != 0)
                            writer.Write(string.Equals("c21149739b624bba83c78f87f165a491", buildType, StringComparison.OrdinalIgnoreCase));
                        if ((num14 & 4) != 0)
                            writer.Write(usageRestriction.CanRunInVirtualEnvironment.Value);
                    }
                }
                else if (restriction is BetaRestriction betaRestriction)
                {
                    var num15 = GetFlags(new[]
                    {
                        HasEvaluateExpression(betaRestriction),
                        !string.IsNullOrEmpty(betaRestriction.BuildType),
                        !string.IsNullOrEmpty(betaRestriction.RecentChanges)
                    });
                    if (num15 != 0)
                    {
                        writer.Write(8L, 4);
                        writer.Write(1L, 3);
                        writer.Write(num15, 3);
                        if ((num15 & 1) != 0)
                            WriteEvaluationSetup(writer, betaRestriction);
                        if ((num15 & 2) != 0)
                            writer.Write(betaRestriction.BuildType);
                        if ((num15 & 4) != 0)
                            writer.Write(betaRestriction.RecentChanges);
                    }
                }
            }
        }
    }

    private bool HasEvaluateExpression(Restriction restriction)
    {
        return true;
    }

    private void WriteEvaluationSetup(LicenseWriter writer, Restriction restriction)
    {
        var num = GetFlags(new[]
        {
            !string.IsNullOrEmpty(restriction.Id),
            false,
            true
        });
        writer.Write((long)num, 3);
        if ((num & 1) != 0)
            writer.Write(restriction.Id);
        writer.WriteData(DateTime.Today.AddDays(10.0));
    }

    private static int GetFlags(params bool[] flags)
    {
        var num = 0;
        for (var index = flags.Length - 1; index >= 0; --index)
        {
            num <<= 1;
            num = num | (flags[index] ? 1 : 0);
        }
        return num;
    }
}
