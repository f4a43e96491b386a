#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Torsavex.Licensing;

internal sealed class LicenseParser
{
    private TextCodec codec;
    private byte[] licenseData;
    private byte[] signature;
    private int maskSize;

    public byte[] LicenseData
    {
        
        get { return licenseData; }
    }
    
    public byte[] Signature
    {
        
        get { return signature; }
    }

    public bool HasSignature
    {
        get { return signature != null && signature.Length > 0; }
    }

    public int MaskSize
    {
        
        get { return maskSize; }
        
        set { maskSize = value; }
    }

    
    public LicenseParser()
    {
        MaskSize = StringLicense.DefaultMaskSize;
    }

    
    public List<ILicense> Parse(string encodedPayload)
    {
        if (encodedPayload == null) throw new ArgumentNullException("encodedPayload");
        List<ILicense> results = new List<ILicense>();
        ParseInto(results, encodedPayload);
        return results;
    }
    
    internal void ParseInto(List<ILicense> licenses,
                                                             string encodedLicense)
    {
        string s = NormalizeText(encodedLicense);
        
        try
        {
            DecodeLicenses(licenses, s);
        }
        
        catch (Exception) {
            throw new TorsavexLicenseException(LicenseErrorThrower.ToLicenseStatus(0));
        }
    }

    
    private string NormalizeText(string text)
    {
        StringBuilder result = new StringBuilder();
        
        for (var i = 0; i < text.Length; i++) {
            char c = text[i];
            
            if (c == '-') continue;
            if (Char.IsControl(c)) continue;
            
            result.Append(c);
        }
        
        string s = result.ToString();
        
        if (codec == null) {
            
            if (Base32Codec.IsValid(s)) {
                codec = new Base32Codec();
            }
            
            else if (Ascii85Codec.IsValidText(text)) {
                codec = new Ascii85Codec();
            }
            
            else {
                throw new TorsavexLicenseException(Torsavex.Licensing.LicenseStatus.BadLicenseFormat);
            }
        }
        
        if (codec.IsValidChar('-')) {
            return text;
        }
        
        return s;
    }
    
    private void DecodeLicenses(IList<ILicense> licenses,
                                            string text)
    {
        byte[] lc;
        lc = codec.Decode(text);
        
        if (lc.Length <= MaskSize) {
            throw new InvalidOperationException();
        }
        
        if (MaskSize > 0) {
            byte[] mask = new byte[MaskSize];
            Array.Copy(lc, mask, MaskSize);
            ByteUtils.XorInPlace(lc, mask, MaskSize, lc.Length - MaskSize);
        }
        
        using (LicenseBinaryReader lr = new LicenseBinaryReader(new MemoryStream(lc))) {
            lr.SkipBytes(MaskSize);
            int id = (int) lr.ReadBits(4);
            
            StringLicense ksip = new StringLicense();
            
            while (id != 0) {
                bool lastLicense = false;
                
                switch (id) {
                    
                    case 1:
                        ksip = new StringLicense();
                        ReadStandardLicense(ksip, lr);
                        licenses.Add(ksip);
                        break;
                    
                    case 2:
                        ReadVersionInfo(ksip, lr);
                        break;
                    case 3: ReadLicensee(ksip, lr); break;
                    case 4: ReadProduct(ksip, lr); break;
                    case 5: ReadComponent(ksip, lr); break;
                    case 6: ReadField(ksip, lr); break;
                    case 7: ReadFeature(ksip, lr); break;
                    case 8: ReadRestrictions(ksip, lr); break;
                    case 9:
                        ksip = new StringLicense();
                        ReadTrialLicense(ksip, lr);
                        licenses.Add(ksip);
                        lastLicense = true;
                        break;
                    case 10: ReadLicenseeDetails(ksip, lr); break;
                    case 11: ReadRestrictionsExtended(ksip, lr); break;
                    
                    default:
                        throw new InvalidOperationException();
                }
                
                if (lastLicense) break;
                
                id = (int) lr.ReadBits(4);
            }
            
            int pp = ReadSignature(ksip, lr);
            int le = pp - MaskSize;
            
            licenseData = new byte[le];
            Array.Copy(lc, MaskSize, licenseData, 0, le);
        }
    }

    
    private void ReadStandardLicense(StringLicense license,
                                                       LicenseBinaryReader reader)
    {
        int str =
            (int) reader.ReadBits(4);
        if (IsBitSet(str, 0)) {
            license.Id = reader.ReadString();
        }
        if (IsBitSet(str, 1)) {
            license.IssueDate =
                new DateTime?(reader.ReadDate());
        }
        if (IsBitSet(str, 2)) {
            license.ExpireDate =
                new DateTime?(reader.ReadDate());
        }
        if (IsBitSet(str, 3)) {
            license.Type = reader.ReadString();
        }
    }

    
    private void ReadTrialLicense(StringLicense license,
                                                       LicenseBinaryReader reader)
    {
        int str =
            (int) reader.ReadBits(4);
        if (IsBitSet(str, 0)) {
            license.Id = reader.ReadUInt32().ToString();
        }
        if (IsBitSet(str, 1)) {
            license.ExpireDate =
                new DateTime?(reader.ReadLegacyDate());
        }
        var ll = new TrialRestriction();
        if (IsBitSet(str, 2)) {
            ll.ExpireDays = new int?((int) reader.ReadUInt32());
        }
        if (IsBitSet(str, 2)) {
            license.Restrictions.Add(ll);
        }
        if (IsBitSet(str, 3)) {
            license.Type = reader.ReadString();
        }
    }
    
