/*
 * Validates a signed XML license document and returns the first license in it that passes every
 * check. Validate loads the XML into an XmlLicenseStore, verifies the signature over the bytes
 * produced by RestrictionXmlConverter, then runs CheckLicense on each candidate license. When a
 * type is given, candidates are first narrowed by assembly identity and then by component name.
 * Custom restriction names found while loading are resolved by raising the CreateCustomRestriction
 * event through a private factory. Failures end in LicenseGuard calls that carry a status code and
 * any per-license results.
 */
using System;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
    public class XmlLicenseManager : ICreateCustomRestriction
    {
        /// <summary>
        /// Subscribers resolve custom restriction names met during Validate by setting Restriction
        /// on the event args; it is raised while the XML is being loaded.
        /// </summary>
        public event EventHandler<CreateCustomRestrictionEventArgs> CreateCustomRestriction;

        protected virtual void OnCreateCustomRestriction(CreateCustomRestrictionEventArgs ea)
        {
            // Copying the delegate first means a subscriber removed between the null check and the
            // call cannot cause a null invocation.
            var handler = CreateCustomRestriction;
            if (handler != null)
            {
                handler(this, ea);
            }
        }

        /// <summary>
        /// Only TorsavexLicenseException is turned into false, so a null xml still throws
        /// ArgumentNullException from Validate.
        /// </summary>
        public bool IsValid(string xml, Type type = null, object instance = null)
        {
            try
            {
                return Validate(xml, type, instance) != null;
            }
            catch (TorsavexLicenseException)
            {
                return false;
            }
        }

        public XmlLicense Validate(string xml, Type type = null, object instance = null)
        {
            if (xml == null)
                throw new ArgumentNullException("xml");
            // A fresh store per call ties custom restriction creation to this manager's event
            // handlers.
            var licenseFormatReader = new XmlLicenseStore(new CustomRestrictionFactory(this));
            try
            {
                licenseFormatReader.Load(xml);
            }
            catch (Exception ex)
            {
                // Any load failure, whatever its type, is passed on as the original exception with
                // status 0.
                LicenseGuard.ThrowStatusWithException(0, ex);
            }
            ISignatureProvider signatureProvider = licenseFormatReader.SignatureProvider;

            if (signatureProvider == null)
            {
                LicenseGuard.ThrowStatusWithException(3, null);
            }
            var xmlSplitter = new RestrictionXmlConverter();
            // The signature is checked over bytes derived from the raw XML text rather than the
            // parsed store, using the provider and public key taken from that same document.
            byte[] data = xmlSplitter.ToBytes(xml);

            if (!licenseFormatReader.SignatureProvider.VerifyData(data, licenseFormatReader.PublicKey))
            {
                LicenseGuard.ThrowStatusWithException(4, null);
            }

            IEnumerable<XmlLicense> xmlLicenses = licenseFormatReader.Licenses;

            // Without a type every license is a candidate; with one, LicenseCandidates filters
            // lazily, so assembly matching runs inside the loop below.
            if (type != null)
            {
                xmlLicenses = new LicenseCandidates(licenseFormatReader.Licenses, type);
            }
            // Holds only the most recent outcome, so the status passed to ThrowIfFailedWithResults
            // is that of the last license checked.
            ValidationOutcome licenseValidationResult = null;
            var results = new List<LicenseValidationResult>();

            foreach (XmlLicense current in xmlLicenses)
            {
                licenseValidationResult = CheckLicense(current, type, instance);
                if (LicenseGuard.IsSuccess(licenseValidationResult.StatusCode))
                {
                    return current;
                }

                // An empty license id yields an outcome without a Result, so such licenses add
                // nothing to the results list.
                if (licenseValidationResult.Result != null)
                {
                    licenseValidationResult.Result.Status = LicenseGuard.DecodeStatus(licenseValidationResult.StatusCode);
                    results.Add(licenseValidationResult.Result);
                }
            }

            if (licenseValidationResult != null)
                LicenseGuard.ThrowIfFailedWithResults(licenseValidationResult.StatusCode, results);

            // Reached only when there were no candidates, for example when a type was given and no
            // license names its assembly.
            LicenseGuard.ThrowStatusWithException(9, null);
            return null;
        }

        /// <summary>
        /// Checks run in a fixed order (id, expiry, component, restrictions) and the first failure
        /// sets the status and returns; status 14 is set only after all of them pass.
        /// </summary>
        private ValidationOutcome CheckLicense(XmlLicense license, Type type = null, object instance = null)
        {
            var result = new ValidationOutcome();
            string liceseId = license.Id;
            bool idEmpty = string.IsNullOrEmpty(liceseId);
            if (idEmpty)
            {
                result.StatusCode = 5;
                return result;
            }

            var licenseValidationResult = new LicenseValidationResult(liceseId);
            result.Result = licenseValidationResult;
            // The unbraced if guards the whole try block, so licenses without an expiry date skip
            // the trial-state checks entirely.
            if (license.ExpireDate != null)
                try
                {
                    DateTime expireDate = license.ExpireDate.Value;
                    var r = new TrialState(liceseId);
                    if (r.HasError || r.IsRolledBack)
                    {
                        result.StatusCode = 6;
                        return result;
                    }
                    // The comparison is strict: a MaxSeenTime equal to the expiry date still
                    // passes.
                    if (r.MaxSeenTime > expireDate)
                    {
                        result.StatusCode = 2;
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    result.Error = ex;
                    result.StatusCode = 6;
                    return result;
                }
            // Component matching applies only when a type is given; a "*" entry or an exact,
            // case-sensitive FullName match is enough.
            if (type != null)
            {
                string typeFullName = type.FullName;
                bool found = false;
                foreach (string comp in license.Components)
                {
                    if (comp.Equals("*", StringComparison.Ordinal))
                    {
                        found = true;
                        break;
                    }
                    if (comp.Equals(typeFullName, StringComparison.Ordinal))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    result.StatusCode = 8;
                    return result;
                }
            }

            if (license.Restrictions.Count > 0)
            {
                ILicenseContext context = LicenseServices.Current.LicenseContext;
                foreach (Restriction restriction in license.Restrictions)
                {
                    // Restrictions without their own id take the license id, which changes the
                    // restriction object held by the license.
                    if (string.IsNullOrEmpty(restriction.Id))
                    {
                        restriction.Id = liceseId;
                    }

                    try
                    {
                        // Only BadFormat, NotPassed and Expired stop the check; any other result
                        // moves on to the next restriction.
                        switch (restriction.Validate(context, type, instance))
                        {
                            case ValidationResult.BadFormat:
                                licenseValidationResult.Restriction = restriction.Name;
                                result.StatusCode = 13;
                                return result;

                            case ValidationResult.NotPassed:
                                licenseValidationResult.Restriction = restriction.Name;
                                result.StatusCode = 12;
                                return result;

                            case ValidationResult.Expired:
                                licenseValidationResult.Restriction = restriction.Name;
                                result.StatusCode = 11;
                                return result;

                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from a restriction is reported with the same status as
                        // BadFormat, keeping the exception in Error.
                        licenseValidationResult.Restriction = restriction.Name;
                        result.Error = ex;
                        result.StatusCode = 13;
                        return result;
                    }
                }
            }

            result.StatusCode = 14;
            return result;
        }

        /// <summary>
        /// Links the store's restriction creation to the owning manager, so each name becomes a
        /// CreateCustomRestriction event.
        /// </summary>
        private sealed class CustomRestrictionFactory : RestrictionFactory
        {
            private readonly XmlLicenseManager owner;

            public CustomRestrictionFactory(XmlLicenseManager manager)
            {
                owner = manager;
            }

            public override Restriction CreateCustomRestriction(string name)
            {
                var args = new CreateCustomRestrictionEventArgs(name);
                owner.OnCreateCustomRestriction(args);
                // Returns whatever the handlers left in args.Restriction; with no subscriber, it
                // is the value set up by the args constructor.
                return args.Restriction;
            }
        }

        /// <summary>
        /// A deferred filter over the license list that yields only licenses whose Assemblies
        /// entries match the target type's assembly.
        /// </summary>
        private sealed class LicenseCandidates : IEnumerable<XmlLicense>
        {
            private IList<XmlLicense> licenses;
            private string assemblyName;

            public LicenseCandidates(IList<XmlLicense> licenseList, Type type)
            {
                licenses = licenseList;
                // The assembly name is computed once here, while the matching work happens on each
                // enumeration.
                ProtectedToken t = ProtectedToken.Parse(type.AssemblyQualifiedName);
                assemblyName = t.Data.Text;
            }

            /// <summary>
            /// Because this is an iterator, ArgumentNullException for a null license surfaces only
            /// when enumeration reaches that element.
            /// </summary>
            public IEnumerator<XmlLicense> GetEnumerator()
            {
                foreach (XmlLicense current in licenses)
                {
                    if (!IsLicensedAssembly(current, assemblyName))
                        continue;
                    yield return current;
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            private static bool IsLicensedAssembly(XmlLicense license, string assblName)
            {
                if (license == null)
                {
                    throw new ArgumentNullException("license");
                }
                if (assblName == null)
                {
                    throw new ArgumentNullException("assblName");
                }
                // Entries are tried in turn and the first that matches returns true; an entry that
                // fails any test just moves on to the next.
                AssemblyIdentity targetAss = AssemblyIdentity.Parse(assblName);
                foreach (string comp in license.Assemblies)
                {
                    AssemblyIdentity a = AssemblyIdentity.Parse(comp);
                    if (!targetAss.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase))
                        continue;
                    // A token check happens only when the target has a token; an entry without one
                    // then never matches, since Equals(null) is false.
                    if (targetAss.PublicKeyToken != null)
                    {
                        if (!targetAss.PublicKeyToken.Equals(a.PublicKeyToken,
                                                     StringComparison.OrdinalIgnoreCase))
                            continue;
                    }

                    if (targetAss.Version == null || a.Version == null)
                        return true;
                    else
                    {
                        VersionRange t;
                        // An entry version that does not parse as a VersionRange is skipped rather
                        // than treated as an error.
                        if (VersionRange.TryParse(a.Version, out t))
                        {
                            if (t.IsMatch(targetAss.Version))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }
    }
}
