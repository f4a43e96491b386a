/*
 * Decodes license text into a list of license objects and keeps the signed bytes together with the
 * signature that follows them. The text is cleaned, and a codec is chosen from its character set
 * on the first call and then kept for later calls. The decoded bytes are unmasked by XOR with
 * their own leading MaskSize bytes. A BitReader then walks 4-bit record ids: ids 1 and 9 start a
 * new license, other ids add assemblies, licensee, product, components, fields, features or
 * restrictions to the current license object, and id 0 ends the list. Last, the reader aligns to a
 * byte, reads the signature, and the bytes between the mask and the signature become LicenseBytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Torsavex.Licensing;

///  <summary>
///  Reads licenses from encoded license text and keeps the signed
///  license bytes together with their signature.
///  </summary>
internal sealed class LicenseParser
{

  /// <summary>
  /// Set by the first VerifyLicenseFile call and reused afterwards, so later text on the same
  /// instance is decoded with that first codec.
  /// </summary>
  BaseCodec codec;

  /// <summary>
  /// Filled by rawDataLength at the end of each GetLicenses run; null until a parse reaches that
  /// point.
  /// </summary>
  byte[] signature;

  /// <summary>
  /// The unmasked bytes from just after the mask up to the start of the signature.
  /// </summary>
  byte[] rawData;

  public LicenseParser()
  {
    this.MaskSize = StringLicense.DefaultMaskSize;
  }

  /// <summary>
  /// Gets the gets the signature bytes.
  /// </summary>
  public byte[] Signature
  {
    get { return this.signature; }
  }

  /// <summary>
  /// Gets the license bytes of the license being built.
  /// </summary>
  public byte[] LicenseBytes
  {
    get { return this.rawData; }
  }

  /// <summary>
  /// Gets a value indicating whether the license being read has a signature.
  /// </summary>
  public bool HasSignature
  {
    // False before any parse has finished and when the stored signature is empty.
    get { return signature != null && signature.Length > 0; }
  }

  /// <summary>
  /// Gets or sets the mask size.
  /// </summary>
  public int MaskSize { get; set; }

  /// <summary>
  /// Gets a list of licenses from license text.
  /// </summary>
  /// <param name="filename">The license text.</param>
  /// <returns>
  /// A list of licenses.
  /// </returns>
  /// <exception cref="T:System.ArgumentNullException" />
  public List<ILicense> GetLicensesFromFile(string filename)
  {
    if (filename == null)
    {
      throw new ArgumentNullException(nameof(filename));
    }

    var licenses = new List<ILicense>();
    this.GetLicensesFromFile(licenses, filename);

    return licenses;
  }

  internal void GetLicensesFromFile(List<ILicense> licenses, string filename)
  {
    // Format detection runs outside the try, so its BadLicenseFormat status reaches the caller
    // unchanged.
    string license = this.VerifyLicenseFile(filename);

    // Any failure while decoding, including the InvalidOperationException thrown for short data or
    // unknown record ids, is reported as a single generic license exception with status 0.
    try
    {
      GetLicenses(licenses, license);
    }
    catch (Exception)
    {
      // The license is faulty
      throw new TorsavexLicenseException(ErrorMessages.GetStatus(0));
    }
  }

  private string VerifyLicenseFile(string text)
  {
    // Removes hyphens and every Unicode control character, such as CR, LF and tab.
    string x = System.Text.RegularExpressions.Regex.Replace(text, @"[-\p{Cc}]", string.Empty);

    if (this.codec == null)
    {
      if (Base32Codec.IsValidBase32(x))
      {
        this.codec = new Base32Codec();
      }
      else if (Ascii85Codec.IsValidAscii85(text))
      {
        this.codec = new Ascii85Codec();
      }
      else
      {
        throw new TorsavexLicenseException(LicenseStatus.BadLicenseFormat);
      }
    }

    // When the chosen codec treats '-' as data, hyphens must survive, so the uncleaned text is
    // returned instead.
    if (this.codec.IsValidCharacter('-'))
    {
      return text;
    }

    return x;
  }

  void GetLicenses(IList<ILicense> licenses, string text)
  {
    var bytes = this.codec.Decode(text);

    // At least one byte must follow the mask; with MaskSize 4, a 4-byte decode throws.
    if (bytes.Length <= this.MaskSize)
    {
      throw new InvalidOperationException();
    }

    // The first MaskSize bytes are copied into their own array before bytes is XORed from offset
    // MaskSize onward, so the mask is read as it was before the change; a mask size of 0 skips
    // unmasking.
    if (this.MaskSize > 0)
    {
      var mask = new byte[this.MaskSize];
      Array.Copy(bytes, mask, this.MaskSize);
      ArrayMerger.Xor(bytes, mask, this.MaskSize, bytes.Length - this.MaskSize);
    }

    var ms = new MemoryStream(bytes);
    using (var sr = new BitReader(ms))
    {
      // Steps past the mask so the first read is the first record id.
      sr.SkipBytes(this.MaskSize);

      // Ids are 4 bits wide; 0 ends the record list.
      int id = (int)sr.ReadBits(4);
      // Gives records that appear before any id 1 something to attach to; this object is never
      // added to the list.
      var license = new StringLicense();

      while (id != 0)
      {
        bool completed = false;

        switch (id)
        {
          // Id 1 reads the header of a new license and adds it to the list; the records that
          // follow attach to it until the next 1 or 9.
          case 1:
            license = new StringLicense(text, null, null);
            this.BuildLicense(license, sr);
            licenses.Add(license);
            break;
          case 2:
            BuildAssemblyLicense(license, sr);
            break;
          case 3:
            BuildLicenseeLicense(license, sr);
            break;
          case 4:
            BuildProductLicense(license, sr);
            break;
          case 5:
            BuildComponentsLicense(license, sr);
            break;
          case 6:
            BuildFieldsLicense(license, sr);
            break;
          case 7:
            BuildFeaturesLicense(license, sr);
            break;
          case 8:
            BuildRestrictionsLicense(license, sr);
            break;
          // Id 9 is complete on its own and ends the loop at once, without reading a terminating 0
          // id.
          case 9:
            license = new StringLicense(text, null, null);
            BuildAssemblyVersionLicense(license, sr);
            licenses.Add(license);
            completed = true;
            break;
          case 10:
            BuildTaggedLicenseeLicense(license, sr);
            break;
          case 11:
            BuildDelayStartLicense(license, sr);
            break;
          // The exception is caught in GetLicensesFromFile and turned into a license exception.
          default:
            // Error in file format.  Shouldn't happen since verification should fail before.
            throw new InvalidOperationException();
        }

        if (completed)
        {
          break;
        }

        id = (int)sr.ReadBits(4);
      }

      // rawDataLength returns a position counted from the start of the array, mask included; with
      // MaskSize 4 and the signature starting at byte 40, 36 bytes are copied from offset 4.
      int length = rawDataLength(license, sr) - this.MaskSize;
      this.rawData = new byte[length];
      Array.Copy(bytes, MaskSize, this.rawData, 0, length);
    }
  }

  /// <summary>
  /// Four flag bits choose which of id, issue date, expiry date and type follow, in that order; Id
  /// stays empty when bit 0 is clear.
  /// </summary>
  void BuildLicense(StringLicense license, BitReader sr)
  {
    var fields = (int)sr.ReadBits(4);

    license.Id = string.Empty;

    if (isBitSet(fields, 0))
    {
      license.Id = $"{license.Id}{sr.ReadString()}";
    }

    if (isBitSet(fields, 1))
    {
      license.IssueDate = sr.ReadDateTime();
    }

    if (isBitSet(fields, 2))
    {
      license.ExpireDate = sr.ReadDateTime();
    }

    if (isBitSet(fields, 3))
    {
      license.Type = sr.ReadString();
    }
  }

  /// <summary>
  /// The id is stored as the text of an unsigned number and the expiry as a date. A trial
  /// restriction with 3 expiry days and fixed terms is always added, whatever the flags say.
  /// </summary>
  void BuildAssemblyVersionLicense(StringLicense license, BitReader sr)
  {
    var fields = (int)sr.ReadBits(4);

    license.Id = string.Empty;

    if (isBitSet(fields, 0))
    {
      license.Id = $"{license.Id}{sr.ReadUInt()}";
    }

    if (isBitSet(fields, 1))
    {
      license.ExpireDate = sr.ReadDate();
    }

    var trial = new TrialRestriction();

    if (isBitSet(fields, 2))
    {
      // The value is read only to keep the reader in step with the layout and is then discarded.
      sr.ReadUInt();
    }

    trial.ExpireDays = 3;

    trial.Terms = "This license is temporary and should not be use for production environment.  It may include purchasable functionality.  Please contact your sales representative today to go live with these capabilities.\r\n";

    license.Restrictions.Add(trial);

    if (isBitSet(fields, 3))
    {
      license.Type = sr.ReadString();
    }
  }

  /// <summary>
  /// Name, version, culture and token are always read as four strings in this order; the assembly
  /// is added only when the entry's text is not empty.
  /// </summary>
  void BuildAssemblyLicense(StringLicense license, BitReader streamReader)
  {
    string name = streamReader.ReadString();
    string version = streamReader.ReadString();

    var entry = new LicenseEntry(name, version);
    entry.Culture = streamReader.ReadString();
    entry.PublicKeyToken = streamReader.ReadString();

    string assembly = entry.ToString();
    if (!string.IsNullOrEmpty(assembly))
    {
      license.Assemblies.Add(assembly);
    }
  }

  /// <summary>
  /// All restriction builders share this layout: flag bits come first, and bit 0 means the common
  /// header read by BuildRestriction comes before the type's own fields.
  /// </summary>
  Restriction BuildBetaRestriction(BitReader reader)
  {
    var model = new BetaRestriction();
    int fields = (int)reader.ReadBits(3);

    if (isBitSet(fields, byte.MinValue))
    {
      this.BuildRestriction(reader, model);
    }

    if (isBitSet(fields, 1))
    {
      model.BuildType = reader.ReadString();
    }

    if (isBitSet(fields, 2))
    {
      model.RecentChanges = reader.ReadString();
    }

    return model;
  }

  Restriction BuildDomainRestriction(BitReader reader)
  {
    var model = new DomainRestriction();
    int fields = (int)reader.ReadBits(3);

    if (isBitSet(fields, byte.MinValue))
    {
      this.BuildRestriction(reader, model);
    }

    if (isBitSet(fields, 1))
    {
      model.Domain = reader.ReadString();
    }

    if (isBitSet(fields, 2))
    {
      model.Role = reader.ReadString();
    }

    return model;
  }

  Restriction BuildHardwareRestriction(BitReader reader)
  {
    var model = new HardwareRestriction();
    int fields = (int)reader.ReadBits(3);

    if (isBitSet(fields, byte.MinValue))
    {
      this.BuildRestriction(reader, model);
    }

    if (isBitSet(fields, 1))
    {
      model.HardwareKey = reader.ReadString();
    }

    if (isBitSet(fields, 2))
    {
      model.Data = reader.ReadBytes();
    }

    return model;
  }

  Restriction BuildTrialRestriction(BitReader reader)
  {
    var model = new TrialRestriction();
    // Six flag bits are read. The string under bit 5 is read and dropped. After reading,
    // ExpireDays is set to 3 and Terms to the fixed text, whatever the stream held.
    int fields = (int)reader.ReadBits(6);

    if (isBitSet(fields, byte.MinValue))
    {
      this.BuildRestriction(reader, model);
    }

    if (isBitSet(fields, 1))
    {
      model.ExpireDays = (int)reader.ReadUInt();
    }

    if (isBitSet(fields, 2))
    {
      model.RunCount = (int)reader.ReadUInt();
    }

    if (isBitSet(fields, 3))
    {
      model.RunInstances = (int)reader.ReadUInt();
    }

    if (isBitSet(fields, 4))
    {
      model.RunTime = TimeSpan.FromTicks(reader.ReadInt64());
    }

    if (isBitSet(fields, 5))
    {
      reader.ReadString();
    }

    model.ExpireDays = 3;
    model.Terms = "This license is temporary and should not be use for production environment.  It may include purchasable functionality.  Please contact your sales representative today to go live with these capabilities.\r\n";
    return model;
  }

  Restriction BuildUsageRestriction(BitReader reader)
  {
    var model = new UsageRestriction();
    int fields = (int)reader.ReadBits(3);

    if (isBitSet(fields, byte.MinValue))
    {
      this.BuildRestriction(reader, model);
    }

    if (isBitSet(fields, 1))
    {
      // True maps to "Any" and false to "Internal".
      model.Usage = reader.ReadBoolean() ? "Any" : "Internal";
    }

    if (isBitSet(fields, 2))
    {
      model.CanRunInVirtualEnvironment = reader.ReadBoolean();
    }

    return model;
  }

  /// <summary>
  /// Three flag bits select an id, a boolean that is read and discarded, and an expiry date.
  /// </summary>
  void BuildRestriction(BitReader reader, Restriction restriction)
  {
    int fields = (int)reader.ReadBits(3);

    restriction.Id = string.Empty;

    if (isBitSet(fields, byte.MinValue))
    {
      restriction.Id += reader.ReadString();
    }

    if (isBitSet(fields, 1))
    {
      reader.ReadBoolean();
    }

    if (isBitSet(fields, 2))
    {
      restriction.ExpireDate = reader.ReadDateTime();
    }
  }

  /// <summary>
  /// Four flag bits select id, name, contact info and company.
  /// </summary>
  private void BuildLicenseeLicense(StringLicense license, BitReader streamReader)
  {
    int fields = (int)streamReader.ReadBits(4);
    var licensee = new Licensee();

    if (isBitSet(fields, 0))
    {
      licensee.Id = streamReader.ReadString();
    }

    if (isBitSet(fields, 1))
    {
      licensee.Name = streamReader.ReadString();
    }

    if (isBitSet(fields, 2))
    {
      licensee.ContactInfo = streamReader.ReadString();
    }

    if (isBitSet(fields, 3))
    {
      licensee.Company = streamReader.ReadString();
    }

    license.Licensee = licensee;
  }

  /// <summary>
  /// Same as the plain licensee record but with six flags, adding a URL string and a data byte
  /// block.
  /// </summary>
  private void BuildTaggedLicenseeLicense(StringLicense license, BitReader streamReader)
  {
    int fields = (int)streamReader.ReadBits(6);
    var licensee = new Licensee();

    if (isBitSet(fields, 0))
    {
      licensee.Id = streamReader.ReadString();
    }

    if (isBitSet(fields, 1))
    {
      licensee.Name = streamReader.ReadString();
    }

    if (isBitSet(fields, 2))
    {
      licensee.ContactInfo = streamReader.ReadString();
    }

    if (isBitSet(fields, 3))
    {
      licensee.Company = streamReader.ReadString();
    }

    if (isBitSet(fields, 4))
    {
      licensee.Url = streamReader.ReadString();
    }

    if (isBitSet(fields, 5))
    {
      licensee.Data = streamReader.ReadBytes();
    }

    license.Licensee = licensee;
  }

  private void BuildProductLicense(StringLicense license, BitReader streamReader)
  {
    int fields = (int)streamReader.ReadBits(6);
    var product = new Product();

    if (isBitSet(fields, 0))
    {
      product.Id = streamReader.ReadString();
    }

    if (isBitSet(fields, 1))
    {
      product.Name = streamReader.ReadString();
    }

    if (isBitSet(fields, 2))
    {
      product.Version = streamReader.ReadString();
    }

    if (isBitSet(fields, 3))
    {
      product.Copyright = streamReader.ReadString();
    }

    if (isBitSet(fields, 4))
    {
      product.Url = streamReader.ReadString();
    }

    if (isBitSet(fields, 5))
    {
      product.Description = streamReader.ReadString();
    }

    license.Product = product;
  }

  /// <summary>
  /// An empty component string is read but not added.
  /// </summary>
  void BuildComponentsLicense(StringLicense license, BitReader streamReader)
  {
    string component = streamReader.ReadString();
    if (!string.IsNullOrEmpty(component))
    {
      license.Components.Add(component);
    }
  }

  /// <summary>
  /// Two flag bits are read first. The data string and the key bytes are always present, and the
  /// name string between them is present only with bit 0. Bit 1 means the key bytes are run-length
  /// encoded and are expanded before use.
  /// </summary>
  private void BuildFieldsLicense(StringLicense license, BitReader streamReader)
  {
    int fields = (int)streamReader.ReadBits(2);
    string data = streamReader.ReadString();
    string name = string.Empty;

    if (isBitSet(fields, 0))
    {
      name = streamReader.ReadString();
    }

    byte[] keyBytes = streamReader.ReadBytes();

    if (isBitSet(fields, 1))
    {
      keyBytes = RunLengthEncoder.Decode(keyBytes);
    }

    var field = new Field(data, keyBytes);
    field.Id = name;

    license.Fields.Add(field);
  }

  void BuildFeaturesLicense(StringLicense license, BitReader streamReader)
  {
    int fields = (int)streamReader.ReadBits(5);
    // The feature name is always read before the five optional parts.
    var feature = new Feature(streamReader.ReadString());

    if (isBitSet(fields, 0))
    {
      feature.Id = streamReader.ReadString();
    }

    if (isBitSet(fields, 1))
    {
      feature.ExpireDate = streamReader.ReadDateTime();
    }

    if (isBitSet(fields, 2))
    {
      feature.Description = streamReader.ReadString();
    }

    if (isBitSet(fields, 3))
    {
      feature.Key = streamReader.ReadBytes();
    }

    if (isBitSet(fields, 4))
    {
      feature.Data = streamReader.ReadBytes();
    }

    license.Features.Add(feature);
  }

  private void BuildRestrictionsLicense(StringLicense license, BitReader streamReader)
  {
    // A 3-bit kind selects the restriction type. Kinds 0, 6 and 7 read nothing more and add
    // nothing, so the next bits are taken as the next record id.
    int id = (int)streamReader.ReadBits(3);
    Restriction restriction = null;

    switch (id)
    {
      case 1:
        restriction = BuildBetaRestriction(streamReader);
        break;
      case 2:
        restriction = BuildDomainRestriction(streamReader);
        break;
      case 3:
        restriction = BuildHardwareRestriction(streamReader);
        break;
      case 4:
        restriction = BuildTrialRestriction(streamReader);
        break;
      case 5:
        restriction = BuildUsageRestriction(streamReader);
        break;
      default:
        break;
    }

    if (restriction != null)
    {
      license.Restrictions.Add(restriction);
    }
  }

  /// <summary>
  /// Used for record id 11, with the same 3-bit kind layout and outcomes as the restrictions
  /// record.
  /// </summary>
  private void BuildDelayStartLicense(StringLicense license, BitReader reader)
  {
    int id = (int)reader.ReadBits(3);
    Restriction restriction = null;

    switch (id)
    {
      case 1:
        restriction = BuildBetaRestriction(reader);
        break;
      case 2:
        restriction = BuildDomainRestriction(reader);
        break;
      case 3:
        restriction = BuildHardwareRestriction(reader);
        break;
      case 4:
        restriction = BuildTrialRestriction(reader);
        break;
      case 5:
        restriction = BuildUsageRestriction(reader);
        break;
      default:
        break;
    }

    if (restriction != null)
    {
      license.Restrictions.Add(restriction);
    }
  }

  int rawDataLength(StringLicense license, BitReader reader)
  {
    // Aligning first makes the signature start on a byte boundary, and the position taken before
    // reading it is where the signed bytes end.
    reader.AlignToByte();
    int num = (int)reader.BaseStream.Position;
    this.signature = reader.ReadBytes();
    return num;
  }

  /// <summary>
  /// Tests one bit counted from the least significant; for example, b = 5 (binary 101) gives true
  /// for pos 0 and 2 and false for pos 1.
  /// </summary>
  private static bool isBitSet(int b, int pos)
  {
    return (b & (1 << pos)) != 0;
  }
}
