/*
 * Fluent extension methods that configure a license object step by step, then turn it into a
 * builder that can be signed, validated or rendered as text. Each configuration method checks its
 * arguments, changes the license in place and returns the same instance, so calls can be chained.
 * The restriction setters share one private helper that finds or creates a single restriction per
 * type, so several calls add up on one object. Build picks a builder from the license's concrete
 * type and loads any existing key or XML into it. The signing and validation methods either go
 * through Build for a license or work directly on a builder, setting its SignatureProvider before
 * calling Sign or Validate.
 */
namespace Torsavex.Licensing
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;


  /// <summary>
  /// Provides extensions that make it possible to fluently configure licenses.
  /// </summary>
  public static class Licenseable
  {
    /// <summary>
    /// Defines the license being issued to use the given <paramref name="assembly"/>.
    /// </summary>
    /// <param name="license">
    /// The license.
    /// </param>
    /// <param name="assembly">
    /// The assembly that is being licensed.
    /// </param>
    /// <returns>
    /// The updated <paramref name="license"/> instance.
    /// </returns>
    public static T ForAssembly<T>(
      this T license,
      Assembly assembly)
      where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (assembly == null)
      {
        throw new ArgumentNullException("assembly");
      }

      // The assembly is recorded by its full display name, which is the same text form the string
      // overload below stores.
      license.Assemblies.Add(assembly.FullName);

      // A default component is placed only when none exist yet. WithComponents removes it again,
      // so explicit components replace the default, and if WithComponents already ran this branch
      // is skipped.
      if (license.Components.Count == 0)
      {
        license.Components.Add(Restriction.TheLicensing);
      }

      // Product data comes from assembly attributes only when a product attribute exists;
      // otherwise license.Product is left as it was. When it exists, a new Product replaces any
      // earlier one, so a Url set by ForProduct is lost, and version or description stay null when
      // their attributes are absent. Only the first attribute of each kind is read.
      var productAttrs = assembly.GetCustomAttributes<AssemblyProductAttribute>().ToArray();
      if (productAttrs != null && productAttrs.Length > 0)
      {
        var product = new Product();
        product.Name = productAttrs[0].Product;
        var fileVersionAttrs = assembly.GetCustomAttributes<AssemblyFileVersionAttribute>().ToArray();
        if (fileVersionAttrs != null && fileVersionAttrs.Length > 0)
        {
          product.Version = fileVersionAttrs[0].Version;
        }

        var descriptionAttrs =
          assembly.GetCustomAttributes<AssemblyDescriptionAttribute>().ToArray();
        if (descriptionAttrs != null && descriptionAttrs.Length > 0)
        {
          product.Description = descriptionAttrs[0].Description;
        }

        license.Product = product;
      }

      return license;
    }

    /// <summary>
    /// Adds an assembly given as text. The name goes through LicenseEntry.Parse and the parsed Text
    /// is stored, not the raw argument. Unlike the Assembly overload, this touches neither
    /// Components nor Product.
    /// </summary>
    public static T ForAssembly<T>(
      this T license,
      string fullName)
      where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      var assemblyInfo = LicenseEntry.Parse(fullName);
      license.Assemblies.Add(assemblyInfo.Text);

      return license;
    }

    /// <summary>
    /// Sets the identifier exactly as given and replaces any earlier one; only null is rejected.
    /// </summary>
    public static T WithId<T>(
      this T license,
      string id)
      where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (id == null)
      {
        throw new ArgumentNullException("id");
      }

      license.Id = id;
      return license;
    }

    /// <summary>
    /// Replaces any existing Id with a generated one. The second argument to IdGenerator.Create is
    /// five more than the prefix length: prefix "LIC" passes 8, the same count used with the
    /// three-letter prefixes "FEA" and "RES" below.
    /// </summary>
    public static T WithUniqueId<T>(
      this T license,
      string prefix = "")
      where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (prefix == null)
      {
        throw new ArgumentNullException("prefix");
      }

      license.Id = IdGenerator.Create(prefix, prefix.Length + 5);
      return license;
    }

    public static T WithType<T>(
      this T license,
      string type)
      where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (type == null)
      {
        throw new ArgumentNullException("type");
      }

      license.Type = type;
      return license;
    }

    /// <summary>
    /// IssuedAt and ExpiresAt both accept null, which clears the date. Neither method checks that
    /// the issue date comes before the expiry date.
    /// </summary>
    public static T IssuedAt<T>(
      this T license,
      DateTime? issueDate)
      where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      license.IssueDate = issueDate;
      return license;
    }

    public static T ExpiresAt<T>(
      this T license,
      DateTime? expireDate)
      where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      license.ExpireDate = expireDate;
      return license;
    }

    /// <summary>
    /// Reuses an existing Licensee or creates one, then overwrites all five properties. Optional
    /// arguments that are left out reset their properties to null, so after two calls only the
    /// second call's data remains.
    /// </summary>
    public static T LicensedTo<T>(
      this T license,
      string name,
      string contactInfo = null,
      string company = null,
      string url = null,
      byte[] data = null)
      where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (name == null)
      {
        throw new ArgumentNullException("name");
      }

      var licensee = license.Licensee ?? (license.Licensee = new Licensee());
      licensee.Name = name;
      licensee.Company = company;
      licensee.ContactInfo = contactInfo;
      licensee.Url = url;
      licensee.Data = data;
      return license;
    }

    /// <summary>
    /// Follows the same pattern as LicensedTo: the existing Product object is kept, but every
    /// property including Url is overwritten, and omitted arguments set theirs to null.
    /// </summary>
    public static T ForProduct<T>(
      this T license,
      string name,
      string version = null,
      string description = null,
      string url = null)
      where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (name == null)
      {
        throw new ArgumentNullException("name");
      }

      var product = license.Product ?? (license.Product = new Product());
      product.Name = name;
      product.Version = version;
      product.Description = description;
      product.Url = url;
      return license;
    }

    public static T WithComponents<T>(this T license, params string[] components) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (components == null)
      {
        throw new ArgumentNullException("components");
      }

      // The default is removed before anything is added, so explicit components supersede it. An
      // empty array therefore leaves Components empty, and a later ForAssembly would add the
      // default back.
      license.Components.Remove(Restriction.TheLicensing);

      for (var i = 0; i < components.Length; i++)
      {
        var component = components[i];
        // Duplicates are skipped without raising an error, whether they are already on the license
        // or repeated within the array.
        if (!license.Components.Contains(component))
        {
          license.Components.Add(component);
        }
      }

      return license;
    }

    public static T WithField<T>(this T license, string name, byte[] value) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (name == null)
      {
        throw new ArgumentNullException("name");
      }

      // Field names must be unique per license, and a second field with the same name throws
      // InvalidOperationException rather than replacing the first. The == comparison on strings is
      // ordinal and case-sensitive, so "Key" and "key" count as different fields.
      var field = license.Fields.FirstOrDefault(o => o.Name == name);
      if (field != null)
      {
        throw new InvalidOperationException("Field already added.");
      }

      field = new Field(name, value);
      license.Fields.Add(field);
      return license;
    }

    public static T WithFields<T>(this T license, IDictionary<string, byte[]> fields) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (fields == null)
      {
        throw new ArgumentNullException("fields");
      }

      // Fields are added one at a time. If a later key matches a field already on the license, the
      // keys processed before it stay added when the exception is thrown. Dictionary keys cannot
      // repeat among themselves, so only clashes with existing fields throw.
      foreach (var keyValue in fields)
      {
        var field = license.Fields.FirstOrDefault(o => o.Name == keyValue.Key);
        if (field != null)
        {
          throw new InvalidOperationException("Field already added.");
        }

        license.Fields.Add(new Field(keyValue.Key, keyValue.Value));
      }

      return license;
    }

    public static T WithFields<T>(this T license, params Field[] fields) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (fields == null)
      {
        throw new ArgumentNullException("fields");
      }

      // The lookup runs after each earlier addition, so two array entries with the same name also
      // throw, leaving the first of them and every entry before it on the license.
      for (var i = 0; i < fields.Length; i++)
      {
        var field = fields[i];
        var licensedField = license.Fields.FirstOrDefault(o => o.Name == field.Name);
        if (licensedField != null)
        {
          throw new InvalidOperationException("Field already added.");
        }

        license.Fields.Add(field);
      }

      return license;
    }

    /// <summary>
    /// Adds a new feature to the license.
    /// </summary>
    /// <param name="license">
    /// The license that should be extended.
    /// </param>
    /// <param name="name">
    /// The name of the feature.
    /// </param>
    /// <param name="description">
    /// The user friendly description of the feature.
    /// </param>
    /// <param name="data">
    /// Binary data (such as a key) that is used for this feature.
    /// </param>
    /// <param name="expires">
    /// (Optional) When the license for the feature expires.
    /// </param>
    /// <param name="key">
    /// A key that is stored with the feature.
    /// </param>
    /// <typeparam name="T">
    /// Gets the type of the license.
    /// </typeparam>
    public static T WithFeature<T>(
      this T license,
      string name,
      string description,
      byte[] data,
      DateTime? expires = null,
      byte[] key = null)
      where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (name == null)
      {
        throw new ArgumentNullException("name");
      }

      var featureName = name;
      // The lookup is by name only. An existing feature with that name makes the call throw before
      // the license is changed.
      var feature = license.Features.FirstOrDefault(o => o.Name == featureName);

      if (feature != null)
      {
        throw new InvalidOperationException("Field already added.");
      }

      // The new feature gets a generated Id from the "FEA" prefix and a count of 8. The expiry and
      // the key default to null.
      feature = new Feature(name);
      feature.Id = IdGenerator.Create("FEA", 8);
      license.Features.Add(feature);
      feature.Description = description;
      feature.Data = data;
      feature.ExpireDate = expires;
      feature.Key = key;
      return license;
    }

    public static T WithFeature<T>(
      this T license,
      Feature feature)
      where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (feature == null)
      {
        throw new ArgumentNullException("feature");
      }

      var feature1 = feature;
      var licensedFeature = license.Features.FirstOrDefault(o => o.Name == feature1.Name);

      if (licensedFeature != null)
      {
        throw new InvalidOperationException("Feature already added.");
      }

      // The supplied feature is added as given. Unlike the overload above, it receives no
      // generated Id, so any Id must already be set on it.
      license.Features.Add(feature);
      return license;
    }

    public static T WithFeatures<T>(this T license, params Feature[] features) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (features == null)
      {
        throw new ArgumentNullException("features");
      }

      // Each feature is checked against the list as it grows, so a repeated name within the array
      // also throws. Features before the clash stay added.
      for (var i = 0; i < features.Length; i++)
      {
        var feature = features[i];
        var licensedFeature = license.Features.FirstOrDefault(o => o.Name == feature.Name);

        if (licensedFeature != null)
        {
          throw new InvalidOperationException("Feature already added.");
        }

        license.Features.Add(feature);
      }

      return license;
    }

    public static T WithRestrictions<T>(this T license, params Restriction[] restrictions) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (restrictions == null)
      {
        throw new ArgumentNullException("restrictions");
      }

      for (var i = 0; i < restrictions.Length; i++)
      {
        var restriction = restrictions[i];
        // Restrictions must be unique by Name. A clash with an existing restriction, or with an
        // earlier entry in the same array, throws ArgumentException, and the entries processed
        // before it remain on the license.
        var licensedRestriction = license.Restrictions.FirstOrDefault(o => o.Name == restriction.Name);

        if (licensedRestriction != null)
        {
          throw new ArgumentException("Only one restriction of each type is supported.");
        }

        license.Restrictions.Add(restriction);
      }

      return license;
    }

    public static T ForBetaTesters<T>(
      this T license,
      string recentChanges,
      string buildType = "",
      DateTime? expires = null) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (recentChanges == null)
      {
        throw new ArgumentNullException("recentChanges");
      }

      // Gets or creates the single BetaRestriction and overwrites all three of its values.
      // buildType defaults to an empty string and expires defaults to null.
      var restriction = license.GetRestriction<BetaRestriction>();
      restriction.BuildType = buildType;
      restriction.RecentChanges = recentChanges;
      restriction.ExpireDate = expires;
      return license;
    }

    public static T WithTrialDays<T>(
      this T license,
      int? trialDays) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      // A comparison with a null int? is false, so null passes this check and clears ExpireDays.
      // Zero is accepted; only negative values throw.
      if (trialDays < 0)
      {
        throw new ArgumentOutOfRangeException("trialDays");
      }

      // WithTrialDays, WithTrialRunTime, WithMaximumRunningInstances and WithMaximumRunCount all
      // write to the same TrialRestriction. Each call changes one property and keeps the values
      // set by the others.
      var restriction = license.GetRestriction<TrialRestriction>();
      restriction.ExpireDays = trialDays;
      return license;
    }

    public static T WithTrialRunTime<T>(
      this T license,
      TimeSpan? runTime) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      // This method has no range check: null clears the run time, and any TimeSpan is stored as
      // given.
      var restriction = license.GetRestriction<TrialRestriction>();
      restriction.RunTime = runTime;
      return license;
    }

    public static T WithMaximumRunningInstances<T>(
      this T license,
      int? instanceCount) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      // Null passes because the comparison is false, and it clears the limit. Zero and negative
      // counts throw, so 1 is the smallest accepted count.
      if (instanceCount < 1)
      {
        throw new ArgumentOutOfRangeException("instanceCount");
      }

      var restriction = license.GetRestriction<TrialRestriction>();
      restriction.RunInstances = instanceCount;
      return license;
    }

    public static T WithMaximumRunCount<T>(
      this T license,
      int? runCount) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      // Uses the same rule as the instance limit: null clears RunCount, values below 1 throw, and
      // 1 is accepted.
      if (runCount < 1)
      {
        throw new ArgumentOutOfRangeException("runCount");
      }

      var restriction = license.GetRestriction<TrialRestriction>();
      restriction.RunCount = runCount;
      return license;
    }

    public static T WithHardwareKey<T>(
      this T license,
      string hardwareKey) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (hardwareKey == null)
      {
        throw new ArgumentNullException("hardwareKey");
      }

      // Only null is rejected. The key string is stored unchanged on the single
      // HardwareRestriction.
      var restriction = license.GetRestriction<HardwareRestriction>();
      restriction.HardwareKey = hardwareKey;
      return license;
    }

    public static T UseOnlyAt<T>(
      this T license,
      string usage) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (usage == null)
      {
        throw new ArgumentNullException("usage");
      }

      // UseOnlyAt and NotForVirtualEnvironment share one UsageRestriction, so the two settings
      // combine in either order.
      var restriction = license.GetRestriction<UsageRestriction>();
      restriction.Usage = usage;
      return license;
    }

    public static T NotForVirtualEnvironment<T>(
      this T license) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      var restriction = license.GetRestriction<UsageRestriction>();
      // This only sets the flag to false; none of these extensions can set it back to true.
      restriction.CanRunInVirtualEnvironment = false;
      return license;
    }

    public static T ToRestrictedDomain<T>(
      this T license,
      string domain,
      string role = null) where T : ILicense
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      // Domain and role are stored as given, including null, and role defaults to null.
      var restriction = license.GetRestriction<DomainRestriction>();
      restriction.Domain = domain;
      restriction.Role = role;
      return license;
    }

    /// <summary>
    /// Converts the <paramref name="builder"/> into it's human readable string representation that
    /// can be written to disk or send to a licensee by mail.
    /// </summary>
    /// <param name="builder">
    /// The builder that should be converted.
    /// </param>
    /// <returns>
    /// The human readable license.
    /// </returns>
    public static string ToReadableString(this ILicenseBuilder builder)
    {
      if (builder == null)
      {
        throw new ArgumentNullException("builder");
      }

      // Producing readable text is delegated to the builder when it implements
      // IReadableLicenseString. Any other builder causes an ArgumentException rather than a null
      // or empty result.
      if (builder is IReadableLicenseString)
      {
        return ((IReadableLicenseString)builder).ToReadableString();
      }

      throw new ArgumentException(
        "The builder does not support a readable string representation.",
        "builder");
    }

    private static TRestriction GetRestriction<TRestriction>(
      this ILicense license)
      where TRestriction : Restriction, new()
    {
      // OfType also matches subclasses of TRestriction, and only the first match is used, so every
      // caller edits the same instance. A new restriction gets an Id from the "RES" prefix and is
      // added to the license before it is returned, so later assignments by the caller land on the
      // stored object.
      var restriction = license.Restrictions.OfType<TRestriction>().FirstOrDefault();
      if (restriction == null)
      {
        restriction = new TRestriction();
        restriction.Id = IdGenerator.Create("RES", 8);
        license.Restrictions.Add(restriction);
      }

      return restriction;
    }

    public static ILicenseBuilder SignWith(this ILicense license, ISignatureProvider signature)
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      // The license is first turned into a builder through Build, then the provider is assigned
      // and Sign is called. The signed builder is returned, not the license.
      var builder = license.Build();
      builder.SignatureProvider = signature;
      builder.Sign();
      return builder;
    }

    public static ILicenseBuilder SignWithKeys(this ILicense license, string publicKey, string privateKey)
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (publicKey == null)
      {
        throw new ArgumentNullException("publicKey");
      }

      // Both keys must be non-null and non-empty before they reach ECDsaSignature.FromKeys. A null
      // key throws ArgumentNullException and an empty key throws ArgumentException.
      if (publicKey.Length == 0)
      {
        throw new ArgumentException("The public key must not be an empty string.");
      }

      if (privateKey == null)
      {
        throw new ArgumentNullException("privateKey");
      }

      if (privateKey.Length == 0)
      {
        throw new ArgumentException("The private key must not be an empty string.");
      }

      // The provider is built from both keys, and signing then follows the same path as SignWith.
      var signatureEngine = ECDsaSignature.FromKeys(publicKey, privateKey);

      return SignWith(license, signatureEngine);
    }

    public static ILicenseBuilder ValidateWith(this ILicense license, ISignatureProvider signature)
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      // A failed validation throws ArgumentException, so any builder this method returns has
      // passed Validate.
      var builder = license.Build();
      builder.SignatureProvider = signature;
      if (!builder.Validate())
      {
        throw new ArgumentException("Unable to validate license signature.");
      }

      return builder;
    }

    public static ILicenseBuilder ValidateWithPublicKey(this ILicense license, string publicKey)
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      if (publicKey == null)
      {
        throw new ArgumentNullException("publicKey");
      }

      if (publicKey.Length == 0)
      {
        throw new ArgumentException("The public key must not be an empty string.");
      }

      // The private key is passed as null, because this path only validates and never calls Sign.
      var signatureEngine = ECDsaSignature.FromKeys(publicKey, null);

      return ValidateWith(license, signatureEngine);
    }

    public static ILicenseBuilder Build(
      this ILicense license)
    {
      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      // The builder is chosen by the license's concrete type. For any other type it stays null,
      // the null-conditional call skips AddOrUpdate, and null is returned.
      ILicenseBuilder builder = null;
      if (license is StringLicense)
      {
        builder = new StringLicenseBuilder();
        var key = ((StringLicense)license).LicenseKey;
        // An existing license key is parsed first so the builder starts from that content, and
        // AddOrUpdate then merges the license object into it. A null or empty key leaves the
        // builder empty.
        if (!string.IsNullOrEmpty(key))
        {
          ((StringLicenseBuilder)builder).Parse(key);
        }
      }
      else if (license is XmlLicense)
      {
        builder = new XmlLicenseBuilder();
        // For an XML license the whole owning document is loaded, not just the element, so other
        // content in that document also reaches the builder. A null Element, or an element with no
        // Document, skips loading.
        var document = ((XmlLicense)license).Element?.Document;
        if (document != null)
        {
          ((XmlLicenseBuilder)builder).LoadXml(document.ToString());
        }
      }

      builder?.AddOrUpdate(license);

      return builder;
    }

    /// <summary>
    /// The generic T keeps the caller's own builder type, so chained calls still see its members.
    /// RemoveLicense below follows the same pattern.
    /// </summary>
    public static T AddLicense<T>(this T builder, ILicense license) where T : ILicenseBuilder
    {
      if (builder == null)
      {
        throw new ArgumentNullException("builder");
      }

      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      builder.AddOrUpdate(license);
      return builder;
    }

    public static T RemoveLicense<T>(this T builder, ILicense license) where T : ILicenseBuilder
    {
      if (builder == null)
      {
        throw new ArgumentNullException("builder");
      }

      if (license == null)
      {
        throw new ArgumentNullException("license");
      }

      builder.Remove(license);
      return builder;
    }

    /// <summary>
    /// Unlike the license overload, this one rejects a null provider and signs the given builder
    /// directly without rebuilding it.
    /// </summary>
    public static ILicenseBuilder SignWith(this ILicenseBuilder builder, ISignatureProvider provider)
    {
      if (builder == null)
      {
        throw new ArgumentNullException("builder");
      }

      if (provider == null)
      {
        throw new ArgumentNullException("provider");
      }

      builder.SignatureProvider = provider;
      builder.Sign();
      return builder;
    }

    public static ILicenseBuilder SignWithKeys(this ILicenseBuilder builder, string publicKey, string privateKey)
    {
      if (builder == null)
      {
        throw new ArgumentNullException("builder");
      }

      if (publicKey == null)
      {
        throw new ArgumentNullException("publicKey");
      }

      if (publicKey.Length == 0)
      {
        throw new ArgumentException("The public key must not be an empty string.");
      }

      if (privateKey == null)
      {
        throw new ArgumentNullException("privateKey");
      }

      if (privateKey.Length == 0)
      {
        throw new ArgumentException("The private key must not be an empty string.");
      }

      // Uses the same key checks as the license overload, but the provider is created and assigned
      // here, and Sign runs on this builder.
      builder.SignatureProvider = ECDsaSignature.FromKeys(publicKey, privateKey);
      builder.Sign();
      return builder;
    }

    public static ILicenseBuilder ValidateSignature(this ILicenseBuilder builder)
    {
      if (builder == null)
      {
        throw new ArgumentNullException("builder");
      }

      // The builder must already carry a provider before Validate is called, for example from an
      // earlier SignWith or SignWithKeys. A false result from Validate also throws.
      if (builder.SignatureProvider == null)
      {
        throw new ArgumentException("No signature provider specified.");
      }

      if (!builder.Validate())
      {
        throw new ArgumentException("Unable to validate license signature.");
      }

      return builder;
    }
  }
}