    private void ReadVersionInfo(StringLicense license,
                                                   LicenseBinaryReader reader)
    {
        string name = reader.ReadString();
        string vr = reader.ReadString();
        var info = new AssemblyDescriptor(name, vr) {
            Culture = reader.ReadString(),
            PublicKeyToken = reader.ReadString()
        };
        
        string vs = info.ToString();
        
        if (String.IsNullOrEmpty(vs) == false) {
            license.Assemblies.Add(vs);
        }
    }
    
    private void ReadLicensee(StringLicense license,
                                                    LicenseBinaryReader reader)
    {
        int flags = (int) reader.ReadBits(4);
        var licensee = new Licensee();
        if (IsBitSet(flags, 0)) {
            licensee.Id = reader.ReadString();
        }
        if (IsBitSet(flags, 1)) {
            licensee.Name = reader.ReadString();
        }
        if (IsBitSet(flags, 2)) {
            licensee.ContactInfo = reader.ReadString();
        }
        if (IsBitSet(flags, 3)) {
            licensee.Company = reader.ReadString();
        }
        license.Licensee = licensee;
    }
    
    private void ReadLicenseeDetails(StringLicense license,
                                                       LicenseBinaryReader reader)
    {
        int flags = (int) reader.ReadBits(6);
        var licensee = new Licensee();
        if (IsBitSet(flags, 0)) {
            licensee.Id = reader.ReadString();
        }
        if (IsBitSet(flags, 1)) {
            licensee.Name = reader.ReadString();
        }
        if (IsBitSet(flags, 2)) {
            licensee.ContactInfo = reader.ReadString();
        }
        if (IsBitSet(flags, 3)) {
            licensee.Company = reader.ReadString();
        }
        if (IsBitSet(flags, 4)) {
            licensee.Url = reader.ReadString();
        }
        if (IsBitSet(flags, 5)) {
            licensee.Data = reader.ReadByteArray();
        }
        license.Licensee = licensee;
    }
    
    private void ReadProduct(StringLicense license,
                                                   LicenseBinaryReader reader)
    {
        int flags = (int) reader.ReadBits(6);
        var product = new Product();
        if (IsBitSet(flags, 0)) {
            product.Id = reader.ReadString();
        }
        if (IsBitSet(flags, 1)) {
            product.Name = reader.ReadString();
        }
        if (IsBitSet(flags, 2)) {
            product.Version = reader.ReadString();
        }
        if (IsBitSet(flags, 3)) {
            product.Copyright = reader.ReadString();
        }
        if (IsBitSet(flags, 4)) {
            product.Url = reader.ReadString();
        }
        if (IsBitSet(flags, 5)) {
            product.Description = reader.ReadString();
        }
        license.Product = product;
    }
    
    private void ReadComponent(StringLicense license,
                                                  LicenseBinaryReader reader)
    {
        string component = reader.ReadString();
        
        if (String.IsNullOrEmpty(component) == false) {
            license.Components.Add(component);
        }
    }
    
    private void ReadField(StringLicense license,
                                              LicenseBinaryReader reader)
    {
        int flags = (int) reader.ReadBits(2);
        string id = String.Empty;
        if (IsBitSet(flags, 0)) {
            id = reader.ReadString();
        }
        string name = String.Empty;
        if (IsBitSet(flags, 1)) {
            name = reader.ReadString();
        }
        byte[] data = reader.ReadByteArray();
        var field = new Field(name, data);
        field.Id = id;
        license.Fields.Add(field);
    }
    
    private void ReadFeature(StringLicense license,
                                                      LicenseBinaryReader reader)
    {
        int str =
            (int) reader.ReadBits(5);
        var feature =
            new Feature(reader.ReadString());
        if (IsBitSet(str, 0)) {
            feature.Id = reader.ReadString();
        }
        if (IsBitSet(str, 1)) {
            feature.ExpireDate =
                new DateTime?(reader.ReadDate());
        }
        if (IsBitSet(str, 2)) {
            feature.Description = reader.ReadString();
        }
        if (IsBitSet(str, 3)) {
            feature.Key = reader.ReadByteArray();
        }
        if (IsBitSet(str, 4)) {
            feature.Data = reader.ReadByteArray();
        }
        license.Features.Add(
            feature);
    }
    
