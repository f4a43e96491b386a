/*
 * Turns a license key string into license objects. It strips control characters and dashes, picks
 * a Base32 or Ascii85 decoder, and decodes the text to bytes. It then undoes an XOR mask held in
 * the leading bytes and reads a stream of 4-bit tagged records through a bit-level reader. Records
 * of kind 1 or 9 start a new license, and the records after them fill in that current license
 * until a zero tag ends the stream. The reader then aligns to a byte and reads the signature. The
 * chosen encoder, the content and the signature are kept on the instance, so state carries from
 * one Parse call to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Torsavex.Licensing;

internal sealed class StringLicenseParser
{
	/// <summary>
	/// Chosen on the first NormalizeText call and never reset, so later Parse calls on the same
	/// instance skip detection and reuse this encoder.
	/// </summary>
	private ITextEncoder encoder;
	/// <summary>
	/// Set by ParseCore to the unmasked bytes running from the end of the mask up to the start of
	/// the signature.
	/// </summary>
	private byte[] content;
	/// <summary>
	/// Set by ReadSignature; it stays null until some parse gets as far as the signature.
	/// </summary>
	private byte[] signature;
	/// <summary>
	/// Count of leading decoded bytes used as the XOR mask and skipped before the records; 0 turns
	/// off both the masking and the skip.
	/// </summary>
	private int maskSize;
	public byte[] Content
	{
		get
		{
			return this.content;
		}
	}
	public byte[] Signature
	{
		get
		{
			return this.signature;
		}
	}
	/// <summary>
	/// A null signature and an empty one both count as unsigned.
	/// </summary>
	public bool HasSignature
	{
		get
		{
			return this.signature != null && this.signature.Length > 0;
		}
	}
	public int MaskSize
	{
		get
		{
			return this.maskSize;
		}
		set
		{
			this.maskSize = value;
		}
	}
	public StringLicenseParser()
	{
		// Starts at the library default; set it before calling Parse when keys use a different
		// mask length.
		this.MaskSize = StringLicense.DefaultMaskSize;
	}
	public List<ILicense> Parse(string licenseText)
	{
	    if (licenseText == null)
			throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 62873));
		List<ILicense> list = new List<ILicense>();
		this.Parse(list, licenseText);
		return list;
	}
	/// <summary>
	/// Every exception from decoding or reading becomes one license exception, and the original
	/// exception is dropped. Licenses added to the caller's list before a failure remain in it.
	/// NormalizeText runs outside the try, so its BadLicenseFormat exception reaches the caller
	/// unchanged.
	/// </summary>
	internal void Parse(List<ILicense> licenses, string licenseText)
	{
		string text = this.NormalizeText(licenseText);
		try
		{
			this.ParseCore(licenses, text);
		}
		catch (Exception)
		{
			throw new TorsavexLicenseException(LicenseErrors.MapStatus(0));
		}
	}
	private string NormalizeText(string licenseText)
	{
		// Drops every control character and every dash, so a grouped, wrapped key such as
		// "ABCD-EFGH" plus line breaks collapses into one run of code characters.
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < licenseText.Length; i++)
		{
			char c = licenseText[i];
			if (!char.IsControl(c))
			{
				if (c != '-')
				{
					stringBuilder.Append(c);
				}
			}
		}
		string text = stringBuilder.ToString();
		// Base32 is tried first on the cleaned text; only if that fails is Ascii85 tried, and it
		// is checked against the raw input.
		if (this.encoder == null)
		{
			if (Base32Codec.IsValidBase32String(text))
			{
				this.encoder = new Base32Codec();
			}
			else
			{
				if (Ascii85Codec.IsValidText(licenseText))
				{
					this.encoder = new Ascii85Codec();
				}
				else
				{
					throw new TorsavexLicenseException(LicenseStatus.BadLicenseFormat);
				}
			}
		}
		// When the chosen alphabet contains '-', dashes are data, so the raw input is returned
		// instead of the cleaned text.
		if (this.encoder.IsValidChar('-'))
		{
			return licenseText;
		}
		return text;
	}
	private void ParseCore(IList<ILicense> licenses, string text)
	{
		byte[] array = this.encoder.Decode(text);
		// The decoded payload needs at least one byte beyond the mask; with MaskSize 4, a decode
		// of 4 bytes or fewer throws.
		if (array.Length <= this.MaskSize)
		{
			throw new InvalidOperationException();
		}
		// The first MaskSize bytes are copied out as the mask, and the range from offset MaskSize
		// to the end of the array is XORed with it in place.
		if (this.MaskSize > 0)
		{
			byte[] mask = new byte[this.MaskSize];
			Array.Copy(array, mask, this.MaskSize);
			CipherHelpers.XorInPlace(array, mask, this.MaskSize, array.Length - this.MaskSize);
		}
		using (LicenseBinaryReader reader = new LicenseBinaryReader(new MemoryStream(array)))
		{
			// The mask bytes are not part of the record stream, so the reader steps over them.
			reader.SkipBytes(this.MaskSize);
			int kind = (int)reader.ReadBits(4);
			// Records read before any header fill this placeholder, which is never added to the
			// result list.
			StringLicense stringLicense = new StringLicense();
			// Each record starts with a 4-bit tag, and tag 0 ends the stream. A tag outside 1 to
			// 11 throws, and Parse turns that into a license exception.
			while (kind != 0)
			{
				bool done = false;
				switch (kind)
				{
				case 1:
					// LicenseKey holds the normalized text, not the original input.
					stringLicense = new StringLicense { LicenseKey = text };
					this.ReadLicenseHeader(stringLicense, reader);
					licenses.Add(stringLicense);
					break;
				case 2:
					this.ReadAssembly(stringLicense, reader);
					break;
				case 3:
					this.ReadLicensee(stringLicense, reader);
					break;
				case 4:
					this.ReadProduct(stringLicense, reader);
					break;
				case 5:
					this.ReadComponent(stringLicense, reader);
					break;
				case 6:
					this.ReadField(stringLicense, reader);
					break;
				case 7:
					this.ReadFeature(stringLicense, reader);
					break;
				case 8:
					this.ReadRestriction(stringLicense, reader);
					break;
				case 9:
					// A legacy header ends the loop without reading another tag, so the signature
					// follows it directly.
					stringLicense = new StringLicense { LicenseKey = text };
					this.ReadLegacyHeader(stringLicense, reader);
					licenses.Add(stringLicense);
					done = true;
					break;
				case 10:
					this.ReadLicenseeExtended(stringLicense, reader);
					break;
				case 11:
					this.ReadRestrictionEx(stringLicense, reader);
					break;
				default:
					throw new InvalidOperationException();
				}
				if (done)
				{
					break;
				}
				kind = (int)reader.ReadBits(4);
			}
			// ReadSignature returns an offset counted from the start of the array, so the mask is
			// subtracted. For example, with MaskSize 4 and the signature at byte 30, Content gets
			// 26 bytes copied from index 4.
			int length = this.ReadSignature(stringLicense, reader) - this.MaskSize;
			this.content = new byte[length];
			Array.Copy(array, this.MaskSize, this.content, 0, length);
		}
	}
	private void ReadLicenseHeader(StringLicense license, LicenseBinaryReader reader)
	{
		// 4-bit presence mask. Each set bit means its field follows, in bit order, so flags 0101
		// read Id and then ExpireDate.
		int num = (int)reader.ReadBits(4);
		if (IsBitSet(num, 0))
		{
			license.Id = reader.ReadString();
		}
		if (IsBitSet(num, 1))
		{
			license.IssueDate = new DateTime?(reader.ReadDate());
		}
		if (IsBitSet(num, 2))
		{
			license.ExpireDate = new DateTime?(reader.ReadDate());
		}
		if (IsBitSet(num, 3))
		{
			license.Type = reader.ReadString();
		}
	}
	private void ReadLegacyHeader(StringLicense license, LicenseBinaryReader reader)
	{
		// The legacy layout has a numeric id, a compact date and a trial day count in place of the
		// newer fields.
		int num = (int)reader.ReadBits(4);
		if (IsBitSet(num, 0))
		{
			license.Id = reader.ReadUInt32().ToString();
		}
		if (IsBitSet(num, 1))
		{
			license.ExpireDate = new DateTime?(reader.ReadCompactDate());
		}
		// Bit 2 both reads the trial day count and attaches the restriction; when the bit is
		// clear, this trial object is discarded.
		TrialRestriction trialRestriction = new TrialRestriction();
		if (IsBitSet(num, 2))
		{
			trialRestriction.ExpireDays = new int?((int)reader.ReadUInt32());
		}
		if (IsBitSet(num, 2))
		{
			license.Restrictions.Add(trialRestriction);
		}
		if (IsBitSet(num, 3))
		{
			license.Type = reader.ReadString();
		}
	}
	private void ReadAssembly(StringLicense license, LicenseBinaryReader reader)
	{
		// All four strings are read in the order name, version, culture, token, and the resulting
		// identity string is kept only if it is non-empty.
		string text = reader.ReadString();
		string version = reader.ReadString();
		string key = new AssemblyIdentity(text, version)
		{
			Culture = reader.ReadString(), 
			PublicKeyToken = reader.ReadString()
		}.ToString();
		if (!string.IsNullOrEmpty(key))
		{
			license.Assemblies.Add(key);
		}
	}
	private void ReadLicensee(StringLicense license, LicenseBinaryReader reader)
	{
		int num = (int)reader.ReadBits(4);
		Licensee licensee = new Licensee();
		if (IsBitSet(num, 0))
		{
			licensee.Id = reader.ReadString();
		}
		if (IsBitSet(num, 1))
		{
			licensee.Name = reader.ReadString();
		}
		if (IsBitSet(num, 2))
		{
			licensee.ContactInfo = reader.ReadString();
		}
		if (IsBitSet(num, 3))
		{
			licensee.Company = reader.ReadString();
		}
		// Replaces any licensee set by an earlier record on the same license.
		license.Licensee = licensee;
	}
	private void ReadLicenseeExtended(StringLicense license, LicenseBinaryReader reader)
	{
		// The 6-bit mask extends ReadLicensee's four bits with Url at bit 4 and Data at bit 5.
		int num = (int)reader.ReadBits(6);
		Licensee licensee = new Licensee();
		if (IsBitSet(num, 0))
		{
			licensee.Id = reader.ReadString();
		}
		if (IsBitSet(num, 1))
		{
			licensee.Name = reader.ReadString();
		}
		if (IsBitSet(num, 2))
		{
			licensee.ContactInfo = reader.ReadString();
		}
		if (IsBitSet(num, 3))
		{
			licensee.Company = reader.ReadString();
		}
		if (IsBitSet(num, 4))
		{
			licensee.Url = reader.ReadString();
		}
		if (IsBitSet(num, 5))
		{
			licensee.Data = reader.ReadByteArray();
		}
		license.Licensee = licensee;
	}
	private void ReadProduct(StringLicense license, LicenseBinaryReader reader)
	{
		// 6-bit mask with one bit per field, read in the order the fields are listed.
		int num = (int)reader.ReadBits(6);
		Product product = new Product();
		if (IsBitSet(num, 0))
		{
			product.Id = reader.ReadString();
		}
		if (IsBitSet(num, 1))
		{
			product.Name = reader.ReadString();
		}
		if (IsBitSet(num, 2))
		{
			product.Version = reader.ReadString();
		}
		if (IsBitSet(num, 3))
		{
			product.Copyright = reader.ReadString();
		}
		if (IsBitSet(num, 4))
		{
			product.Url = reader.ReadString();
		}
		if (IsBitSet(num, 5))
		{
			product.Description = reader.ReadString();
		}
		license.Product = product;
	}
	private void ReadComponent(StringLicense license, LicenseBinaryReader reader)
	{
		// An empty component name is still read from the stream but is not kept.
		string text = reader.ReadString();
		if (!string.IsNullOrEmpty(text))
		{
			license.Components.Add(text);
		}
	}
	private void ReadField(StringLicense license, LicenseBinaryReader reader)
	{
		// The name is always present. Bit 0 puts an id ahead of the payload; without it the id is
		// the empty string, not null. Bit 1 marks the payload as run-length compressed, so it is
		// expanded before being stored.
		int num = (int)reader.ReadBits(2);
		string name = reader.ReadString();
		string id = string.Empty;
		if (IsBitSet(num, 0))
		{
			id = reader.ReadString();
		}
		byte[] result = reader.ReadByteArray();
		if (IsBitSet(num, 1))
		{
			result = RunLengthCodec.Decompress(result);
		}
		Field field = new Field(name, result);
		field.Id = id;
		license.Fields.Add(field);
	}
	private void ReadFeature(StringLicense license, LicenseBinaryReader reader)
	{
		// The feature name is always read first; the 5-bit mask governs only the optional fields
		// after it.
		int num = (int)reader.ReadBits(5);
		Feature feature = new Feature(reader.ReadString());
		if (IsBitSet(num, 0))
		{
			feature.Id = reader.ReadString();
		}
		if (IsBitSet(num, 1))
		{
			feature.ExpireDate = new DateTime?(reader.ReadDate());
		}
		if (IsBitSet(num, 2))
		{
			feature.Description = reader.ReadString();
		}
		if (IsBitSet(num, 3))
		{
			feature.Key = reader.ReadByteArray();
		}
		if (IsBitSet(num, 4))
		{
			feature.Data = reader.ReadByteArray();
		}
		license.Features.Add(feature);
	}
	private void ReadRestriction(StringLicense license, LicenseBinaryReader reader)
	{
		Restriction restriction = null;
		// 3-bit subtype picks the restriction kind; values 0, 6 and 7 read nothing more and add
		// nothing.
		int num = (int)reader.ReadBits(3);
		switch (num)
		{
		case 1:
			restriction = this.ReadBetaRestriction(reader);
			break;
		case 2:
			restriction = this.ReadDomainRestriction(reader);
			break;
		case 3:
			restriction = this.ReadHardwareRestriction(reader);
			break;
		case 4:
			restriction = this.ReadTrialRestriction(reader);
			break;
		case 5:
			restriction = this.ReadUsageRestriction(reader);
			break;
		}
		if (restriction != null)
		{
			license.Restrictions.Add(restriction);
		}
	}
	private void ReadRestrictionEx(StringLicense license, LicenseBinaryReader reader)
	{
		Restriction restriction = null;
		// Uses the same subtype dispatch as ReadRestriction, so tags 8 and 11 decode identically.
		int num = (int)reader.ReadBits(3);
		switch (num)
		{
		case 1:
			restriction = this.ReadBetaRestriction(reader);
			break;
		case 2:
			restriction = this.ReadDomainRestriction(reader);
			break;
		case 3:
			restriction = this.ReadHardwareRestriction(reader);
			break;
		case 4:
			restriction = this.ReadTrialRestriction(reader);
			break;
		case 5:
			restriction = this.ReadUsageRestriction(reader);
			break;
		}
		if (restriction != null)
		{
			license.Restrictions.Add(restriction);
		}
	}
	private Restriction ReadBetaRestriction(LicenseBinaryReader reader)
	{
		BetaRestriction betaRestriction = new BetaRestriction();
		// Each restriction reader starts with its own mask, whose bit 0 means the shared base
		// fields come before the type-specific ones.
		int num = (int)reader.ReadBits(3);
		if (IsBitSet(num, 0))
		{
			this.ReadRestrictionBase(reader, betaRestriction);
		}
		if (IsBitSet(num, 1))
		{
			betaRestriction.BuildType = reader.ReadString();
		}
		if (IsBitSet(num, 2))
		{
			betaRestriction.RecentChanges = reader.ReadString();
		}
		return betaRestriction;
	}
	private Restriction ReadDomainRestriction(LicenseBinaryReader reader)
	{
		DomainRestriction domainRestriction = new DomainRestriction();
		int num = (int)reader.ReadBits(3);
		if (IsBitSet(num, 0))
		{
			this.ReadRestrictionBase(reader, domainRestriction);
		}
		if (IsBitSet(num, 1))
		{
			domainRestriction.Domain = reader.ReadString();
		}
		if (IsBitSet(num, 2))
		{
			domainRestriction.Role = reader.ReadString();
		}
		return domainRestriction;
	}
	private Restriction ReadHardwareRestriction(LicenseBinaryReader reader)
	{
		HardwareRestriction hardwareRestriction = new HardwareRestriction();
		int num = (int)reader.ReadBits(3);
		if (IsBitSet(num, 0))
		{
			this.ReadRestrictionBase(reader, hardwareRestriction);
		}
		if (IsBitSet(num, 1))
		{
			hardwareRestriction.HardwareKey = reader.ReadString();
		}
		if (IsBitSet(num, 2))
		{
			hardwareRestriction.Data = reader.ReadByteArray();
		}
		return hardwareRestriction;
	}
	private Restriction ReadTrialRestriction(LicenseBinaryReader reader)
	{
		TrialRestriction trialRestriction = new TrialRestriction();
		// Counts are read as unsigned 32-bit values and cast to int. RunTime is a 64-bit tick
		// count at 100 nanoseconds per tick, so 10,000,000 ticks make one second.
		int num = (int)reader.ReadBits(6);
		if (IsBitSet(num, 0))
		{
			this.ReadRestrictionBase(reader, trialRestriction);
		}
		if (IsBitSet(num, 1))
		{
			trialRestriction.ExpireDays = new int?((int)reader.ReadUInt32());
		}
		if (IsBitSet(num, 2))
		{
			trialRestriction.RunCount = new int?((int)reader.ReadUInt32());
		}
		if (IsBitSet(num, 3))
		{
			trialRestriction.RunInstances = new int?((int)reader.ReadUInt32());
		}
		if (IsBitSet(num, 4))
		{
			trialRestriction.RunTime = new TimeSpan?(TimeSpan.FromTicks(reader.ReadInt64()));
		}
		if (IsBitSet(num, 5))
		{
			trialRestriction.Terms = reader.ReadString();
		}
		return trialRestriction;
	}
	private Restriction ReadUsageRestriction(LicenseBinaryReader reader)
	{
		UsageRestriction usageRestriction = new UsageRestriction();
		int num = (int)reader.ReadBits(3);
		if (IsBitSet(num, 0))
		{
			this.ReadRestrictionBase(reader, usageRestriction);
		}
		if (IsBitSet(num, 1))
		{
			// The boolean selects one of two fixed literals for Usage.
			usageRestriction.Usage = (reader.ReadBoolean() ? LiteralDecoder.DecodeLiteral("u@kg`cvtat%ge<?=_2AP:\u007fh:", 60514) : LiteralDecoder.DecodeLiteral("<->PRK[*x>añ£\u009dÂË‡’", 62839));
		}
		if (IsBitSet(num, 2))
		{
			usageRestriction.CanRunInVirtualEnvironment = new bool?(reader.ReadBoolean());
		}
		return usageRestriction;
	}
	private void ReadRestrictionBase(LicenseBinaryReader reader, Restriction restriction)
	{
		// 3-bit mask. The boolean under bit 1 is read to move the stream past it, but its value is
		// not stored.
		int num = (int)reader.ReadBits(3);
		if (IsBitSet(num, 0))
		{
			restriction.Id = reader.ReadString();
		}
		if (IsBitSet(num, 1))
		{
			reader.ReadBoolean();
		}
		if (IsBitSet(num, 2))
		{
			restriction.ExpireDate = new DateTime?(reader.ReadDate());
		}
	}
	private int ReadSignature(StringLicense license, LicenseBinaryReader reader)
	{
		// The signature begins on a byte boundary, so any bits left over in the last record byte
		// are skipped. The position is taken before the signature is read, which makes it the end
		// offset of the content.
		reader.AlignToByte();
		int position = (int)reader.BaseStream.Position;
		this.signature = reader.ReadByteArray();
		return position;
	}
	private static bool IsBitSet(int flags, int bit)
	{
		// For example, flags 5 (binary 101) tested at bit 2 gives 5 & 4 = 4, so the result is
		// true.
		return (flags & 1 << bit) != 0;
	}
}
