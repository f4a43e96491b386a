using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torsavex.Licensing
{
    /// <summary>
    /// Contains extension methods for the <see cref="ILicense"/> interface.
    /// </summary>
    public static class Licenseable
    {
        /// <summary>
        /// Indicates that the license is for the specified assembly.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="assembly">The assembly to which the license is issued.</param>
        /// <returns>The current license.</returns>
        public static T ForAssembly<T>(this T license, Assembly assembly) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (assembly == null)
                throw new ArgumentNullException("assembly");

            license.Assemblies.Add(assembly.FullName);

            if (license.Components.Count == 0)
                license.Components.Add("main");

            var attributes = (AssemblyProductAttribute[])assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);

            if (attributes == null || attributes.Length == 0)
                return license;

            var product = new Product { Name = attributes[0].Product };

            var versionInfo = (AssemblyFileVersionAttribute[])assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);

            if (versionInfo != null && versionInfo.Length != 0)
                product.Version = versionInfo[0].Version;

            var description = (AssemblyDescriptionAttribute[])assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);

            if (description != null && description.Length != 0)
                product.Description = description[0].Description;

            license.Product = product;

            return license;
        }

        /// <summary>
        /// Indicates that the license is for the specified assembly.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="fullName">The full name of the ssembly to which the license is issued.</param>
        /// <returns>The current license.</returns>
        public static T ForAssembly<T>(this T license, string fullName) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            var assemblyName = AssemblyIdentity.Parse(fullName);
            license.Assemblies.Add(assemblyName.FullName);

            return license;
        }

        /// <summary>
        /// Sets the license identifier.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="id">The license identifier.</param>
        /// <returns>The current license.</returns>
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
        /// Indicates that the license has a unique identifier.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="prefix">The text that should appear at the beginning of the license identifier.</param>
        /// <returns>The current license.</returns>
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
        /// Indicates that the license has the specified type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="type">The license type. By default this is automatically calculated from the license options.</param>
        /// <returns>The current license.</returns>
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
        /// Issues the license on the specified date.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="issueDate">The issue date.</param>
        /// <returns>The current license.</returns>
        public static T IssuedAt<T>(this T license, DateTime? issueDate) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            license.IssueDate = issueDate;

            return license;
        }

        /// <summary>
        /// Indicates that the license expires on the specified date.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="expireDate">The expire date.</param>
        /// <returns>The current license.</returns>
        public static T ExpiresAt<T>(this T license, DateTime? expireDate) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            license.ExpireDate = expireDate;

            return license;
        }

        /// <summary>
        /// Issues the license to a user.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="name">The name of the user.</param>
        /// <param name="contactInfo">The contact information of the user.</param>
        /// <param name="company">The company of the user.</param>
        /// <param name="url">The website associated to the licensee.</param>
        /// <param name="data">The data.</param>
        /// <returns>The current license.</returns>
        public static T LicensedTo<T>(this T license, string name, string contactInfo = null, string company = null, string url = null, byte[] data = null) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (name == null)
                throw new ArgumentNullException("name");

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
        /// Issues the product.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="name">The name of the product.</param>
        /// <param name="version">The version of the product.</param>
        /// <param name="description">The descrpition of the product.</param>
        /// <param name="url">The website associated to the product.</param>
        /// <returns>The current license.</returns>
        public static T ForProduct<T>(this T license, string name, string version = null, string description = null, string url = null) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (name == null)
                throw new ArgumentNullException("name");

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
        /// Indicates that the license is valid for the specified components.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="components">A list of component that the should be part of the license.</param>
        /// <returns>The current license.</returns>
        /// <remarks>This will replace any previously added component names with the specified <paramref name="components"/>.</remarks>
        public static T WithComponents<T>(this T license, params string[] components) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (components == null)
                throw new ArgumentNullException("components");

            license.Components.Remove("main");

            foreach (var item in components)
            {
                var name = item;

                if (!license.Components.Contains(name))
                {
                    license.Components.Add(name);
                }
            }

            return license;
        }

        /// <summary>
        /// Adds the specified literal value to the license.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="name">The name of the field to add.</param>
        /// <param name="value">The literal value.</param>
        /// <returns>The current license.</returns>
        public static T WithField<T>(this T license, string name, byte[] value) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (name == null)
                throw new ArgumentNullException("name");

            var existingField = license.Fields.FirstOrDefault(w => w.Name == name);
            if (existingField != null)
                throw new InvalidOperationException("Field already added.");

            var field = new Field(name, value);
            license.Fields.Add(field);
            return license;
        }

        /// <summary>
        /// Adds the specified literal values to the license.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="fields">The literal fields to add.</param>
        /// <returns>The current license.</returns>
        public static T WithFields<T>(this T license, IDictionary<string, byte[]> fields) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (fields == null)
                throw new ArgumentNullException("fields");

            foreach (var item in fields)
            {
                var field = new { item.Key, item.Value };

                var existingField = license.Fields.FirstOrDefault(w => w.Name == field.Key);
                if (existingField != null)
                    throw new InvalidOperationException("Field already added.");

                license.Fields.Add(new Field(field.Key, field.Value));
            }

            return license;
        }

        /// <summary>
        /// Adds the specified literal values to the license.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="fields">The literal fields to add.</param>
        /// <returns>The current license.</returns>
        public static T WithFields<T>(this T license, params Field[] fields) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (fields == null)
                throw new ArgumentNullException("fields");

            foreach (var item in fields)
            {
                var field = item;

                var existingField = license.Fields.FirstOrDefault(w => w.Name == field.Name);
                if (existingField != null)
                    throw new InvalidOperationException("Field already added.");

                license.Fields.Add(field);
            }

            return license;
        }

        /// <summary>
        /// Adds the specified feature to the license.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="name">The name of the feature.</param>
        /// <param name="description">The description of the feature.</param>
        /// <param name="data">The data of the feature.</param>
        /// <param name="expires">The expiration date of the feature.</param>
        /// <param name="key">The key of the feature.</param>
        /// <returns>The current license.</returns>
        public static T WithFeature<T>(this T license, string name, string description, byte[] data, DateTime? expires = null, byte[] key = null) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (name == null)
                throw new ArgumentNullException("name");

            var feature = license.Features.FirstOrDefault(w => w.Name == name);
            if (feature != null)
                throw new InvalidOperationException("Field already added.");

            feature = new Feature(name);
            feature.Id = IdGenerator.Create("Feature", "Feature".Length + 5);
            feature.ExpireDate = expires;
            feature.Description = description;
            feature.Key = key;
            feature.Data = data;

            license.Features.Add(feature);
            return license;
        }

        /// <summary>
        /// Adds the specified feature to the license.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="feature">The feature.</param>
        /// <returns>The current license.</returns>
        public static T WithFeature<T>(this T license, Feature feature) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (feature == null)
                throw new ArgumentNullException("feature");

            var existingFeature = license.Features.FirstOrDefault(w => w.Name == feature.Name);
            if (existingFeature != null)
                throw new InvalidOperationException("The specified feature has already been added.");

            license.Features.Add(feature);
            return license;
        }

        /// <summary>
        /// Adds the specified features to the license.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="features">The features.</param>
        /// <returns>The current license.</returns>
        public static T WithFeatures<T>(this T license, params Feature[] features) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (features == null)
                throw new ArgumentNullException("features");

            foreach (var item in features)
            {
                var feature = item;

                var existingFeature = license.Features.FirstOrDefault(w => w.Name == feature.Name);
                if (existingFeature != null)
                    throw new InvalidOperationException("The specified feature has already been added.");

                license.Features.Add(feature);
            }

            return license;
        }

        /// <summary>
        /// Adds the specified restrictions to the license.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="restrictions">The restrictions.</param>
        /// <returns>The current license.</returns>
        public static T WithRestrictions<T>(this T license, params Restriction[] restrictions) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (restrictions == null)
                throw new ArgumentNullException("restrictions");

            foreach (var item in restrictions)
            {
                var restriction = item;

                var existingRestriction = license.Restrictions.FirstOrDefault(w => w.Name == restriction.Name);
                if (existingRestriction != null)
                    throw new ArgumentException("The specified restriction has already been added.");

                license.Restrictions.Add(restriction);
            }

            return license;
        }

        /// <summary>
        /// Indicates that the license is for beta testers.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="recentChanges">The recent changes.</param>
        /// <param name="buildType">The type of the build.</param>
        /// <param name="expires">The expiration date of the license.</param>
        public static T ForBetaTesters<T>(this T license, string recentChanges, string buildType = "", DateTime? expires = null) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (recentChanges == null)
                throw new ArgumentNullException("recentChanges");

            var betaInfo = license.As<BetaRestriction>();
            betaInfo.RecentChanges = recentChanges;
            betaInfo.BuildType = buildType;
            betaInfo.ExpireDate = expires;

            return license;
        }

        /// <summary>
        /// Indicates that the license is normally issued as a regular license but without the specified restrictions.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license with the restrictions to convert to a trial license.</param>
        /// <param name="trialDays">The number of days the license should be available.</param>
        public static T WithTrialDays<T>(this T license, int? trialDays) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (trialDays < 0)
                throw new ArgumentOutOfRangeException("trialDays");

            if (trialDays != null)
                license.As<TrialRestriction>().ExpireDays = trialDays;

            return license;
        }

        /// <summary>
        /// Indicates that the license is normally issued as regular license but wihtout the specified restrictions.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="runTime">The time that the license is allowed to run.</param>
        public static T WithTrialRunTime<T>(this T license, TimeSpan? runTime) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            if (runTime != null)
                license.As<TrialRestriction>().RunTime = runTime;

            return license;
        }

        /// <summary>
        /// Indicates that the license is normally issued as regular license but wihtout the specified restrictions.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="instanceCount">The maximum number of instances that can be run at the same time.</param>
        public static T WithMaximumRunningInstances<T>(this T license, int? instanceCount) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (instanceCount < 1)
                throw new ArgumentOutOfRangeException("instanceCount");

            if (instanceCount != null)
                license.As<TrialRestriction>().RunInstances = instanceCount;

            return license;
        }

        /// <summary>
        /// Indicates that the license is normally issued as regular license but wihtout the specified restrictions.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="runCount">The maximum number of times the product can be run.</param>
        public static T WithMaximumRunCount<T>(this T license, int? runCount) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (runCount < 1)
                throw new ArgumentOutOfRangeException("runCount");

            if (runCount != null)
                license.As<TrialRestriction>().RunCount = runCount;

            return license;
        }

        /// <summary>
        /// Indicates that the license can only be used on the specified hardware platform.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="hardwareKey">A string containing the unique hardware identifier.</param>
        public static T WithHardwareKey<T>(this T license, string hardwareKey) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (hardwareKey == null)
                throw new ArgumentNullException("hardwareKey");

            license.As<HardwareRestriction>().HardwareKey = hardwareKey;

            return license;
        }

        /// <summary>
        /// Indicates that the license can only be used in the specified location.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="usage">The usage of the product.</param>
        public static T UseOnlyAt<T>(this T license, string usage) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (usage == null)
                throw new ArgumentNullException("usage");

            license.As<UsageRestriction>().Usage = usage;

            return license;
        }

        /// <summary>
        /// Indicates that the license cannot be used in a virtual environment.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        public static T NotForVirtualEnvironment<T>(this T license) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            license.As<UsageRestriction>().CanRunInVirtualEnvironment = false;

            return license;
        }

        /// <summary>
        /// Indicates that the license can only be used on on the specified domain.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="license">The license.</param>
        /// <param name="domain">The domain.</param>
        /// <param name="role">The role the user must be a member of if any.</param>
        public static T ToRestrictedDomain<T>(this T license, string domain, string role = null) where T : ILicense
        {
            if (license == null)
                throw new ArgumentNullException("license");

            var domainInfo = license.As<DomainRestriction>();
            domainInfo.Domain = domain;
            domainInfo.Role = role;

            return license;
        }

        /// <summary>
        /// Converts the license to a string.
        /// </summary>
        /// <param name="builder">The license builder.</param>
        public static string ToReadableString(this ILicenseBuilder builder)
        {
            if (builder == null)
                throw new ArgumentNullException("builder");

            var r = builder as IReadableLicenseString;

            if (r != null)
                return r.ToReadableString();

            throw new ArgumentException("License does not support the ToReadableString() method", "builder");
        }

        /// <summary>
        /// Signs the license with the specified signature provider.
        /// </summary>
        /// <param name="license">The license to sign.</param>
        /// <param name="signature">The signature provider to use.</param>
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
        /// Signs the license with the specified signature provider.
        /// </summary>
        /// <param name="license">The license to sign.</param>
        /// <param name="publicKey">The public key (XML) to use.</param>
        /// <param name="privateKey">The private key (XML) to use.</param>
        public static ILicenseBuilder SignWithKeys(this ILicense license, string publicKey, string privateKey)
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (publicKey == null)
                throw new ArgumentNullException("publicKey");
            if (publicKey.Length == 0)
                throw new ArgumentException("publicKey");
            if (privateKey == null)
                throw new ArgumentNullException("privateKey");
            if (privateKey.Length == 0)
                throw new ArgumentException("privateKey");

            var signature = ECDsaSignature.FromKeys(publicKey, privateKey);
            return license.SignWith(signature);
        }

        /// <summary>
        /// Validates the license with the specified signature provider.
        /// </summary>
        /// <param name="license">The license to validate.</param>
        /// <param name="signature">The signature provider to use.</param>
        /// <returns>The license builder with the license loaded and ready to use.</returns>
        public static ILicenseBuilder ValidateWith(this ILicense license, ISignatureProvider signature)
        {
            if (license == null)
                throw new ArgumentNullException("license");

            var builder = license.Build();
            builder.SignatureProvider = signature;

            if (!builder.Validate())
                throw new ArgumentException("License failed signature validation");

            return builder;
        }


        /// <summary>
        /// Validates the license with the specified signature provider.
        /// </summary>
        /// <param name="license">The license to validate.</param>
        /// <param name="publicKey">The public key (XML) to use.</param>
        /// <returns>The license builder with the license loaded and ready to use.</returns>
        public static ILicenseBuilder ValidateWithPublicKey(this ILicense license, string publicKey)
        {
            if (license == null)
                throw new ArgumentNullException("license");
            if (publicKey == null)
                throw new ArgumentNullException("publicKey");
            if (publicKey.Length == 0)
                throw new ArgumentException("publicKey");

            var signature = ECDsaSignature.FromKeys(publicKey, null);
            return license.ValidateWith(signature);
        }

        /// <summary>
        /// Uses the license to build a license file given its type.
        /// </summary>
        /// <param name="license">The license to build.</param>
        /// <returns>A license builder ready to build the license.</returns>
        public static ILicenseBuilder Build(this ILicense license)
        {
            if (license == null)
                throw new ArgumentNullException("license");

            ILicenseBuilder result = null;
            var sl = license as StringLicense;

            if (sl != null)
            {
                result = new StringLicenseBuilder();
                if (!string.IsNullOrEmpty(sl.LicenseKey))
                    ((StringLicenseBuilder)result).Parse(sl.LicenseKey);
                result.AddOrUpdate(license);
            }
            else if (license is XmlLicense)
            {
                result = new XmlLicenseBuilder();
                var document = ((XmlLicense)license).Element?.Document;
                if (document != null)
                    ((XmlLicenseBuilder)result).LoadXml(document.ToString());
                result.AddOrUpdate(license);
            }

            return result;
        }

        /// <summary>
        /// Adds the specified license.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="builder">The license builder.</param>
        /// <param name="license">The license to add.</param>
        /// <returns>The license builder.</returns>
        /// <remarks>If the license already exists it will be overwritten with the new values.</remarks>
        public static T AddLicense<T>(this T builder, ILicense license) where T : ILicenseBuilder
        {
            if (builder == null)
                throw new ArgumentNullException("builder");
            if (license == null)
                throw new ArgumentNullException("license");

            builder.AddOrUpdate(license);
            return builder;
        }

        /// <summary>
        /// Removes the specified license.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="builder">The license builder.</param>
        /// <param name="license">The license to remove.</param>
        /// <returns>The license builder.</returns>
        public static T RemoveLicense<T>(this T builder, ILicense license) where T : ILicenseBuilder
        {
            if (builder == null)
                throw new ArgumentNullException("builder");
            if (license == null)
                throw new ArgumentNullException("license");

            builder.Remove(license);
            return builder;
        }

        /// <summary>
        /// Uses the specified provider with the license builder.
        /// </summary>
        /// <param name="builder">The license builder.</param>
        /// <param name="provider">The provider to use.</param>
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
        /// Signs the license with the specified signature provider.
        /// </summary>
        /// <param name="builder">The license builder.</param>
        /// <param name="publicKey">The public key (XML) to use.</param>
        /// <param name="privateKey">The private key (XML) to use.</param>
        public static ILicenseBuilder SignWithKeys(this ILicenseBuilder builder, string publicKey, string privateKey)
        {
            if (builder == null)
                throw new ArgumentNullException("builder");
            if (publicKey == null)
                throw new ArgumentNullException("publicKey");
            if (publicKey.Length == 0)
                throw new ArgumentException("publicKey");
            if (privateKey == null)
                throw new ArgumentNullException("privateKey");
            if (privateKey.Length == 0)
                throw new ArgumentException("privateKey");

            builder.SignatureProvider = ECDsaSignature.FromKeys(publicKey, privateKey);
            builder.Sign();

            return builder;
        }

        /// <summary>
        /// Validates the license signature.
        /// </summary>
        /// <param name="builder">The license builder.</param>
        /// <returns>The license builder.</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="builder" /> does not have a valid <see cref="ISignatureProvider"/>.
        /// - or -
        /// The license has failed validation.
        /// </exception>
        public static ILicenseBuilder ValidateSignature(this ILicenseBuilder builder)
        {
            if (builder == null)
                throw new ArgumentNullException("builder");
            if (builder.SignatureProvider == null)
                throw new ArgumentException("Signature provider is required to sign.");
            if (!builder.Validate())
                throw new ArgumentException("License failed signature validation");

            return builder;
        }

        /// <summary>
        /// Loads the license from the specified file path.
        /// </summary>
        /// <param name="builder">The license builder.</param>
        /// <param name="path">The license file path.</param>
        /// <returns>The license builder.</returns>
        public static ILicenseBuilder Load(this ILicenseBuilder builder, string path)
        {
            if (builder == null)
                throw new ArgumentNullException("builder");
            if (path == null)
                throw new ArgumentNullException("path");

            using (var stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None))
            {
                builder.Load(stream);
            }

            return builder;
        }

        /// <summary>
        /// Saves the license builder to the specified path.
        /// </summary>
        /// <param name="builder">The license builder.</param>
        /// <param name="path">The path.</param>
        /// <returns>The license builder.</returns>
        public static T Save<T>(this T builder, string path) where T : ILicenseBuilder
        {
            if (builder == null)
                throw new ArgumentNullException("builder");
            if (path == null)
                throw new ArgumentNullException("path");

            using (var stream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                builder.Save(stream);
            }

            return builder;
        }

        private static T As<T>(this ILicense license) where T : Restriction, new()
        {
            var result = license.Restrictions.OfType<T>().FirstOrDefault();

            if (result == null)
            {
                result = new T();
                result.Id = IdGenerator.Create("Restriction", "Restriction".Length + 5);
                license.Restrictions.Add(result);
            }

            return result;
        }
    }
}
