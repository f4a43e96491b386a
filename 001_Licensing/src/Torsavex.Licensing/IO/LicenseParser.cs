/*
 * Turns a text license key into a list of ILicense objects, plus the signed bytes and the
 * signature read after them. Parse hands the text to ParseInto. ParseInto strips dashes and
 * control characters, picks a Base32 or Ascii85 codec on first use, then decodes and unmasks the
 * bytes and walks a bit-packed stream of 4-bit record ids. Records with id 1 or 9 open a new
 * StringLicense, and the other records fill in whichever license was opened last. The chosen codec
 * and the last LicenseData and Signature stay in fields, so one instance carries state from one
 * parse into the next.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Torsavex.Licensing;

internal sealed class LicenseParser
{
    /// <summary>
    /// Chosen by NormalizeText on the first call and never reset here, so later inputs to the same
    /// instance are decoded with the same codec even if they use the other alphabet.
    /// </summary>
    private TextCodec codec;
    /// <summary>
    /// Holds the unmasked bytes from just after the mask up to the signature, and is replaced by
    /// each DecodeLicenses run that reaches the signature.
    /// </summary>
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

    /// <summary>
    /// False both before any parse and when the stored signature array is empty.
    /// </summary>
    public bool HasSignature
    {
        get { return signature != null && signature.Length > 0; }
    }

    /// <summary>
    /// Sets how many leading decoded bytes serve as the mask key and are skipped before the record
    /// stream; zero turns unmasking off. It must be set before Parse, because DecodeLicenses reads
    /// it at decode time.
    /// </summary>
    public int MaskSize
    {
        
        get { return maskSize; }
        
        set { maskSize = value; }
    }

    
    /// <summary>
    /// Starts from StringLicense.DefaultMaskSize; set MaskSize afterwards for payloads masked with
    /// another length.
    /// </summary>
    public LicenseParser()
    {
        MaskSize = StringLicense.DefaultMaskSize;
    }

    
    /// <summary>
    /// Throws ArgumentNullException on null, while format errors surface as
    /// TorsavexLicenseException from ParseInto.
    /// </summary>
    public List<ILicense> Parse(string encodedPayload)
    {
        if (encodedPayload == null) throw new ArgumentNullException("encodedPayload");
        List<ILicense> results = new List<ILicense>();
        ParseInto(results, encodedPayload);
        return results;
    }
    
    /// <summary>
    /// Adds to the caller's list, so licenses decoded before a failure remain in it.
    /// </summary>
    internal void ParseInto(List<ILicense> licenses,
                                                             string encodedLicense)
    {
        string s = NormalizeText(encodedLicense);
        
        // Only decoding is wrapped. Any exception from it, including the InvalidOperationException
        // for a short payload or an unknown record, becomes a TorsavexLicenseException with the
        // status from ToLicenseStatus(0). The BadLicenseFormat thrown by NormalizeText passes
        // through unchanged.
        try
        {
            DecodeLicenses(licenses, s);
        }
        
        catch (Exception) {
            throw new TorsavexLicenseException(LicenseErrorThrower.ToLicenseStatus(0));
        }
    }

    
    /// <summary>
    /// Drops every '-' and control character, so "AB-CD\r\n" becomes "ABCD", then tests the cleaned
    /// text for Base32 before trying Ascii85.
    /// </summary>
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
        
        // When the codec's alphabet includes '-', stripping it would change the data, so the
        // original text is returned with its control characters.
        if (codec.IsValidChar('-')) {
            return text;
        }
        
        return s;
    }
    
    /// <summary>
    /// Decodes the cleaned text, unmasks it in place, then reads records until id 0 or a trial
    /// license, filling licenses, licenseData and signature as it goes.
    /// </summary>
    private void DecodeLicenses(IList<ILicense> licenses,
                                            string text)
    {
        byte[] bytes;
        bytes = codec.Decode(text);
        
        // The payload must hold at least one byte past the mask. With MaskSize 4, a 4-byte result
        // throws, while a 5-byte one leaves one byte of records.
        if (bytes.Length <= MaskSize) {
            throw new InvalidOperationException();
        }
        
        // The first MaskSize bytes are copied out as the key and passed to ByteUtils.XorInPlace
        // with the offset and length of the rest, so the mask bytes themselves stay as they are.
        if (MaskSize > 0) {
            byte[] mask = new byte[MaskSize];
            Array.Copy(bytes, mask, MaskSize);
            ByteUtils.XorInPlace(bytes, mask, MaskSize, bytes.Length - MaskSize);
        }
        
        // The reader starts at offset 0 of the now unmasked array, so it skips the mask bytes to
        // reach the first 4-bit record id; an id of 0 ends the stream at once.
        using (LicenseBinaryReader lr = new LicenseBinaryReader(new MemoryStream(bytes))) {
            lr.SkipBytes(MaskSize);
            int id = (int) lr.ReadBits(4);
            
            // This placeholder receives any records seen before the first id 1 or 9, and it is
            // never added to the list.
            StringLicense license = new StringLicense();
            
            while (id != 0) {
                bool lastLicense = false;
                
                switch (id) {
                    
                    // Id 1 opens a new license. The records 2 to 8, 10 and 11 that follow attach
                    // to it until another license record arrives.
                    case 1:
                        license = new StringLicense();
                        ReadStandardLicense(license, lr);
                        licenses.Add(license);
                        break;
                    
                    case 2:
                        ReadAssembly(license, lr);
                        break;
                    case 3: ReadLicensee(license, lr); break;
                    case 4: ReadProduct(license, lr); break;
                    case 5: ReadComponent(license, lr); break;
                    case 6: ReadField(license, lr); break;
                    case 7: ReadFeature(license, lr); break;
                    case 8: ReadRestrictions(license, lr); break;
                    // A trial license is always the last record, so the loop stops without reading
                    // a terminating id.
                    case 9:
                        license = new StringLicense();
                        ReadTrialLicense(license, lr);
                        licenses.Add(license);
                        lastLicense = true;
                        break;
                    case 10: ReadLicenseeDetails(license, lr); break;
                    case 11: ReadRestrictionsExtended(license, lr); break;
                    
                    // Ids 12 to 15 are not recognized and abort the parse.
                    default:
                        throw new InvalidOperationException();
                }
                
                if (lastLicense) break;
                
                id = (int) lr.ReadBits(4);
            }
            
            // Records are bit-packed, so the signature starts at the next byte boundary, and its
            // position counts from the start of the stream, mask included. With MaskSize 4 and the
            // signature at position 20, licenseData gets bytes 4 to 19, which is 16 bytes.
            int signatureStart = ReadSignature(license, lr);
            int length = signatureStart - MaskSize;
            
            licenseData = new byte[length];
            Array.Copy(bytes, MaskSize, licenseData, 0, length);
        }
    }

    
    /// <summary>
    /// Reads a 4-bit presence mask, then only the fields whose bits are set, in bit order. The
    /// order must stay fixed because nothing in the stream marks where a field begins.
    /// </summary>
    private void ReadStandardLicense(StringLicense license,
                                                       LicenseBinaryReader reader)
    {
        int flags =
            (int) reader.ReadBits(4);
        if (IsBitSet(flags, 0)) {
            license.Id = reader.ReadString();
        }
        if (IsBitSet(flags, 1)) {
            license.IssueDate =
                new DateTime?(reader.ReadDate());
        }
        if (IsBitSet(flags, 2)) {
            license.ExpireDate =
                new DateTime?(reader.ReadDate());
        }
        if (IsBitSet(flags, 3)) {
            license.Type = reader.ReadString();
        }
    }

    
    /// <summary>
    /// Unlike a standard license, the id is a 32-bit number stored as its decimal string, and the
    /// expiry uses ReadLegacyDate. A TrialRestriction is added only when bit 2 supplied ExpireDays.
    /// </summary>
    private void ReadTrialLicense(StringLicense license,
                                                       LicenseBinaryReader reader)
    {
        int flags =
            (int) reader.ReadBits(4);
        if (IsBitSet(flags, 0)) {
            license.Id = reader.ReadUInt32().ToString();
        }
        if (IsBitSet(flags, 1)) {
            license.ExpireDate =
                new DateTime?(reader.ReadLegacyDate());
        }
        var trial = new TrialRestriction();
        if (IsBitSet(flags, 2)) {
            trial.ExpireDays = new int?((int) reader.ReadUInt32());
        }
        if (IsBitSet(flags, 2)) {
            license.Restrictions.Add(trial);
        }
        if (IsBitSet(flags, 3)) {
            license.Type = reader.ReadString();
        }
    }
    
    /// <summary>
    /// All four strings are always consumed, even when the assembled name is empty and nothing is
    /// added, so the reader stays in step.
    /// </summary>
    private void ReadAssembly(StringLicense license,
                                                   LicenseBinaryReader reader)
    {
        string name = reader.ReadString();
        string version = reader.ReadString();
        var assembly = new AssemblyDescriptor(name, version) {
            Culture = reader.ReadString(),
            PublicKeyToken = reader.ReadString()
        };
        
        string assemblyName = assembly.ToString();
        
        if (String.IsNullOrEmpty(assemblyName) == false) {
            license.Assemblies.Add(assemblyName);
        }
    }
    
    /// <summary>
    /// Replaces any licensee set by an earlier record on the same license.
    /// </summary>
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
    
    /// <summary>
    /// Extended form with a 6-bit mask that adds Url and raw Data. Like ReadLicensee, it replaces
    /// the licensee outright rather than merging.
    /// </summary>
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
    
    /// <summary>
    /// The string is always read, and an empty or null component is skipped.
    /// </summary>
    private void ReadComponent(StringLicense license,
                                                  LicenseBinaryReader reader)
    {
        string component = reader.ReadString();
        
        if (String.IsNullOrEmpty(component) == false) {
            license.Components.Add(component);
        }
    }
    
    /// <summary>
    /// A missing id or name defaults to String.Empty, and the data array is read whatever the flags
    /// say.
    /// </summary>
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
    
    /// <summary>
    /// The 5 flag bits come before the name, which is always present, so the name is read ahead of
    /// any optional field.
    /// </summary>
    private void ReadFeature(StringLicense license,
                                                      LicenseBinaryReader reader)
    {
        int flags =
            (int) reader.ReadBits(5);
        var feature =
            new Feature(reader.ReadString());
        if (IsBitSet(flags, 0)) {
            feature.Id = reader.ReadString();
        }
        if (IsBitSet(flags, 1)) {
            feature.ExpireDate =
                new DateTime?(reader.ReadDate());
        }
        if (IsBitSet(flags, 2)) {
            feature.Description = reader.ReadString();
        }
        if (IsBitSet(flags, 3)) {
            feature.Key = reader.ReadByteArray();
        }
        if (IsBitSet(flags, 4)) {
            feature.Data = reader.ReadByteArray();
        }
        license.Features.Add(
            feature);
    }
    
    /// <summary>
    /// Types 1 to 5 pick a reader. Other 3-bit values consume nothing more and add nothing, so the
    /// next 4 bits are taken as the following record id.
    /// </summary>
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
    
    /// <summary>
    /// Same dispatch as ReadRestrictions, reached through record id 11 instead of 8.
    /// </summary>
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
    
    /// <summary>
    /// Bit 0 pulls in the shared fields through ReadRestrictionBase, which reads its own 3-bit mask
    /// before BuildType and RecentChanges are read.
    /// </summary>
    private Restriction ReadBetaRestriction(LicenseBinaryReader reader)
    {
        var beta = new BetaRestriction();
        int flags =
            (int) reader.ReadBits(3);
        if (IsBitSet(flags, 0)) {
            this.ReadRestrictionBase(reader, beta);
        }
        if (IsBitSet(flags, 1)) {
            beta.BuildType = reader.ReadString();
        }
        if (IsBitSet(flags, 2)) {
            beta.RecentChanges =
                reader.ReadString();
        }
        return beta;
    }
    
    private Restriction ReadDomainRestriction(LicenseBinaryReader reader)
    {
        var domain = new DomainRestriction();
        int flags =
            (int) reader.ReadBits(3);
        if (IsBitSet(flags, 0)) {
            this.ReadRestrictionBase(reader, domain);
        }
        if (IsBitSet(flags, 1)) {
            domain.Domain = reader.ReadString();
        }
        if (IsBitSet(flags, 2)) {
            domain.Role = reader.ReadString();
        }
        return domain;
    }
    
    /// <summary>
    /// Same layout as the other restrictions: the base fields, then the key string, then the byte
    /// array.
    /// </summary>
    private Restriction ReadHardwareRestriction(LicenseBinaryReader reader)
    {
        var hardware = new HardwareRestriction();
        int flags =
            (int) reader.ReadBits(3);
        if (IsBitSet(flags, 0)) {
            this.ReadRestrictionBase(reader, hardware);
        }
        if (IsBitSet(flags, 1)) {
            hardware.HardwareKey = reader.ReadString();
        }
        if (IsBitSet(flags, 2)) {
            hardware.Data = reader.ReadByteArray();
        }
        return hardware;
    }
    
    /// <summary>
    /// Uses a 6-bit mask. Each count is read as an unsigned 32-bit value and cast to int, and
    /// RunTime is built from a tick count.
    /// </summary>
    private Restriction ReadTrialRestriction(LicenseBinaryReader reader)
    {
        var trial = new TrialRestriction();
        int flags =
            (int) reader.ReadBits(6);
        if (IsBitSet(flags, 0)) {
            this.ReadRestrictionBase(reader, trial);
        }
        if (IsBitSet(flags, 1)) {
            trial.ExpireDays =
                new int?((int) reader.ReadUInt32());
        }
        if (IsBitSet(flags, 2)) {
            trial.RunCount =
                new int?((int) reader.ReadUInt32());
        }
        if (IsBitSet(flags, 3)) {
            trial.RunInstances =
                new int?((int) reader.ReadUInt32());
        }
        if (IsBitSet(flags, 4)) {
            trial.RunTime =
                new TimeSpan?(TimeSpan.FromTicks(reader.ReadTicks()));
        }
        if (IsBitSet(flags, 5)) {
            trial.Terms =
                reader.ReadString();
        }
        return trial;
    }
    
    /// <summary>
    /// One bit chooses between two fixed Usage strings, and a second bit, when flagged, becomes the
    /// nullable virtual-environment setting.
    /// </summary>
    private Restriction ReadUsageRestriction(LicenseBinaryReader reader)
    {
        var usage = new UsageRestriction();
        int flags =
            (int) reader.ReadBits(3);
        if (IsBitSet(flags, 0)) {
            this.ReadRestrictionBase(reader, usage);
        }
        if (IsBitSet(flags, 1)) {
            usage.Usage = reader.ReadBit() ? StringDecoder.Decode("", 62477) : StringDecoder.Decode("", 63437);
        }
        if (IsBitSet(flags, 2)) {
            usage.CanRunInVirtualEnvironment =
                new bool?(reader.ReadBit());
        }
        return usage;
    }
    
    /// <summary>
    /// Flag bit 1 guards a single bit that is read and dropped. The read still has to happen so
    /// that later fields start at the right position.
    /// </summary>
    private void ReadRestrictionBase(LicenseBinaryReader reader,
                                                    Restriction restriction)
    {
        int flags =
            (int) reader.ReadBits(3);
        if (IsBitSet(flags, 0)) {
            restriction.Id = reader.ReadString();
        }
        if (IsBitSet(flags, 1)) {
            reader.ReadBit();
        }
        if (IsBitSet(flags, 2)) {
            restriction.ExpireDate =
                new DateTime?(reader.ReadDate());
        }
    }
    
    /// <summary>
    /// Aligns to a byte boundary, records that offset for DecodeLicenses, then reads the signature
    /// array into the field. The license argument is not used.
    /// </summary>
    private int ReadSignature(StringLicense license,
                              LicenseBinaryReader reader)
    {
        reader.AlignToByte();
        int signatureStart =
            (int) reader.BaseStream.Position;
        signature = reader.ReadByteArray();
        return signatureStart;
    }
    
    /// <summary>
    /// Tests bit n counted from the least significant end, so flags 5 (binary 101) has bits 0 and 2
    /// set.
    /// </summary>
    private static bool IsBitSet(int flags, int bit)
    {
        return (flags & (1 << bit)) != 0;
    }
}
