/*
 * Fluent extension methods that fill in an ILicense and then turn it into a signed or checked
 * ILicenseBuilder. The license-side methods each check their arguments, change the license's own
 * collections or sub-objects in place, and return the same instance, so calls chain in any order.
 * Restriction setters share the private GetRestriction helper, so they find or create one
 * restriction per type, and later calls change that same object. Build picks a builder that
 * matches the concrete license class and loads the license's existing key or XML before adding the
 * license. The signing, checking, loading and saving methods all run on that builder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Some extension methods to setup licenses quickly and make it little more readable.
	/// <para/>
	/// All of them return the same <see cref="ILicense"/> instance, so it is really easy to chain 
	/// property assignments.
	/// </summary>
	/// <example>
	/// 	<code>
	///	  	var license = new XmlLicense()
	///		   .WithId("my_id")
	///		   .LicensedTo("Unit-test", "unit@test.example", "Example Company", "http://licensing.example/license")
	///		   .ExpiresAt(DateTime.Now.AddDays(30))
	///		   .WithType("xml");
	/// 	</code>
	/// </example>
	public static class Licenseable
	{
		/// <summary>
		/// Records the assembly and fills in product data from its attributes. If the license has
		/// no components yet, the default library component is added, but a list already set by
		/// WithComponents is kept. If the assembly has no AssemblyProductAttribute, the method
		/// returns right after those steps and leaves any existing Product untouched. Otherwise a
		/// new Product replaces the current one, using only the first attribute of each kind. Its
		/// Url is left unset.
		/// </summary>
		public static T ForAssembly<T>(this T license, Assembly assembly) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}

			license.Assemblies.Add(assembly.FullName);

			if (license.Components.Count == 0)
			{
				license.Components.Add(LicenseConstants.ComponentIdentifiers.TorsavexLicensing);
			}

			// ToArray never gives null, so in practice only an empty result takes the early
			// return.
			var productAttributes = assembly.GetCustomAttributes<AssemblyProductAttribute>().ToArray();
			if ((productAttributes == null) || (productAttributes.Length == 0))
			{
				return license;
			}

			var product = new Product();

			product.Name = productAttributes[0].Product;

			var fileVersionAttributes = assembly.GetCustomAttributes<AssemblyFileVersionAttribute>().ToArray();
			if ((fileVersionAttributes != null) && (fileVersionAttributes.Length != 0))
			{
				product.Version = fileVersionAttributes[0].Version;
			}

			var descriptionAttributes = assembly.GetCustomAttributes<AssemblyDescriptionAttribute>().ToArray();
			if ((descriptionAttributes != null) && (descriptionAttributes.Length != 0))
			{
				product.Description = descriptionAttributes[0].Description;
			}

			license.Product = product;

			return license;
		}

		/// <summary>
		/// This overload only records the assembly name. It adds no default component and sets no
		/// product, unlike the Assembly overload.
		/// </summary>
		public static T ForAssembly<T>(this T license, string fullName) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			var assemblyName = AssemblyIdentity.Parse(fullName);

			// The parsed identity's Serialized form is stored, not the raw fullName text.
			license.Assemblies.Add(assemblyName.Serialized);

			return license;
		}

		public static T WithId<T>(this T license, string id) where T : ILicense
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
		/// The generated id is built from the prefix, with a second argument of the prefix length
		/// plus five. The default empty prefix gives 5, and "lic" gives 8.
		/// </summary>
		public static T WithUniqueId<T>(this T license, string prefix = "") where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			// An empty prefix is allowed; only null is rejected.
			if (prefix == null)
			{
				throw new ArgumentNullException("prefix");
			}

			license.Id = IdGenerator.Create(prefix, prefix.Length + 5);

			return license;
		}

		public static T WithType<T>(this T license, string type) where T : ILicense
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

		public static T IssuedAt<T>(this T license, DateTime? issueDate) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			license.IssueDate = issueDate;

			return license;
		}

		public static T ExpiresAt<T>(this T license, DateTime? expireDate) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			license.ExpireDate = expireDate;

			return license;
		}

		/// <summary>
		/// Reuses the existing Licensee object if there is one. Every field is overwritten, so an
		/// optional argument left out clears any earlier value to null.
		/// </summary>
		public static T LicensedTo<T>(this T license, string name, string contactInfo = null, string company = null, string url = null, byte[] data = null) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			var licensee = license.Licensee;

			if (licensee == null)
			{
				licensee = new Licensee();

				license.Licensee = licensee;
			}

			licensee.Name = name;
			licensee.ContactInfo = contactInfo;
			licensee.Company = company;
			licensee.Url = url;
			licensee.Data = data;

			return license;
		}

		/// <summary>
		/// Works like LicensedTo, but on Product: every call resets version, description and url,
		/// even when they are omitted.
		/// </summary>
		public static T ForProduct<T>(this T license, string name, string version = null, string description = null, string url = null) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			var product = license.Product;

			if (product == null)
			{
				product = new Product();

				license.Product = product;
			}

			product.Name = name;
			product.Version = version;
			product.Description = description;
			product.Url = url;

			return license;
		}

		/// <summary>
		/// The given list replaces the default component added by ForAssembly. Duplicate names are
		/// skipped, so WithComponents("a", "a", "b") adds "a" and "b" once each.
		/// </summary>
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

			// Runs before the loop, so a caller who passes the default identifier still gets it
			// back, now in the order they gave.
			license.Components.Remove(LicenseConstants.ComponentIdentifiers.TorsavexLicensing);

			int index = 0;

			while (index < components.Length)
			{
				string component = components[index];

				if (!license.Components.Contains(component))
				{
					license.Components.Add(component);
				}

				index++;
			}

			return license;
		}

		/// <summary>
		/// Field names must be unique and are compared with ordinal string equality. The value may
		/// be null.
		/// </summary>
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

			Field field = license.Fields.FirstOrDefault(x => x.Name == name);

			if (field != null)
			{
				throw new InvalidOperationException("A field with the provided name is already present.");
			}

			field = new Field(name, value);

			license.Fields.Add(field);

			return license;
		}

		/// <summary>
		/// Each entry is checked against fields already on the license and then added at once. A
		/// clash partway through throws, but the entries added before it stay on the license.
		/// </summary>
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

			foreach (var field in fields)
			{
				if (license.Fields.FirstOrDefault(x => x.Name == field.Key) != null)
				{
					throw new InvalidOperationException("A field with the provided name is already present.");
				}

				license.Fields.Add(new Field(field.Key, field.Value));
			}

			return license;
		}

		/// <summary>
		/// Each field is added before the next one is checked, so two fields with the same name in
		/// the array also throw. The array's Field instances are added as they are, not copied.
		/// </summary>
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

			for (int iFields = 0; iFields < fields.Length; iFields++)
			{
				var field = fields[iFields];

				if (license.Fields.FirstOrDefault(x => x.Name == field.Name) != null)
				{
					throw new InvalidOperationException("A field with the provided name is already present.");
				}

				license.Fields.Add(field);
			}

			return license;
		}

		/// <summary>
		/// Creates a feature with a freshly generated id, using the feature prefix plus five as the
		/// second argument, as WithUniqueId does.
		/// </summary>
		public static T WithFeature<T>(this T license, string name, string description, byte[] data, DateTime? expires = null, byte[] key = null) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			var feature = license.Features.FirstOrDefault(x => x.Name == name);

			if (feature != null)
			{
				throw new InvalidOperationException("A feature with the provide name is already present.");
			}

			feature = new Feature(name);

			// The feature is added before its properties are set. Because the collection holds
			// this same object, the values set below still show up on the license.
			license.Features.Add(feature);

			feature.Id = IdGenerator.Create(LicenseConstants.IdPrefixes.Feature, LicenseConstants.IdPrefixes.Feature.Length + 5);
			feature.Key = key;
			feature.Description = description;
			feature.ExpireDate = expires;
			feature.Data = data;

			return license;
		}

		/// <summary>
		/// Unlike the overload above, this one leaves the feature's Id as the caller set it.
		/// </summary>
		public static T WithFeature<T>(this T license, Feature feature) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if (feature == null)
			{
				throw new ArgumentNullException("feature");
			}

			if (license.Features.FirstOrDefault(x => x.Name == feature.Name) != null)
			{
				throw new InvalidOperationException("A feature with the provide name is already present.");
			}

			license.Features.Add(feature);

			return license;
		}

		/// <summary>
		/// Features are checked against the collection one at a time, so a duplicate in the middle
		/// throws after the earlier features have already been added.
		/// </summary>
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

			for (int iFeature = 0; iFeature < features.Length; iFeature++)
			{
				var feature = features[iFeature];

				if (license.Features.FirstOrDefault(x => x.Name == feature.Name) != null)
				{
					throw new InvalidOperationException("A feature with the provide name is already present.");
				}

				license.Features.Add(feature);
			}

			return license;
		}

		/// <summary>
		/// Restrictions are unique by Name here, while GetRestriction matches by type. A duplicate
		/// name throws ArgumentException, not the InvalidOperationException used for fields and
		/// features.
		/// </summary>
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

			for (int iRestriction = 0; iRestriction < restrictions.Length; iRestriction++)
			{
				var restriction = restrictions[iRestriction];

				if (license.Restrictions.FirstOrDefault(x => x.Name == restriction.Name) != null)
				{
					throw new ArgumentException("A restriction with the provided name is already present.");
				}

				license.Restrictions.Add(restriction);
			}

			return license;
		}

		/// <summary>
		/// Finds or creates the single BetaRestriction. All three values are overwritten, so
		/// leaving out buildType resets it to "" and leaving out expires resets it to null.
		/// </summary>
		public static T ForBetaTesters<T>(this T license, string recentChanges, string buildType = "", DateTime? expires = null) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if (recentChanges == null)
			{
				throw new ArgumentNullException("recentChanges");
			}

			var restriction = license.GetRestriction<BetaRestriction>();

			restriction.RecentChanges = recentChanges;
			restriction.BuildType = buildType;
			restriction.ExpireDate = expires;

			return license;
		}

		/// <summary>
		/// Null does nothing: it neither creates nor clears the trial restriction. Zero is accepted
		/// and negative numbers throw. The trial setters below share one TrialRestriction, so
		/// chaining them builds up a single restriction.
		/// </summary>
		public static T WithTrialDays<T>(this T license, int? trialDays) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if ((trialDays.HasValue) && (trialDays.Value < 0))
			{
				throw new ArgumentOutOfRangeException("trialDays");
			}

			if (trialDays.HasValue)
			{
				var restriction = license.GetRestriction<TrialRestriction>();

				restriction.ExpireDays = trialDays;
			}

			return license;
		}

		/// <summary>
		/// No range check is done here, so a zero or negative TimeSpan is stored as given.
		/// </summary>
		public static T WithTrialRunTime<T>(this T license, TimeSpan? runTime) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if (runTime.HasValue)
			{
				var restriction = license.GetRestriction<TrialRestriction>();

				restriction.RunTime = runTime;
			}

			return license;
		}

		/// <summary>
		/// Needs at least one instance. Null leaves the restriction alone.
		/// </summary>
		public static T WithMaximumRunningInstances<T>(this T license, int? instanceCount) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if ((instanceCount.HasValue) && (instanceCount.Value < 1))
			{
				throw new ArgumentOutOfRangeException("instanceCount");
			}

			if (instanceCount.HasValue)
			{
				var restriction = license.GetRestriction<TrialRestriction>();

				restriction.RunInstances = instanceCount;
			}

			return license;
		}

		/// <summary>
		/// Same rule as the instance limit: null does nothing and values below 1 throw.
		/// </summary>
		public static T WithMaximumRunCount<T>(this T license, int? runCount) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if ((runCount.HasValue) && (runCount.Value < 1))
			{
				throw new ArgumentOutOfRangeException("runCount");
			}

			if (runCount.HasValue)
			{
				var restriction = license.GetRestriction<TrialRestriction>();

				restriction.RunCount = runCount;
			}

			return license;
		}

		public static T WithHardwareKey<T>(this T license, string hardwareKey) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if (hardwareKey == null)
			{
				throw new ArgumentNullException("hardwareKey");
			}

			var restriction = license.GetRestriction<HardwareRestriction>();

			restriction.HardwareKey = hardwareKey;

			return license;
		}

		/// <summary>
		/// UseOnlyAt and NotForVirtualEnvironment share one UsageRestriction, so both settings end
		/// up on the same object.
		/// </summary>
		public static T UseOnlyAt<T>(this T license, string usage) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if (usage == null)
			{
				throw new ArgumentNullException("usage");
			}

			var restriction = license.GetRestriction<UsageRestriction>();

			restriction.Usage = usage;

			return license;
		}

		public static T NotForVirtualEnvironment<T>(this T license) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			var restriction = license.GetRestriction<UsageRestriction>();

			restriction.CanRunInVirtualEnvironment = false;

			return license;
		}

		/// <summary>
		/// Domain and role are not null-checked. Both are overwritten, so leaving out role resets
		/// it to null.
		/// </summary>
		public static T ToRestrictedDomain<T>(this T license, string domain, string role = null) where T : ILicense
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			var restriction = license.GetRestriction<DomainRestriction>();

			restriction.Domain = domain;
			restriction.Role = role;

			return license;
		}

		/// <summary>
		/// Works only for builders that also implement IReadableLicenseString. Any other builder
		/// throws ArgumentException.
		/// </summary>
		public static string ToReadableString(this ILicenseBuilder builder)
		{
			if (builder == null)
			{
				throw new ArgumentNullException("builder");
			}

			if (builder is IReadableLicenseString)
			{
				return ((IReadableLicenseString)builder).ToReadableString();
			}

			throw new ArgumentException("Builder type does not provide a readable string output format.", "builder");
		}

		/// <summary>
		/// Convenience method to sign the license using a signature provider instance, e.g.:
		/// <code>
		/// XmlLicense license = ...;
		///                          
		/// ILicenseBuilder builder = license.SignWith (new ECDsaSignature ("&lt;&lt;private key&gt;&gt;"));
		/// </code>
		/// </summary>
		/// <param name="license">Instance to extend</param>
		/// <param name="signature">Signature provider</param>
		/// <returns>Signed license builder instance</returns>
		public static ILicenseBuilder SignWith(this ILicense license, ISignatureProvider signature)
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			// Build may return null for license classes other than StringLicense and XmlLicense.
			// This overload, unlike the builder overload, does not null-check the signature
			// provider.
			ILicenseBuilder builder = license.Build();
			builder.SignatureProvider = signature;

			builder.Sign();

			return builder;
		}

		/// <summary>
		/// Convenience method to sign a license using ECSDA.
		/// </summary>
		/// <param name="license">Instance to extend</param>
		/// <param name="publicKey">Public key </param>
		/// <param name="privateKey">Private key </param>
		/// <returns>Signed license builder instance</returns>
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

			if (publicKey.Length == 0)
			{
				throw new ArgumentException("publicKey");
			}

			if (privateKey == null)
			{
				throw new ArgumentNullException("privateKey");
			}

			if (privateKey.Length == 0)
			{
				throw new ArgumentException("privateKey");
			}

			// The keys are checked to be non-null and non-empty before any ECDsaSignature is
			// created.
			var signature = ECDsaSignature.FromKeys(publicKey, privateKey);

			return license.SignWith(signature);
		}

		/// <summary>
		/// Convenience method to setup a license builder using a signature provider and to directly
		/// invoke the <see cref="ILicenseBuilder.Validate"/> method.
		/// </summary>
		/// <param name="license">Instance to extend</param>
		/// <param name="signature">Signature provider</param>
		/// <returns>Validated license builder instance</returns>
		/// <exception cref="ArgumentException">Thrown in case the license signature could not be validated.</exception>
		public static ILicenseBuilder ValidateWith(this ILicense license, ISignatureProvider signature)
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			ILicenseBuilder builder = license.Build();
			builder.SignatureProvider = signature;

			// A failed check is reported by throwing, not by a false return, so callers get a
			// builder only when its signature was confirmed.
			if (!builder.Validate())
			{
				throw new ArgumentException("Signature could not be validated");
			}

			return builder;
		}

		/// <summary>
		/// Convenience method to setup a license builder using ECDSA solely initialized with a public key
		/// and to directly invoke the <see cref="ILicenseBuilder.Validate"/> method.
		/// </summary>
		/// <param name="license">Instance to extend</param>
		/// <param name="publicKey">Public key</param>
		/// <returns>Validated license builder instance</returns>
		/// <exception cref="ArgumentException">Thrown in case the license signature could not be validated.</exception>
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
				throw new ArgumentException("publicKey");
			}

			// Only the public key is passed and the private key is null, which is enough for this
			// check path.
			var signature = ECDsaSignature.FromKeys(publicKey, null);

			return license.ValidateWith(signature);
		}

		/// <summary>
		/// Chooses the builder by the license's concrete class. For any other class the builder
		/// stays null and null is returned.
		/// </summary>
		public static ILicenseBuilder Build(this ILicense license)
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			ILicenseBuilder builder = null;

			if (license is StringLicense)
			{
				builder = new StringLicenseBuilder();

				string key = ((StringLicense)license).LicenseKey;
				// Parse runs before AddOrUpdate, so the builder already holds what the existing
				// key contains when this license is added or updated. An empty or null key skips
				// parsing.
				if (!string.IsNullOrEmpty(key))
				{
					((StringLicenseBuilder)builder).Parse(key);
				}

				builder.AddOrUpdate(license);
				return builder;
			}

			if (license is XmlLicense)
			{
				builder = new XmlLicenseBuilder();

				// A license with no Element, or an Element outside any document, skips loading.
				// The whole owning document is reloaded as a string, not just the license's
				// element.
				var document = ((XmlLicense)license).Element?.Document;
				if (document != null)
				{
					((XmlLicenseBuilder)builder).LoadXml(document.ToString());
				}

				builder.AddOrUpdate(license);
			}

			return builder;
		}

		/// <summary>
		/// The generic form returns the caller's own builder type, so builder-specific calls can
		/// follow.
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
		/// Unlike the ILicense overload, this one rejects a null provider before signing.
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

		/// <summary>
		/// Replaces any signature provider already on the builder with an ECDSA one built from both
		/// keys, then signs.
		/// </summary>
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
				throw new ArgumentException("publicKey");
			}

			if (privateKey == null)
			{
				throw new ArgumentNullException("privateKey");
			}

			if (privateKey.Length == 0)
			{
				throw new ArgumentException("privateKey");
			}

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

			// A provider must already be set, for example by an earlier SignWith. The exception
			// message names the condition that was expected.
			if (builder.SignatureProvider == null)
			{
				throw new ArgumentException("builder.SignatureProvider != null");
			}

			if (!builder.Validate())
			{
				throw new ArgumentException("Signature could not be validated");
			}

			return builder;
		}

		/// <summary>
		/// FileMode.Open throws if the file does not exist, and FileShare.None keeps other handles
		/// out while reading. The stream is disposed as soon as builder.Load returns, so Load has
		/// to read everything it needs before then.
		/// </summary>
		public static ILicenseBuilder Load(this ILicenseBuilder builder, string path)
		{
			if (builder == null)
			{
				throw new ArgumentNullException("builder");
			}

			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
			{
				builder.Load(stream);
			}

			return builder;
		}

		public static T Save<T>(this T builder, string path) where T : ILicenseBuilder
		{
			if (builder == null)
			{
				throw new ArgumentNullException("builder");
			}

			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			// FileMode.Create overwrites an existing file, truncating it first, and the stream is
			// closed once Save returns.
			using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				builder.Save(stream);
			}

			return builder;
		}

		/// <summary>
		/// Returns the first restriction of type T on the license, creating and adding one if there
		/// is none. The id comes from the restriction prefix plus five. Repeated calls return the
		/// same object, which is why chained setters accumulate instead of adding duplicates.
		/// </summary>
		private static T GetRestriction<T>(this ILicense license) where T : Restriction, new()
		{
			var restriction = license.Restrictions.OfType<T>().FirstOrDefault();

			if (restriction == null)
			{
				restriction = new T();

				restriction.Id = IdGenerator.Create(LicenseConstants.IdPrefixes.Restriction, LicenseConstants.IdPrefixes.Restriction.Length + 5);

				license.Restrictions.Add(restriction);
			}

			return restriction;
		}
	}
}
