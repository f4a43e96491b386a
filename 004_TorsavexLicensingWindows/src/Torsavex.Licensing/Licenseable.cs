using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torsavex.Licensing
{
    /// <summary>
    /// Provides specialized methods for licensing
    /// </summary>
    public static class Licenseable
    {
        /// <summary>
        /// Fills the license properties for the specified assembly
        /// </summary>
        /// <typeparam name="T">The type of the license.</typeparam>
        /// <param name="license">The license.</param>
        /// <param name="assembly">The assembly.</param>
        /// <returns>The same restriction for chaining up</returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T ForAssembly<T>(this T license, Assembly assembly) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (assembly == null)
                throw new ArgumentNullException("assembly");

            license.Assemblies.Add(assembly.FullName);

            if (license.Components.Count == 0)
                license.Components.Add("Product");

            var infos = assembly.GetCustomAttributes<AssemblyProductAttribute>().ToArray();
            if (infos != null && infos.Length > 0)
            {
                var p = new Product();

                p.Name = infos[0].Product;

                var fileVersions = assembly.GetCustomAttributes<AssemblyFileVersionAttribute>().ToArray();
                if (fileVersions != null && fileVersions.Length > 0)
                    p.Version = fileVersions[0].Version;

                var descriptions = assembly.GetCustomAttributes<AssemblyDescriptionAttribute>().ToArray();
                if (descriptions != null && descriptions.Length > 0)
                    p.Description = descriptions[0].Description;

                license.Product = p;
            }

            return license;
        }

        /// <summary>
        /// Specifies the assemblies of a license
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="fullName">The full name of a assembly</param>
        /// <returns>
        /// The same restriction for chaining up
        /// </returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T ForAssembly<T>(this T license, string fullName) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            var name = AssemblyIdentity.Parse(fullName);

            license.Assemblies.Add(name.Text);

            return license;
        }

        /// <summary>
        /// Withs the id.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T WithId<T>(this T license, string id) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (id == null)
                throw new ArgumentNullException("id");

            license.Id = id;

            return license;
        }

        /// <summary>
        /// Sets a unique id in the form of "[prefix]-XXXXXXXXXXXXXXXX".
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="prefix">The prefix.</param>
        /// <returns>The same restriction for chaining up</returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T WithUniqueId<T>(this T license, string prefix = "") where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (prefix == null)
                throw new ArgumentNullException("prefix");

            license.Id = IdGenerator.Create(prefix, prefix.Length + 5);

            return license;
        }

        /// <summary>
        /// Withs the type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T WithType<T>(this T license, string type) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (type == null)
                throw new ArgumentNullException("type");

            license.Type = type;

            return license;
        }

        /// <summary>
        /// Withs the issue date.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="issueDate">The issue date.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T IssuedAt<T>(this T license, DateTime? issueDate) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            license.IssueDate = issueDate;

            return license;
        }

        /// <summary>
        /// Withs the expire date.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="expireDate">The expire date.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T ExpiresAt<T>(this T license, DateTime? expireDate) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            license.ExpireDate = expireDate;

            return license;
        }

        /// <summary>
        /// Adds the licensee data into the license.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="name">The name.</param>
        /// <param name="contactInfo">The contact information email or phone.</param>
        /// <param name="company">The company.</param>
        /// <param name="url">The URL.</param>
        /// <param name="data">Additional licensee data.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T LicensedTo<T>(this T license, string name, string contactInfo = null, string company = null, string url = null, byte[] data = null) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (name == null)
                throw new ArgumentNullException("name");

            var l = license.Licensee;
            if (l == null)
            {
                l = new Licensee();
                license.Licensee = l;
            }
            l.Name = name;
            l.ContactInfo = contactInfo;
            l.Company = company;
            l.Url = url;
            l.Data = data;

            return license;
        }

        /// <summary>
        /// Adds product specific information like name and version to license.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="name">The name.</param>
        /// <param name="version">The version.</param>
        /// <param name="description">The description.</param>
        /// <param name="url">The URL.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T ForProduct<T>(this T license, string name, string version = null, string description = null, string url = null) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (name == null)
                throw new ArgumentNullException("name");

            var p = license.Product;
            if (p == null)
            {
                p = new Product();
                license.Product = p;
            }
            p.Name = name;
            p.Version = version;
            p.Description = description;
            p.Url = url;

            return license;
        }

        /// <summary>
        /// Withs the components.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="components">The components.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// license
        /// or
        /// components
        /// </exception>
        public static T WithComponents<T>(this T license, params string[] components) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (components == null)
                throw new ArgumentNullException("components");

            license.Components.Remove("Product");

            int i = 0;
            string comp;
            bool inserted;
            while (i < components.Length)
            {
                comp = components[i];
                inserted = license.Components.Contains(comp);
                if (!inserted)
                    license.Components.Add(comp);
                ++i;
            }
            return license;
        }

        /// <summary>
        /// Withs the field.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T WithField<T>(this T license, string name, byte[] value) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (name == null)
                throw new ArgumentNullException("name");

            var field = license.Fields.FirstOrDefault(f => f.Name == name);
            if (field != null)
                throw new InvalidOperationException("The field with the same name is already specified");
            
            field = new Field(name, value);

            license.Fields.Add(field);

            return license;
        }

        /// <summary>
        /// Adds additional field data to the license
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="fields">The fields.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T WithFields<T>(this T license, IDictionary<string, byte[]> fields) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (fields == null)
                throw new ArgumentNullException("fields");

            foreach (var kvp in fields)
            {
                if (license.Fields.FirstOrDefault(f => f.Name == kvp.Key) != null)
                    throw new InvalidOperationException("The field with the same name is already specified");
                
                license.Fields.Add(new Field(kvp.Key, kvp.Value));
            }

            return license;
        }

        /// <summary>
        /// Withs the fields.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="fields">The fields.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// license
        /// or
        /// fields
        /// </exception>
        public static T WithFields<T>(this T license, params Field[] fields) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (fields == null)
                throw new ArgumentNullException("fields");

            int i = 0;
            Field field;
            while (i < fields.Length)
            {
                field = fields[i];

                if (license.Fields.FirstOrDefault(f => f.Name == field.Name) != null)
                    throw new InvalidOperationException("The field with the same name is already specified");
                
                license.Fields.Add(field);
                ++i;
            }

            return license;
        }

        /// <summary>
        /// Withs the feature.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="data">The data.</param>
        /// <param name="expires">The expire date.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        /// <exception cref="InvalidOperationException">The feature with the same name is already specified</exception>
        public static T WithFeature<T>(this T license, string name, string description, byte[] data, DateTime? expires = null, byte[] key = null) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (name == null)
                throw new ArgumentNullException("name");

            var feature = license.Features.FirstOrDefault(f => f.Name == name);
            if (feature != null)
                throw new InvalidOperationException("The feature with the same name is already specified");
            
            feature = new Feature(name) { ExpireDate = expires, Data = data, Key = key };
            feature.Id = IdGenerator.Create("FEA", 5);
            feature.Description = description;
            license.Features.Add(feature);

            return license;
        }

        /// <summary>
        /// Adds an already created feature to a license
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="feature">The feature.</param>
        public static T WithFeature<T>(this T license, Feature feature) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (feature == null)
                throw new ArgumentNullException("feature");

            if (license.Features.FirstOrDefault(f => f.Name == feature.Name) != null)
                throw new InvalidOperationException("The feature with the same name is already specified");

            license.Features.Add(feature);

            return license;
        }

        /// <summary>
        /// Adds several features to a license
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="features">The features.</param>
        public static T WithFeatures<T>(this T license, params Feature[] features) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (features == null)
                throw new ArgumentNullException("features");

            int i = 0;
            Feature f;
            while (i < features.Length)
            {
                f = features[i];
                if (license.Features.FirstOrDefault(ef => ef.Name == f.Name) != null)
                    throw new InvalidOperationException("The feature with the same name is already specified");
                
                license.Features.Add(f);
                ++i;
            }

            return license;
        }

        /// <summary>
        /// Adds specific behaviours like restrictions under which circumstances a library or product can be used.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="restrictions">The additional restrictions.</param>
        /// <exception cref="System.ArgumentNullException">license</exception>
        /// <exception cref="System.ArgumentException">Il a déjà été spécifié une contrainte de ce type</exception>
        public static T WithRestrictions<T>(this T license, params Restriction[] restrictions) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (restrictions == null)
                throw new ArgumentNullException("restrictions");

            int i = 0;
            Restriction r;
            while (i < restrictions.Length)
            {
                r = restrictions[i];
                if (license.Restrictions.FirstOrDefault(res => res.Name == r.Name) != null)
                    throw new ArgumentException("Il a déjà été spécifié une contrainte de ce type");
                
                license.Restrictions.Add(r);
                ++i;
            }

            return license;
        }

        /// <summary>
        /// Issues free beta testing licenses until a specified date. Intended for beta testing for a couple weeks.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="recentChanges">The recent changes.</param>
        /// <param name="buildType">The build type.</param>
        /// <param name="expires">The date when the license will be expired.</param>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T ForBetaTesters<T>(this T license, string recentChanges, string buildType = "", DateTime? expires = null) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (recentChanges == null)
                throw new ArgumentNullException("recentChanges");

            var restriction = license.GetRestriction<BetaRestriction>();
            restriction.RecentChanges = recentChanges;
            restriction.BuildType = buildType;
            restriction.ExpireDate = expires;

            return license;
        }

        /// <summary>
        /// Adds trial-time restrictions. Use this method in combination with an TrialLicenseManager and is pretty useful for CLI Apps.
        /// </summary>
        /// <remarks>
        /// Note: This method is maintained for supporting the TrialLicenseManager. CLI apps support instead
        /// the use of WithMaximumRunCount WithMaximumRunningInstances
        /// </remarks>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="trialDays">For how many additional days should the trial be valid. null for unlimited trials.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">trialDays;The trial must not be negative</exception>
        public static T WithTrialDays<T>(this T license, int? trialDays) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (trialDays < 0)
                throw new ArgumentOutOfRangeException("trialDays");

            if (trialDays != null)
                license.GetRestriction<TrialRestriction>().ExpireDays = trialDays;

            return license;
        }

        /// <summary>
        /// Adds trial-time restrictions. Use this method in combination with an TrialLicenseManager and is pretty useful for CLI Apps.
        /// </summary>
        /// <remarks>
        /// Note: This method is maintained for supporting the TrialLicenseManager. CLI apps support instead
        /// the use of WithMaximumRunCount WithMaximumRunningInstances
        /// </remarks>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="runTime">The maximum running time the program can be used for. null for unlimited usage.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T WithTrialRunTime<T>(this T license, TimeSpan? runTime) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (runTime != null)
                license.GetRestriction<TrialRestriction>().RunTime = runTime;

            return license;
        }

        /// <summary>
        /// Adds trial-time restrictions. Use this method in combination with a UsageLicenseManager
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="instanceCount">The instance count.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">instanceCount</exception>
        public static T WithMaximumRunningInstances<T>(this T license, int? instanceCount) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (instanceCount < 1)
                throw new ArgumentOutOfRangeException("instanceCount");

            if (instanceCount != null)
                license.GetRestriction<TrialRestriction>().RunInstances = instanceCount;

            return license;
        }

        /// <summary>
        /// Adds trial-time restrictions. Use this method in combination with a UsageLicenseManager
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="runCount">The run count.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">runCount</exception>
        public static T WithMaximumRunCount<T>(this T license, int? runCount) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (runCount < 1)
                throw new ArgumentOutOfRangeException("runCount");

            if (runCount != null)
                license.GetRestriction<TrialRestriction>().RunCount = runCount;

            return license;
        }

        /// <summary>
        /// Bounds the license to a specific hardware key.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="hardwareKey">The hardware key.</param>
        /// <exception cref="System.ArgumentNullException">
        /// license
        /// or
        /// hardwareKey
        /// </exception>
        public static T WithHardwareKey<T>(this T license, string hardwareKey) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (hardwareKey == null)
                throw new ArgumentNullException("hardwareKey");

            license.GetRestriction<HardwareRestriction>().HardwareKey = hardwareKey;

            return license;
        }

        /// <summary>
        /// Restricts the license to a specific usage.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="usage">The usage.</param>
        /// <exception cref="System.ArgumentNullException">
        /// license
        /// or
        /// usage
        /// </exception>
        public static T UseOnlyAt<T>(this T license, string usage) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (usage == null)
                throw new ArgumentNullException("usage");

            license.GetRestriction<UsageRestriction>().Usage = usage;

            return license;
        }

        /// <summary>
        /// Will restrict the license from being used within a virtual environment.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T NotForVirtualEnvironment<T>(this T license) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            license.GetRestriction<UsageRestriction>().CanRunInVirtualEnvironment = false;

            return license;
        }

        /// <summary>
        /// Restricts the license to a specific domain and role.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="domain">The domain.</param>
        /// <param name="role">The role.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">license</exception>
        public static T ToRestrictedDomain<T>(this T license, string domain, string role = null) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            var restriction = license.GetRestriction<DomainRestriction>();
            restriction.Domain = domain;
            restriction.Role = role;

            return license;
        }

        /// <summary>
        /// Gives the readable string of the license if the license supports it
        /// </summary>
        /// <param name="builder">The builder.</param>
        public static string ToReadableString(this ILicenseBuilder builder)
        {
            if (builder == null)
                throw new ArgumentNullException("builder");

            return builder is IReadableLicenseString ?
                ((IReadableLicenseString)builder).ToReadableString() :
                throw new ArgumentException("The license type does not support the readable license string format", "builder");
        }

        #region vereinfacht Fluent

        /// <summary>
        /// Sign the license with a specific signature provider
        /// </summary>
        /// <param name="license">The license.</param>
        /// <param name="signature">The signature.</param>
        public static ILicenseBuilder SignWith(this ILicense license, ISignatureProvider signature)
        {
            if (license == null)
                throw new ArgumentNullException("license");

            var builder = license.Build();
            builder.SignatureProvider = signature;
            builder.Sign();
            return builder;
        }

        /// <summary>
        /// Sign the license with a ECDSA keypair provider
        /// </summary>
        /// <param name="license">The license.</param>
        /// <param name="publicKey">The public key</param>
        /// <param name="privateKey">The private key.</param>
        public static ILicenseBuilder SignWithKeys(this ILicense license, string publicKey, string privateKey)
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (publicKey == null)
                throw new ArgumentNullException("publicKey");
            if (publicKey.Length == 0)
                throw new ArgumentException("The publickey must not be null");
            if (privateKey == null)
                throw new ArgumentNullException("privateKey");
            if (privateKey.Length == 0)
                throw new ArgumentException("The privatekey must not be null");

            var signature = ECDsaSignature.FromKeys(publicKey, privateKey);

            return license.SignWith(signature);
        }

        /// <summary>
        /// Validate the license with the specific signature provider
        /// </summary>
        /// <param name="license">The license.</param>
        /// <param name="signature">The signature.</param>
        public static ILicenseBuilder ValidateWith(this ILicense license, ISignatureProvider signature)
        {
            if (license == null)
                throw new ArgumentNullException("license");

            var builder = license.Build();
            builder.SignatureProvider = signature;
            if (!builder.Validate())
                throw new ArgumentException("Signature validation failed");
            return builder;
        }

        /// <summary>
        /// Validate the license with a ECDSA key based provider
        /// </summary>
        /// <param name="license">The license.</param>
        /// <param name="publicKey">The public key.</param>
        public static ILicenseBuilder ValidateWithPublicKey(this ILicense license, string publicKey)
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (publicKey == null)
                throw new ArgumentNullException("publicKey");
            if (publicKey.Length == 0)
                throw new ArgumentException("The publicKey must not be null");

            var signature = ECDsaSignature.FromKeys(publicKey, null);

            return license.ValidateWith(signature);
        }

        /// <summary>
        /// Converts a license to a license builder.
        /// </summary>
        /// <param name="license">The license.</param>
        public static ILicenseBuilder Build(this ILicense license)
        {
            if (license == null)
                throw new ArgumentNullException("license");

            ILicenseBuilder builder = null;

            if (license as StringLicense != null)
            {
                builder = new StringLicenseBuilder();
                var key = ((StringLicense)license).LicenseKey;
                if (!string.IsNullOrEmpty(key))
                    ((StringLicenseBuilder)builder).Parse(key);
                builder.AddOrUpdate(license);
            }
            else if (license is XmlLicense)
            {
                builder = new XmlLicenseBuilder();
                var document = ((XmlLicense)license).Element?.Document;
                if (document != null)
                    ((XmlLicenseBuilder)builder).LoadXml(document.ToString());
                builder.AddOrUpdate(license);
            }

            return builder;
        }

        /// <summary>
        /// Adds the license to the builder
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="license">The license.</param>
        /// <exception cref="System.ArgumentNullException">builder or license must not be null</exception>
        public static T AddLicense<T>(this T builder, ILicense license)
            where T : ILicenseBuilder
        {
            if (builder == null)
                throw new ArgumentNullException("builder");

            if (license == null)
                throw new ArgumentNullException("license");

            builder.AddOrUpdate(license);

            return builder;
        }

        /// <summary>
        /// Removes the license from the builder
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="license">The license.</param>
        /// <exception cref="System.ArgumentNullException">builder or license must not be null</exception>
        public static T RemoveLicense<T>(this T builder, ILicense license)
            where T : ILicenseBuilder
        {
            if (builder == null)
                throw new ArgumentNullException("builder");

            if (license == null)
                throw new ArgumentNullException("license");

            builder.Remove(license);

            return builder;
        }

        /// <summary>
        /// Signs the license using the specified signature provider.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="provider">The provider.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public static ILicenseBuilder SignWith(this ILicenseBuilder builder, ISignatureProvider provider)
        {
            if (builder == null)
                throw new ArgumentNullException("builder");

            if (provider == null)
                throw new ArgumentNullException("provider");

            builder.SignatureProvider = provider;
            builder.Sign();

            return builder;
        }

        /// <summary>
        /// Sign a license with a specificc keypair
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="publicKey">The public key.</param>
        /// <param name="privateKey">The private key.</param>
        /// <exception cref="System.ArgumentNullException">
        /// builder
        /// or
        /// publicKey
        /// or
        /// privateKey
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// The publicKey must not be null
        /// or
        /// The privatekey
        /// </exception>
        public static ILicenseBuilder SignWithKeys(this ILicenseBuilder builder, string publicKey, string privateKey)
        {
            if (builder == null)
                throw new ArgumentNullException("builder");

            if (publicKey == null)
                throw new ArgumentNullException("publicKey");
            if (publicKey.Length == 0)
                throw new ArgumentException("The publickey must not be null");
            if (privateKey == null)
                throw new ArgumentNullException("privateKey");
            if (privateKey.Length == 0)
                throw new ArgumentException("The privatekey must not be null");

            var signature = ECDsaSignature.FromKeys(publicKey, privateKey);

            builder.SignatureProvider = signature;
            builder.Sign();

            return builder;
        }

        /// <summary>
        /// Validates the signature of the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <exception cref="System.ArgumentNullException">builder must not be null</exception>
        /// <exception cref="System.ArgumentException">builder has no signature provider</exception>
        public static ILicenseBuilder ValidateSignature(this ILicenseBuilder builder)
        {
            if (builder == null)
                throw new ArgumentNullException("builder");

            if (builder.SignatureProvider == null)
                throw new ArgumentException("builder has no signature provider");

            if (!builder.Validate())
                throw new ArgumentException("Signature validation failed");

            return builder;
        }

        #endregion

        #region helpers

        private static T GetRestriction<T>(this ILicense license) where T : Restriction, new()
        {
            var licenseRestriction = license.Restrictions.OfType<T>().FirstOrDefault();
            if (licenseRestriction == null)
            {
                licenseRestriction = new T();
                licenseRestriction.Id = IdGenerator.Create("RES", 8);
                license.Restrictions.Add(licenseRestriction);
            }
            return licenseRestriction;
        }

        #endregion
    }
}
