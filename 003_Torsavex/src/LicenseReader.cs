/*
 * Turns a masked license text into license objects. RemoveMask drops dashes and control characters
 * and, on its first call, picks a Base32 or Ascii85 codec that later calls reuse.
 * DeserializeLicenses decodes the text to bytes, runs the leading MaskSize bytes over the rest
 * through ArrayHelper.XorWithMask, then reads 4-bit block tags: tags 1 and 9 start a new license,
 * and other tags fill the current one. After the blocks come a byte alignment, the SerializedData
 * copy and the trailing bytes exposed as Key. Any failure during deserialization surfaces as a
 * TorsavexLicenseException with BadLicenseFormat.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Torsavex.Licensing;

#region LicenseReader

/// <summary>
/// Keeps state between calls: the chosen codec, plus the SerializedData and Key from the most
/// recent parse. A later parse overwrites both values.
/// </summary>
internal sealed class LicenseReader
{
    #region Constructors

    public LicenseReader ()
    {
        // MaskSize sets the header length used for the XOR, for the bytes skipped before reading
        // and for the SerializedData offset. Change it before parsing if the data uses a different
        // header size.
        MaskSize    = StringLicense.DefaultMaskSize;
    }

    #endregion
    #region Fields

    /// <summary>
    /// Set by the first RemoveMask call and never reset. One reader instance therefore decodes
    /// every later text with the same codec, whatever that text's encoding is.
    /// </summary>
    BaseCodec                               mask;
    /// <summary>
    /// Holds the bytes between the header and the aligned end of the blocks, as left in dataBuf
    /// after the XOR step.
    /// </summary>
    byte[]                                  serializedData;
    /// <summary>
    /// Holds the trailing bytes read by ReadSerializedLicense after the last block.
    /// </summary>
    byte[]                                  maskData;

    #endregion
    #region Properties

    public byte[] SerializedData
    {
        get
        {
            return serializedData;
        }
    }

    public byte[] Key
    {
        get
        {
            return maskData;
        }
    }

    public bool HasKey
    {
        get
        {
            // Both null (before any parse) and a zero-length trailing read count as having no key.
            return maskData != null && maskData.Length != 0;
        }
    }

        /// <summary>
        /// Size of the mask.
        /// </summary>
        public int MaskSize
    {
        get;
        set;
    }

    #endregion
    #region Public Methods

    public List<ILicense> ParseLicenses(string maskedLicense)
    {
        if (maskedLicense == null)
        {
            // Only this public entry checks for null. ParseLicensesInto assumes its caller already
            // did.
            throw new ArgumentNullException (StringResources.LookupString (13287));
        }

        var result = new List<ILicense> ();

        // The list starts empty, so it holds only the licenses from this text.
        ParseLicensesInto (result, maskedLicense);

        return result;
    }

    #endregion
    #region Internal Methods

    internal void ParseLicensesInto(List<ILicense> licenses, string maskedLicense)
    {
        // Called outside the try block. When no codec fits, its own BadLicenseFormat exception
        // passes through unchanged rather than being rewrapped.
        var serializedLicense = RemoveMask (maskedLicense);

        try
        {
            DeserializeLicenses (licenses, serializedLicense);
        }
        catch (Exception)
        {
            // All exceptions from decoding and reading end up here, including the
            // InvalidOperationException thrown for short data or an unknown tag. The original
            // exception is discarded.
            throw new TorsavexLicenseException (LicenseStatus.BadLicenseFormat);
        }
    }

    string RemoveMask(string maskedLicense)
    {
        var trimmed = new StringBuilder ();

        // Drops '-' and control characters such as CR, LF and tab, and keeps everything else,
        // spaces included. For example, "AB-CD\r\nEF" becomes "ABCDEF".
        for (int i = 0; i < maskedLicense.Length; i++)
        {
            var c = maskedLicense[i];

            if  (c == '-')
            {
            }
            else if (Char.IsControl (c))
            {
            }
            else
            {
                trimmed.Append (c);
            }
        }
        var result = trimmed.ToString ();

        if  (mask == null)
        {
            //still not set look for the mask

            if (Base32Codec.IsValidEncodedText (result))
            {
                mask = new Base32Codec ();
            }
            else if (Ascii85Codec.IsValidEncoding (maskedLicense))
            {
                mask = new Ascii85Codec ();
            }
            else
            {
                throw new TorsavexLicenseException (LicenseStatus.BadLicenseFormat);
            }
        }

        //dash is a valid mask char, keep the text as it is
        if (mask.CanEncodeChar ('-'))
        {
            // When the codec treats '-' as data, the original text is returned with its dashes and
            // control characters intact, because stripping them would corrupt the encoding.
            return maskedLicense;
        }
        else
        {
            return result;
        }
    }

    void DeserializeLicenses(IList<ILicense> licenses, string serializedLicense)
    {
        var dataBuf = mask.DecodeToBytes (serializedLicense);

        // There must be at least one byte beyond the header. For example, with MaskSize 4, a
        // 4-byte buffer throws, and ParseLicensesInto turns that into BadLicenseFormat.
        if (dataBuf.Length <= MaskSize)
        {
            throw new InvalidOperationException ();
        }

        var headerLength = MaskSize;

        // With MaskSize 0, this XOR step is skipped and SkipBytes later skips nothing.
        if (headerLength > 0)
        {
            // The header is copied out first so the XOR step reads its key bytes from a separate
            // array, not from the buffer it is changing.
            var dataPart = new byte[MaskSize];
            Array.Copy (dataBuf, dataPart, MaskSize);

            ArrayHelper.XorWithMask (dataBuf, dataPart, MaskSize, dataBuf.Length - MaskSize);
        }

        using (var reader = new LicenseBinaryReader (new MemoryStream (dataBuf)))
        {
            // Bit reading starts right after the header, so the header bytes are never read as
            // tags.
            reader.SkipBytes (MaskSize);

            // A 4-bit tag gives values 0 to 15. Zero ends the loop, even before any license has
            // been added.
            int nextLicenseBlock = (int)reader.ReadBits (4);

            // Placeholder for blocks that arrive before any tag 1 or 9. Those blocks fill an
            // object that is never added to the list.
            StringLicense license = new StringLicense ();

            var lastBlock = false;

            while (nextLicenseBlock != 0)
            {
                switch (nextLicenseBlock)
                {
                    case 1:
                        {
                            // Each tag 1 begins a new license built from the masked text. Tags
                            // that follow attach to it until the next 1 or 9.
                            license = new StringLicense (serializedLicense, null, null);
                            DeserializeStringLicense (license, reader);
                            licenses.Add (license);
                        }
                        break;
                    case 9:
                        {
                            // A legacy block ends the loop without reading another tag, so
                            // anything after it is treated as trailing data.
                            license = new StringLicense (serializedLicense, null, null);
                            DeserializeLegacyLicense (license, reader);
                            licenses.Add (license);
                            lastBlock = true;
                        }
                        break;
                    #region Core Blocks

                    // These tags add to or replace parts of whichever license is current.
                    case 0x02:
                        DeserializeAssembly (license, reader);
                        break;
                    case 0x03:
                        DeserializeLicensee (license, reader);
                        break;
                    case 0x04:
                        DeserializeProduct (license, reader);
                        break;
                    case 0x05:
                        DeserializeComponents (license, reader);
                        break;
                    case 0x06:
                        DeserializeFields (license, reader);
                        break;
                    case 0x07:
                        DeserializeFeature (license, reader);
                        break;
                    case 0x0A:
                        DeserializeLicenseeDetails (license, reader);
                        break;

                    #endregion
                    #region Restrictions

                    // Tags 8 and 11 go through the same restriction reader, which reads its own
                    // 3-bit subtype.
                    case 0x08:
                    case 0x0B:
                        DeserializeRestrictions (license, reader);
                        break;

                    #endregion
                    // Tags 12 to 15 land here, because only 1 to 11 are handled.
                    default:
                        throw new InvalidOperationException ();
                }

                if (lastBlock)
                {
                    break;
                }

                nextLicenseBlock = (int)reader.ReadBits (4);
            }

            // The reader's position is an absolute offset in dataBuf, so the header length is
            // subtracted. For example, with MaskSize 4 and position 20, 16 bytes are copied from
            // offset 4.
            var serializedDataLength = ReadSerializedLicense (license, reader) - MaskSize;

            serializedData = new byte[serializedDataLength];
            Array.Copy (dataBuf, MaskSize, serializedData, 0, serializedDataLength);
        }
    }

    void DeserializeStringLicense(StringLicense license, LicenseBinaryReader reader)
    {
        // Each of the four bits marks one optional field, and the fields are read in bit order. A
        // writer must emit them in the same order or every later read shifts.
        var flags = (int)reader.ReadBits (4);

        if (HasFlag (flags, 0))
        {
            license.Id = reader.ReadString ();
        }

        if (HasFlag (flags, 1))
        {
            // Modern licenses store nullable dates, while the legacy block at tag 9 reads a plain
            // DateTime.
            license.IssueDate = reader.ReadNullableDateTime ();
        }

        if (HasFlag (flags, 2))
        {
            license.ExpireDate = reader.ReadNullableDateTime ();
        }

        if (HasFlag (flags, 3))
        {
            license.Type = reader.ReadString ();
        }
    }

    void DeserializeLegacyLicense(StringLicense license, LicenseBinaryReader reader)
    {
        var flags = (int)reader.ReadBits (4);

        if (HasFlag (flags, 0))
        {
            // Legacy ids are stored as numbers and turned into strings here.
            license.Id = reader.ReadNumber ().ToString ();
        }

        if (HasFlag (flags, 1))
        {
            license.ExpireDate = reader.ReadDateTime ();
        }

        // The trial restriction is attached only when bit 2 is set. Otherwise it is dropped.
        var trial = new TrialRestriction ();

        if (HasFlag (flags, 2))
        {
            trial.ExpireDays = (int)reader.ReadNumber ();
            license.Restrictions.Add (trial);
        }

        if (HasFlag (flags, 3))
        {
            license.Type = reader.ReadString ();
        }
    }

    void DeserializeAssembly(StringLicense license, LicenseBinaryReader reader)
    {
        var name = reader.ReadString ();
        var value = reader.ReadString ();

        // Object-initializer values are evaluated after the constructor arguments, so the stream
        // order is name, value, culture, then token.
        var assembly = new AssemblyIdentity (name, value)
        {
            Culture = reader.ReadString (),
            PublicKeyToken = reader.ReadString ()
        }.ToString ();

        // All four strings are consumed either way. Only a non-empty identity string is added.
        if (!String.IsNullOrEmpty (assembly))
        {
            license.Assemblies.Add (assembly);
        }
    }

    void DeserializeLicensee(StringLicense license, LicenseBinaryReader reader)
    {
        var flags = (int)reader.ReadBits (4);

        var licensee = new Licensee ();

        if (HasFlag (flags, 0))
        {
            licensee.Id = reader.ReadString ();
        }

        if (HasFlag (flags, 1))
        {
            licensee.Name = reader.ReadString ();
        }

        if (HasFlag (flags, 2))
        {
            licensee.ContactInfo = reader.ReadString ();
        }

        if (HasFlag (flags, 3))
        {
            licensee.Company = reader.ReadString ();
        }

        // A later tag 3 or tag 10 replaces this licensee entirely, without merging fields.
        license.Licensee = licensee;
    }

    void DeserializeLicenseeDetails(StringLicense license, LicenseBinaryReader reader)
    {
        // Uses six flag bits instead of four: the four fields of tag 3 plus Url and Data.
        var flags = (int)reader.ReadBits (6);

        var licensee = new Licensee ();

        if (HasFlag (flags, 0))
        {
            licensee.Id = reader.ReadString ();
        }

        if (HasFlag (flags, 1))
        {
            licensee.Name = reader.ReadString ();
        }

        if (HasFlag (flags, 2))
        {
            licensee.ContactInfo = reader.ReadString ();
        }

        if (HasFlag (flags, 3))
        {
            licensee.Company = reader.ReadString ();
        }

        if (HasFlag (flags, 4))
        {
            licensee.Url = reader.ReadString ();
        }

        if (HasFlag (flags, 5))
        {
            licensee.Data = reader.ReadBytes ();
        }

        license.Licensee = licensee;
    }

    void DeserializeProduct(StringLicense license, LicenseBinaryReader reader)
    {
        var flags = (int)reader.ReadBits (6);

        var product = new Product();

        if (HasFlag (flags, 0))
        {
            product.Id = reader.ReadString ();
        }

        if (HasFlag (flags, 1))
        {
            product.Name = reader.ReadString ();
        }

        if (HasFlag (flags, 2))
        {
            product.Version = reader.ReadString ();
        }

        if (HasFlag (flags, 3))
        {
            product.Copyright = reader.ReadString ();
        }

        if (HasFlag (flags, 4))
        {
            product.Url = reader.ReadString ();
        }

        if (HasFlag (flags, 5))
        {
            product.Description = reader.ReadString ();
        }

        // Each tag 4 replaces any earlier product on the current license.
        license.Product = product;
    }

    void DeserializeComponents(StringLicense license, LicenseBinaryReader reader)
    {
        // Each tag 5 carries a single component, so several components need several tags. Null or
        // empty names are skipped.
        var component = reader.ReadString ();

        if (!String.IsNullOrEmpty (component))
        {
            license.Components.Add (component);
        }
    }

    void DeserializeFields(StringLicense license, LicenseBinaryReader reader)
    {
        Field field;
        // With only two flags, a missing id or type stays an empty string, but the data bytes are
        // always read.
        var flags = (int)reader.ReadBits (2);

        var fieldId = string.Empty;

        if (HasFlag (flags, 0))
        {
            fieldId = reader.ReadString ();
        }

        var fieldType = string.Empty;

        if (HasFlag (flags, 1))
        {
            fieldType = reader.ReadString ();
        }

        var data = reader.ReadBytes ();

        field = new Torsavex.Licensing.Field (fieldType, data);
        field.Id = fieldId;

        license.Fields.Add (field);
    }

    void DeserializeFeature(StringLicense license, LicenseBinaryReader reader)
    {
        var flags = (int)reader.ReadBits (5);

        // The name is read unconditionally, after the 5-bit flags and before any flagged field.
        var feature = new Torsavex.Licensing.Feature(reader.ReadString());

        if (HasFlag (flags, 0))
        {
            feature.Id = reader.ReadString ();
        }

        if (HasFlag (flags, 1))
        {
            feature.ExpireDate = reader.ReadNullableDateTime ();
        }

        if (HasFlag (flags, 2))
        {
            feature.Description = reader.ReadString ();
        }

        if (HasFlag (flags, 3))
        {
            feature.Key = reader.ReadBytes ();
        }

        if (HasFlag (flags, 4))
        {
            feature.Data = reader.ReadBytes ();
        }

        license.Features.Add (feature);
    }

    #region Restrictions

    void DeserializeRestrictions(StringLicense license, LicenseBinaryReader reader)
    {
        // Subtypes 0, 6 and 7 build nothing and read nothing more, so the next bits are read as
        // the following tag.
        var restrictionType = (int)reader.ReadBits (3);

        Restriction restriction = null;
        switch (restrictionType)
        {
            case 1:
                restriction = DeserializeBetaRestriction (reader);
                break;
            case 2:
                restriction = DeserializeDomainRestriction (reader);
                break;
            case 3:
                restriction = DeserializeHardwareRestriction (reader);
                break;
            case 4:
                restriction = DeserializeTrialRestriction (reader);
                break;
            case 5:
                restriction = DeserializeUsageRestriction (reader);
                break;
        }

        if (restriction != null)
        {
            license.Restrictions.Add(restriction);
        }
    }

    Restriction DeserializeBetaRestriction(LicenseBinaryReader reader)
    {
        var restriction = new BetaRestriction ();

        var flags = (int)reader.ReadBits (3);

        // Bit 0 places the shared restriction header ahead of the type-specific fields. Every
        // restriction subtype uses this same layout.
        if (HasFlag(flags, 0))
        {
            DeserializeRestriction (reader, restriction);
        }

        if (HasFlag (flags, 1))
        {
            restriction.BuildType = reader.ReadString ();
        }

        if (HasFlag (flags, 2))
        {
            restriction.RecentChanges = reader.ReadString ();
        }

        return restriction;
    }

    Restriction DeserializeDomainRestriction(LicenseBinaryReader reader)
    {
        var restriction = new DomainRestriction ();

        var flags = (int)reader.ReadBits (3);

        if (HasFlag(flags, 0))
        {
            DeserializeRestriction (reader, restriction);
        }

        if (HasFlag (flags, 1))
        {
            restriction.Domain = reader.ReadString ();
        }

        if (HasFlag (flags, 2))
        {
            restriction.Role = reader.ReadString ();
        }

        return restriction;
    }

    Restriction DeserializeHardwareRestriction(LicenseBinaryReader reader)
    {
        var restriction = new HardwareRestriction ();

        var flags = (int)reader.ReadBits (3);

        if (HasFlag(flags, 0))
        {
            DeserializeRestriction (reader, restriction);
        }
        
        if (HasFlag (flags, 1))
        {
            restriction.HardwareKey = reader.ReadString ();
        }

        if (HasFlag (flags, 2))
        {
            restriction.Data = reader.ReadBytes ();
        }

        return restriction;
    }

    Restriction DeserializeTrialRestriction(LicenseBinaryReader reader)
    {
        var restriction = new TrialRestriction ();

        // Trial uses six flag bits, one for the shared header and five for its own fields.
        var flags = (int)reader.ReadBits (6);

        if (HasFlag(flags, 0))
        {
            DeserializeRestriction (reader, restriction);
        }

        if (HasFlag (flags, 1))
        {
            restriction.ExpireDays = (int)reader.ReadNumber ();
        }

        if (HasFlag (flags, 2))
        {
            restriction.RunCount = (int)reader.ReadNumber ();
        }

        if (HasFlag (flags, 3))
        {
            restriction.RunInstances = (int)reader.ReadNumber ();
        }

        if (HasFlag (flags, 4))
        {
            // RunTime is stored as a raw 64-bit tick count.
            restriction.RunTime = TimeSpan.FromTicks (reader.ReadInt64 ());
        }

        if (HasFlag (flags, 5))
        {
            restriction.Terms = reader.ReadString ();
        }

        return restriction;
    }

    Restriction DeserializeUsageRestriction(LicenseBinaryReader reader)
    {
        var restriction = new UsageRestriction ();

        var flags = (int)reader.ReadBits (3);

        if (HasFlag(flags, 0))
        {
            DeserializeRestriction (reader, restriction);
        }

        if (HasFlag (flags, 1))
        {
            // A single stored bit chooses between two looked-up strings, so only those two Usage
            // values can come from a license.
            restriction.Usage =
                reader.ReadFlag ()
                ? StringResources.LookupString (12394)
                : StringResources.LookupString (12386);
        }

        if (HasFlag(flags, 2))
        {
            restriction.CanRunInVirtualEnvironment = reader.ReadFlag();
        }

        return restriction;
    }

    #endregion

    void DeserializeRestriction(LicenseBinaryReader reader, Restriction restriction)
    {
        var flags = (int)reader.ReadBits (3);

        if (HasFlag(flags, 0))
        {
            restriction.Id = reader.ReadString ();
        }

        if (HasFlag(flags, 1 ))
        {
            // The flag value is read and discarded. The read is still needed to keep the following
            // fields aligned.
            reader.ReadFlag ();
        }

        if (HasFlag(flags, 2))
        {
            restriction.ExpireDate = reader.ReadNullableDateTime ();
        }
    }

    int ReadSerializedLicense(StringLicense result, LicenseBinaryReader reader)
    {
        // Align moves the read position to a byte boundary. The byte position taken next marks
        // where the trailing key bytes start.
        reader.Align ();
        var serializedDataLength = (int)reader.BaseStream.Position;
        maskData = reader.ReadBytes ();
        return serializedDataLength;
    }

    static bool HasFlag(int flags, int flag)
    {
        // Tests bit number flag. For example, flags 5 (binary 101) has bits 0 and 2 set, so
        // HasFlag(5, 1) is false.
        return (flags & (1 << flag)) != 0;
    }

    #endregion
}

#endregion
