using System;
using System.Collections.Generic;
using System.IO;
using Torsavex.Licensing;

/// <summary>
/// Writes licenses in the binary form that <see cref="LicenseParser"/> reads: records of a 4-bit id
/// (1 license, 2 assembly, 10 licensee, 4 product, 5 component, 6 field, 7 feature, 8 restriction) ended by 0,
/// padded to a byte, then the signature; the whole is XOR-masked behind the mask bytes.
/// </summary>
internal static class BinaryLicenseBuilder
{
	/// <summary>
	/// The name of the Base32 text format.
	/// </summary>
	public const string Base32 = "base32";

	/// <summary>
	/// The name of the second text format, ASCII85: denser than Base32 and told apart from it by LicenseParser.
	/// </summary>
	public const string Ascii85 = "ascii85";

	/// <summary>
	/// Gets the codec of a text format name.
	/// </summary>
	public static TextCodec GetCodec(string format)
	{
		switch (format.ToLowerInvariant())
		{
			case Base32:
				return new Base32Codec();
			case Ascii85:
				return new Ascii85Codec();
		}

		throw new ArgumentException("The format is not supported.", "format");
	}

	/// <summary>
	/// Gets the signed data of licenses: every record up to the end mark, padded to a byte.
	/// </summary>
	public static byte[] ToSignedData(IEnumerable<ILicense> licenses)
	{
		var stream = new MemoryStream();
		using (var writer = new LicenseBinaryWriter(stream))
		{
			foreach (ILicense license in licenses)
				WriteLicense(writer, license);

			writer.WriteBits(0, 4);
		}

		return stream.ToArray();
	}

	/// <summary>
	/// Gets the masked data of licenses with their signature.
	/// </summary>
	public static byte[] ToBytes(IEnumerable<ILicense> licenses, byte[] signature, byte[] mask)
	{
		var stream = new MemoryStream();
		stream.Write(mask, 0, mask.Length);
		byte[] data = ToSignedData(licenses);
		stream.Write(data, 0, data.Length);
		using (var writer = new LicenseBinaryWriter(stream))
		{
			writer.WriteBytes(signature);
		}

		byte[] result = stream.ToArray();
		if (mask.Length > 0)
			ByteUtils.XorInPlace(result, mask, mask.Length, result.Length - mask.Length);
		return result;
	}

	private static void WriteLicense(LicenseBinaryWriter writer, ILicense license)
	{
		writer.WriteBits(1, 4);
		writer.WriteBits(Flags(Has(license.Id), license.IssueDate != null, license.ExpireDate != null, Has(license.Type)), 4);
		WriteIf(writer, license.Id);
		if (license.IssueDate != null)
			writer.WriteDate(license.IssueDate.Value);
		if (license.ExpireDate != null)
			writer.WriteDate(license.ExpireDate.Value);
		WriteIf(writer, license.Type);

		foreach (string item in license.Assemblies)
		{
			var assembly = AssemblyDescriptor.ParseDescriptor(item);
			writer.WriteBits(2, 4);
			writer.WriteString(assembly.Name);
			writer.WriteString(assembly.Version);
			writer.WriteString(assembly.Culture);
			writer.WriteString(assembly.PublicKeyToken);
		}

		Licensee licensee = license.Licensee;
		if (licensee != null)
		{
			writer.WriteBits(10, 4);
			writer.WriteBits(Flags(Has(licensee.Id), Has(licensee.Name), Has(licensee.ContactInfo), Has(licensee.Company), Has(licensee.Url), Has(licensee.Data)), 6);
			WriteIf(writer, licensee.Id, licensee.Name, licensee.ContactInfo, licensee.Company, licensee.Url);
			WriteIf(writer, licensee.Data);
		}

		Product product = license.Product;
		if (product != null)
		{
			writer.WriteBits(4, 4);
			writer.WriteBits(Flags(Has(product.Id), Has(product.Name), Has(product.Version), Has(product.Copyright), Has(product.Url), Has(product.Description)), 6);
			WriteIf(writer, product.Id, product.Name, product.Version, product.Copyright, product.Url, product.Description);
		}

		foreach (string component in license.Components)
		{
			writer.WriteBits(5, 4);
			writer.WriteString(component);
		}

		foreach (Field field in license.Fields)
		{
			writer.WriteBits(6, 4);
			writer.WriteBits(Flags(Has(field.Id), Has(field.Name)), 2);
			WriteIf(writer, field.Id, field.Name);
			writer.WriteBytes(field.Value);
		}

		foreach (Feature feature in license.Features)
		{
			writer.WriteBits(7, 4);
			writer.WriteBits(Flags(Has(feature.Id), feature.ExpireDate != null, Has(feature.Description), Has(feature.Key), Has(feature.Data)), 5);
			writer.WriteString(feature.Name);
			WriteIf(writer, feature.Id);
			if (feature.ExpireDate != null)
				writer.WriteDate(feature.ExpireDate.Value);
			WriteIf(writer, feature.Description);
			WriteIf(writer, feature.Key);
			WriteIf(writer, feature.Data);
		}

		foreach (Restriction restriction in license.Restrictions)
			WriteRestriction(writer, restriction);
	}