    private void ReadRestrictions(StringLicense license,
                                                    LicenseBinaryReader reader)
    {
        Restriction r = null;
        
        int type =
            (int) reader.ReadBits(3);
        switch (type) {
            
            case 1: r = this.ReadBetaRestriction(reader); break;
            
            case 2: r = ReadDomainRestriction(reader); break;
            
            case 3: r = ReadHardwareRestriction(reader); break;
            
            case 4: r = ReadTrialRestriction(reader); break;
            
            case 5: r = ReadUsageRestriction(reader); break;
        }
        
        if (r != null) {
            license.Restrictions.Add(r);
        }
    }
    
    private void ReadRestrictionsExtended(StringLicense license,
                                                    LicenseBinaryReader reader)
    {
        Restriction r = null;
        
        int type =
            (int) reader.ReadBits(3);
        switch (type) {
            
            case 1: r = this.ReadBetaRestriction(reader); break;
            
            case 2: r = ReadDomainRestriction(reader); break;
            
            case 3: r = ReadHardwareRestriction(reader); break;
            
            case 4: r = ReadTrialRestriction(reader); break;
            
            case 5: r = ReadUsageRestriction(reader); break;
        }
        
        if (r != null) {
            license.Restrictions.Add(r);
        }
    }
    
    private Restriction ReadBetaRestriction(LicenseBinaryReader reader)
    {
        var rjp = new BetaRestriction();
        int flags =
            (int) reader.ReadBits(3);
        if (IsBitSet(flags, 0)) {
            this.ReadRestrictionBase(reader, rjp);
        }
        if (IsBitSet(flags, 1)) {
            rjp.BuildType = reader.ReadString();
        }
        if (IsBitSet(flags, 2)) {
            rjp.RecentChanges =
                reader.ReadString();
        }
        return rjp;
    }
    
    private Restriction ReadDomainRestriction(LicenseBinaryReader reader)
    {
        var sip = new DomainRestriction();
        int flags =
            (int) reader.ReadBits(3);
        if (IsBitSet(flags, 0)) {
            this.ReadRestrictionBase(reader, sip);
        }
        if (IsBitSet(flags, 1)) {
            sip.Domain = reader.ReadString();
        }
        if (IsBitSet(flags, 2)) {
            sip.Role = reader.ReadString();
        }
        return sip;
    }
    
    private Restriction ReadHardwareRestriction(LicenseBinaryReader reader)
    {
        var uip = new HardwareRestriction();
        int flags =
            (int) reader.ReadBits(3);
        if (IsBitSet(flags, 0)) {
            this.ReadRestrictionBase(reader, uip);
        }
        if (IsBitSet(flags, 1)) {
            uip.HardwareKey = reader.ReadString();
        }
        if (IsBitSet(flags, 2)) {
            uip.Data = reader.ReadByteArray();
        }
        return uip;
    }
    
    private Restriction ReadTrialRestriction(LicenseBinaryReader reader)
    {
        var oap = new TrialRestriction();
        int flags =
            (int) reader.ReadBits(6);
        if (IsBitSet(flags, 0)) {
            this.ReadRestrictionBase(reader, oap);
        }
        if (IsBitSet(flags, 1)) {
            oap.ExpireDays =
                new int?((int) reader.ReadUInt32());
        }
        if (IsBitSet(flags, 2)) {
            oap.RunCount =
                new int?((int) reader.ReadUInt32());
        }
        if (IsBitSet(flags, 3)) {
            oap.RunInstances =
                new int?((int) reader.ReadUInt32());
        }
        if (IsBitSet(flags, 4)) {
            oap.RunTime =
                new TimeSpan?(TimeSpan.FromTicks(reader.ReadTicks()));
        }
        if (IsBitSet(flags, 5)) {
            oap.Terms =
                reader.ReadString();
        }
        return oap;
    }
    
    private Restriction ReadUsageRestriction(LicenseBinaryReader reader)
    {
        var lrp = new UsageRestriction();
        int flags =
            (int) reader.ReadBits(3);
        if (IsBitSet(flags, 0)) {
            this.ReadRestrictionBase(reader, lrp);
        }
        if (IsBitSet(flags, 1)) {
            lrp.Usage = reader.ReadBit() ? StringDecoder.Decode("", 62477) : StringDecoder.Decode("", 63437);
        }
        if (IsBitSet(flags, 2)) {
            lrp.CanRunInVirtualEnvironment =
                new bool?(reader.ReadBit());
        }
        return lrp;
    }
    
    private void ReadRestrictionBase(LicenseBinaryReader reader,
                                                    Restriction restriction)
    {
        int str =
            (int) reader.ReadBits(3);
        if (IsBitSet(str, 0)) {
            restriction.Id = reader.ReadString();
        }
        if (IsBitSet(str, 1)) {
            reader.ReadBit();
        }
        if (IsBitSet(str, 2)) {
            restriction.ExpireDate =
                new DateTime?(reader.ReadDate());
        }
    }
    
    private int ReadSignature(StringLicense license,
                              LicenseBinaryReader reader)
    {
        reader.AlignToByte();
        int pp =
            (int) reader.BaseStream.Position;
        signature = reader.ReadByteArray();
        return pp;
    }
    
    private static bool IsBitSet(int flags, int bit)
    {
        return (flags & (1 << bit)) != 0;
    }
}
