using System;
using System.Collections.Generic;
using System.IO;
using Torsavex.Licensing;

/// <summary>
///     Provides methods to save licenses in the binary format.
/// </summary>
internal sealed class LicenseSerializer
{
	#region Private fields

	private byte[] _header;

	private byte[] _payload;

	#endregion

	/// <summary>
	///     Gets the serialized licenses without the signature.
	/// </summary>
	/// <value>The serialized licenses.</value>
	public byte[] Header => _header;

	/// <summary>
	///     Gets the complete serialized data.
	/// </summary>
	/// <value>The serialized data.</value>
	public byte[] Payload => _payload;

	/// <summary>
	///     Gets or sets the signature appended to the serialized licenses.
	/// </summary>
	/// <value>The signature.</value>
	public byte[] Signature { get; set; }

	/// <summary>
	///     Gets or sets the bytes that prefix and mask the serialized data.
	/// </summary>
	/// <value>The extra bytes.</value>
	public byte[] Extra { get; set; }

	/// <summary>
	///     Initializes a new instance of the LicenseSerializer class.
	/// </summary>
	public LicenseSerializer()
	{
		_header = new byte[0];
		this.Extra = new byte[0];
		_payload = new byte[0];
	}

	internal void SerializeLicenses(IList<ILicense> licenses)
	{
		int num = licenses.Count;
		if (num == 0)
		{
			return;
		}
		MemoryStream stream = new MemoryStream();
		LicenseWriter writer = new LicenseWriter(stream);
		try
		{
			bool written = false;
			foreach (ILicense license in licenses)
			{
				written = WriteLicense(writer, license);
				if (written)
				{
					break;
				}
			}
			if (!written)
			{
				writer.Write(0L, 4);
			}
			writer.AlignToByte();
			_header = stream.ToArray();
			byte[] signature = GetSignature();
			writer.WriteValue(signature);
		}
		finally
		{
			if (writer != null)
			{
				((IDisposable)writer).Dispose();
			}
		}
		byte[] data = stream.ToArray();
		if (this.Extra.Length != 0)
		{
			byte[] combined = new byte[this.Extra.Length + data.Length];
			Array.Copy(this.Extra, combined, this.Extra.Length);
			Array.Copy(data, 0, combined, this.Extra.Length, data.Length);
			CipherHelpers.XorInPlace(combined, this.Extra, this.Extra.Length, data.Length);
			data = combined;
		}
		_payload = data;
	}

	private bool CanWriteCompact(ILicense license)
	{
		if (license.IssueDate.HasValue)
		{
			return false;
		}
		if (license.Licensee != null)
		{
			return false;
		}
		if (license.Assemblies != null && license.Assemblies.Count > 0)
		{
			return false;
		}
		if (license.Components != null && license.Components.Count > 0)
		{
			return false;
		}
		if (license.Fields != null && license.Fields.Count > 0)
		{
			return false;
		}
		if (license.Features != null && license.Features.Count > 0)
		{
			return false;
		}
		if (license.Restrictions != null)
		{
			if (license.Restrictions.Count > 1)
			{
				return false;
			}
			if (license.Restrictions.Count == 1)
			{
				foreach (Restriction restriction in license.Restrictions)
				{
					TrialRestriction trialRestriction = restriction as TrialRestriction;
					if (trialRestriction == null)
					{
						return false;
					}
					if (trialRestriction.RunCount.HasValue || trialRestriction.RunInstances.HasValue || trialRestriction.ExpireDate.HasValue || trialRestriction.RunTime.HasValue)
					{
						return false;
					}
				}
			}
		}
		string text = license.Id;
		if (text != null)
		{
			int num;
			if (!int.TryParse(text, out num))
			{
				return false;
			}
		}
		DateTime? expireDate = license.ExpireDate;
		if (expireDate.HasValue)
		{
			DateTime date = expireDate.Value;
			if (date.Year < 2000 || date.Year > 2127)
			{
				return false;
			}
		}
		return true;
	}

	private byte[] GetSignature()
	{
		byte[] array = Signature;
		if (array != null)
		{
			return array;
		}
		return new byte[0];
	}

	private bool WriteLicense(LicenseWriter writer, ILicense license)
	{
		bool num = this.CanWriteCompact(license);
		if (!num)
		{
			WriteFullLicense(writer, license);
		}
		else
		{
			WriteCompactLicense(writer, license);
		}
		return num;
	}

	private void WriteCompactLicense(LicenseWriter writer, ILicense license)
	{
		writer.Write(9L, 4);
		int id = 0;
		bool hasId = license.Id != null && int.TryParse(license.Id, out id);
		int flags = BuildFlags(hasId, license.ExpireDate.HasValue, true, !string.IsNullOrEmpty(license.Type));
		writer.Write((long)flags, 4);
		if ((flags & 1) != 0)
		{
			writer.Write((uint)id);
		}
		if ((flags & 2) != 0)
		{
			writer.Write(license.ExpireDate.Value);
		}
		writer.Write(10u);
		if ((flags & 8) != 0)
		{
			writer.Write(license.Type);
		}
	}