	private static void WriteRestriction(LicenseBinaryWriter writer, Restriction restriction)
	{
		var beta = restriction as BetaRestriction;
		if (beta != null)
		{
			WriteRestrictionHeader(writer, 1, 3, restriction, Has(beta.BuildType), Has(beta.RecentChanges));
			WriteIf(writer, beta.BuildType, beta.RecentChanges);
			return;
		}

		var domain = restriction as DomainRestriction;
		if (domain != null)
		{
			WriteRestrictionHeader(writer, 2, 3, restriction, Has(domain.Domain), Has(domain.Role));
			WriteIf(writer, domain.Domain, domain.Role);
			return;
		}

		var hardware = restriction as HardwareRestriction;
		if (hardware != null)
		{
			WriteRestrictionHeader(writer, 3, 3, restriction, Has(hardware.HardwareKey), Has(hardware.Data));
			WriteIf(writer, hardware.HardwareKey);
			WriteIf(writer, hardware.Data);
			return;
		}

		var trial = restriction as TrialRestriction;
		if (trial != null)
		{
			WriteRestrictionHeader(writer, 4, 6, restriction, trial.ExpireDays != null, trial.RunCount != null, trial.RunInstances != null,
				trial.RunTime != null, Has(trial.Terms));
			foreach (int? value in new[] { trial.ExpireDays, trial.RunCount, trial.RunInstances })
			{
				if (value != null)
					writer.WriteNumber((uint)value.Value);
			}
			if (trial.RunTime != null)
				writer.WriteNumber((ulong)trial.RunTime.Value.Ticks);
			WriteIf(writer, trial.Terms);
			return;
		}

		var usage = restriction as UsageRestriction;
		if (usage != null)
		{
			WriteRestrictionHeader(writer, 5, 3, restriction, Has(usage.Usage), usage.CanRunInVirtualEnvironment != null);
			if (Has(usage.Usage))
				writer.WriteBit(usage.Usage == StringDecoder.Decode("", 62477));
			if (usage.CanRunInVirtualEnvironment != null)
				writer.WriteBit(usage.CanRunInVirtualEnvironment.Value);
		}

		// A custom restriction has no binary form: it is left out.
	}

	private static void WriteRestrictionHeader(LicenseBinaryWriter writer, uint type, int bits, Restriction restriction, params bool[] flags)
	{
		bool hasBase = Has(restriction.Id) || restriction.ExpireDate != null;
		writer.WriteBits(8, 4);
		writer.WriteBits(type, 3);
		writer.WriteBits(Flags(hasBase) | (Flags(flags) << 1), bits);
		if (hasBase)
		{
			writer.WriteBits(Flags(Has(restriction.Id), false, restriction.ExpireDate != null), 3);
			WriteIf(writer, restriction.Id);
			if (restriction.ExpireDate != null)
				writer.WriteDate(restriction.ExpireDate.Value);
		}
	}

	private static bool Has(string value)
	{
		return !string.IsNullOrEmpty(value);
	}

	private static bool Has(byte[] value)
	{
		return !ArrayExtensions.IsNullOrEmpty(value);
	}

	private static void WriteIf(LicenseBinaryWriter writer, params string[] values)
	{
		foreach (string value in values)
		{
			if (Has(value))
				writer.WriteString(value);
		}
	}

	private static void WriteIf(LicenseBinaryWriter writer, byte[] value)
	{
		if (Has(value))
			writer.WriteBytes(value);
	}

	private static uint Flags(params bool[] flags)
	{
		uint value = 0;
		for (int i = 0; i < flags.Length; i++)
		{
			if (flags[i])
				value |= 1u << i;
		}
		return value;
	}
}