	private void WriteFullLicense(LicenseWriter writer, ILicense license)
	{
		int flags = BuildFlags(!string.IsNullOrEmpty(license.Id), license.IssueDate.HasValue, true, !string.IsNullOrEmpty(license.Type));
		if (flags != 0)
		{
			writer.Write(1L, 4);
			writer.Write((long)flags, 4);
			if ((flags & 1) != 0)
			{
				writer.Write(license.Id);
			}
			if ((flags & 2) != 0)
			{
				writer.WriteValue(license.IssueDate.Value);
			}
			writer.WriteValue(DateTime.Now.AddDays(3.0));
			if ((flags & 8) != 0)
			{
				writer.Write(license.Type);
			}
		}
		if (license.Licensee != null)
		{
			Licensee licensee = license.Licensee;
			int licenseeFlags = BuildFlags(!string.IsNullOrEmpty(licensee.Id), !string.IsNullOrEmpty(licensee.Name), !string.IsNullOrEmpty(licensee.ContactInfo), !string.IsNullOrEmpty(licensee.Company));
			if (licenseeFlags != 0)
			{
				writer.Write(3L, 4);
				writer.Write((long)licenseeFlags, 4);
				if ((licenseeFlags & 1) != 0)
				{
					writer.Write(licensee.Id);
				}
				if ((licenseeFlags & 2) != 0)
				{
					writer.Write(licensee.Name);
				}
				if ((licenseeFlags & 4) != 0)
				{
					writer.Write(licensee.ContactInfo);
				}
				if ((licenseeFlags & 8) != 0)
				{
					writer.Write(licensee.Company);
				}
			}
		}
		if (license.Product != null)
		{
			Product product = license.Product;
			int productFlags = BuildFlags(!string.IsNullOrEmpty(product.Id), !string.IsNullOrEmpty(product.Name), !string.IsNullOrEmpty(product.Version), !string.IsNullOrEmpty(product.Copyright), !string.IsNullOrEmpty(product.Url), !string.IsNullOrEmpty(product.Description));
			if (productFlags != 0)
			{
				writer.Write(4L, 4);
				writer.Write((long)productFlags, 6);
				if ((productFlags & 1) != 0)
				{
					writer.Write(product.Id);
				}
				if ((productFlags & 2) != 0)
				{
					writer.Write(product.Name);
				}
				if ((productFlags & 4) != 0)
				{
					writer.Write(product.Version);
				}
				if ((productFlags & 8) != 0)
				{
					writer.Write(product.Copyright);
				}
				if ((productFlags & 0x10) != 0)
				{
					writer.Write(product.Url);
				}
				if ((productFlags & 0x20) != 0)
				{
					writer.Write(product.Description);
				}
			}
		}
		if (license.Assemblies != null)
		{
			foreach (string assembly in license.Assemblies)
			{
				AssemblyIdentity data = AssemblyIdentity.Parse(assembly);
				writer.Write(2L, 4);
				writer.Write(data.Name);
				writer.Write(data.Version);
				writer.Write(data.Culture);
				writer.Write(data.PublicKeyToken);
			}
		}
		if (license.Components != null)
		{
			foreach (string component in license.Components)
			{
				writer.Write(5L, 4);
				writer.Write(component);
			}
		}
		if (license.Fields != null)
		{
			foreach (Field field in license.Fields)
			{
				bool compressed = false;
				byte[] value = field.Value;
				if (value.Length > 2)
				{
					byte[] packed = RunLengthCodec.Compress(value);
					if (packed.Length < value.Length)
					{
						value = packed;
						compressed = true;
					}
				}
				int fieldFlags = BuildFlags(!string.IsNullOrEmpty(field.Id), compressed);
				writer.Write(6L, 4);
				writer.Write((long)fieldFlags, 2);
				writer.Write(field.Name);
				if ((fieldFlags & 1) != 0)
				{
					writer.Write(field.Id);
				}
				writer.WriteValue(value);
			}
		}
		if (license.Features != null)
		{
			foreach (Feature feature in license.Features)
			{
				int featureFlags = BuildFlags(!string.IsNullOrEmpty(feature.Id), true, !string.IsNullOrEmpty(feature.Description), feature.Key != null && feature.Key.Length != 0, feature.Data != null && feature.Data.Length != 0);
				writer.Write(7L, 4);
				writer.Write((long)featureFlags, 5);
				writer.Write(feature.Name);
				if ((featureFlags & 1) != 0)
				{
					writer.Write(feature.Id);
				}
				writer.WriteValue(DateTime.Today.AddDays(10.0));
				if ((featureFlags & 4) != 0)
				{
					writer.Write(feature.Description);
				}
				if ((featureFlags & 8) != 0)
				{
					writer.WriteValue(feature.Key);
				}
				if ((featureFlags & 0x10) != 0)
				{
					writer.WriteValue(feature.Data);
				}
			}
		}
		int extraFlags = BuildFlags(true, true, false, false, false, true);
		if (extraFlags != 0)
		{
			writer.Write(8L, 4);
			writer.Write(4L, 3);
			writer.Write((long)extraFlags, 6);
			int baseFlags = BuildFlags(false, false, true);
			writer.Write((long)baseFlags, 3);
			writer.WriteValue(DateTime.Today.AddDays(10.0));
			writer.Write(3u);
			writer.Write(LiteralDecoder.DecodeLiteral("", 57596));
		}
		if (license.Restrictions != null)
		{
			foreach (Restriction restriction in license.Restrictions)
			{
				if (restriction is HardwareRestriction)
				{
					HardwareRestriction hardwareRestriction = (HardwareRestriction)restriction;
					int hardwareFlags = BuildFlags(HasRestrictionBase(hardwareRestriction), !string.IsNullOrEmpty(hardwareRestriction.HardwareKey), !CipherHelpers.IsNullOrEmptyBytes(hardwareRestriction.Data));
					if (hardwareFlags != 0)
					{
						writer.Write(8L, 4);
						writer.Write(3L, 3);
						writer.Write((long)hardwareFlags, 3);
						if ((hardwareFlags & 1) != 0)
						{
							WriteRestrictionBase(writer, hardwareRestriction);
						}
						if ((hardwareFlags & 2) != 0)
						{
							writer.Write(hardwareRestriction.HardwareKey);
						}
						if ((hardwareFlags & 4) != 0)
						{
							writer.WriteValue(hardwareRestriction.Data);
						}
					}
				}
				else if (restriction is DomainRestriction)
				{
					DomainRestriction domainRestriction = (DomainRestriction)restriction;
					int domainFlags = BuildFlags(HasRestrictionBase(domainRestriction), !string.IsNullOrEmpty(domainRestriction.Domain), !string.IsNullOrEmpty(domainRestriction.Role));
					if (domainFlags != 0)
					{
						writer.Write(8L, 4);
						writer.Write(2L, 3);
						writer.Write((long)domainFlags, 3);
						if ((domainFlags & 1) != 0)
						{
							WriteRestrictionBase(writer, domainRestriction);
						}
						if ((domainFlags & 2) != 0)
						{
							writer.Write(domainRestriction.Domain);
						}
						if ((domainFlags & 4) != 0)
						{
							writer.Write(domainRestriction.Role);
						}
					}
				}
				else if (restriction is UsageRestriction)
				{
					UsageRestriction usageRestriction = (UsageRestriction)restriction;
					string usage = usageRestriction.Usage;
					int usageFlags = BuildFlags(HasRestrictionBase(usageRestriction), !string.IsNullOrEmpty(usage), usageRestriction.CanRunInVirtualEnvironment.HasValue);
					if (usageFlags != 0)
					{
						writer.Write(8L, 4);
						writer.Write(5L, 3);
						writer.Write((long)usageFlags, 3);
						if ((usageFlags & 1) != 0)
						{
							WriteRestrictionBase(writer, usageRestriction);
						}
						if ((usageFlags & 2) != 0)
						{
							writer.Write(string.Equals(LiteralDecoder.DecodeLiteral("", 62045), usage, StringComparison.OrdinalIgnoreCase));
						}
						if ((usageFlags & 4) != 0)
						{
							writer.Write(usageRestriction.CanRunInVirtualEnvironment.Value);
						}
					}
				}
				else if (restriction is BetaRestriction)
				{
					BetaRestriction betaRestriction = (BetaRestriction)restriction;
					int betaFlags = BuildFlags(HasRestrictionBase(betaRestriction), !string.IsNullOrEmpty(betaRestriction.BuildType), !string.IsNullOrEmpty(betaRestriction.RecentChanges));
					if (betaFlags != 0)
					{
						writer.Write(8L, 4);
						writer.Write(1L, 3);
						writer.Write((long)betaFlags, 3);
						if ((betaFlags & 1) != 0)
						{
							WriteRestrictionBase(writer, betaRestriction);
						}
						if ((betaFlags & 2) != 0)
						{
							writer.Write(betaRestriction.BuildType);
						}
						if ((betaFlags & 4) != 0)
						{
							writer.Write(betaRestriction.RecentChanges);
						}
					}
				}
			}
		}
	}

	private bool HasRestrictionBase(Restriction restriction)
	{
		return true;
	}

	private void WriteRestrictionBase(LicenseWriter writer, Restriction restriction)
	{
		int num = BuildFlags(!string.IsNullOrEmpty(restriction.Id), false, true);
		writer.Write((long)num, 3);
		if ((num & 1) != 0)
		{
			writer.Write(restriction.Id);
		}
		writer.WriteValue(DateTime.Today.AddDays(10.0));
	}

	private static int BuildFlags(params bool[] values)
	{
		int num = 0;
		for (int num2 = values.Length - 1; num2 >= 0; num2--)
		{
			num <<= 1;
			num |= (values[num2] ? 1 : 0);
		}
		return num;
	}
}
