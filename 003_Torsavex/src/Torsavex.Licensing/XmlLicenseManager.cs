/*
 * Validates a signed XML license document and returns the first license entry that passes every
 * check, or reports failure through ValidationHelper.ThrowLicenseException. Validate parses the
 * XML with a LicenseManager whose restriction factory forwards custom restriction text to the
 * CreateCustomRestriction event. It then verifies the signature over the serialized XML,
 * optionally narrows the licenses to those covering the requested type's assembly, and runs
 * validateSingleLicense on each in order. IsValid wraps Validate and turns a
 * TorsavexLicenseException into false.
 */
using System;
using System.Collections.Generic;
using Torsavex.Licensing.Properties;

namespace Torsavex.Licensing
{
    public partial class XmlLicenseManager : ICreateCustomRestriction
    {
        public event EventHandler<CreateCustomRestrictionEventArgs> CreateCustomRestriction;
        protected virtual void OnCreateCustomRestriction(CreateCustomRestrictionEventArgs ea)
        {
            // The event is copied to a local first so that a handler unsubscribing between the
            // null check and the call cannot cause a null invocation.
            EventHandler<CreateCustomRestrictionEventArgs> handler = CreateCustomRestriction;
            if (handler != null) { handler(this, ea); }
        }

        public bool IsValid(string xml, Type type = null, object instance = null)
        {
            try
            {
                // Only TorsavexLicenseException is turned into false; any other exception type
                // propagates to the caller.
                return null != Validate(xml, type, instance);
            }
            catch (TorsavexLicenseException)
            {
                return false;
            }
        }

        public XmlLicense Validate(string xml, Type type = null, object instance = null)
        {
            if (null == xml) { throw new ArgumentNullException(Resources.XmlIsNull); }
            // Each call builds a fresh reader, and the factory is tied to this instance so custom
            // restriction text raises this manager's event.
            LicenseManager reader = new LicenseManager(new EventRestrictionFactory(this));
            // Any parsing failure is reported as InvalidLicenseFile, with the original exception
            // passed along.
            try { reader.ProcessLicenseData(xml); }
            catch (Exception ex) { ValidationHelper.ThrowLicenseException(ValidationCode.InvalidLicenseFile, ex); }

            ISignatureProvider provider = reader.Signature;
            if (null == provider) { ValidationHelper.ThrowLicenseException(ValidationCode.MissingSignature, null); }
            XmlBytesConverter xmlWriter = new XmlBytesConverter();

            // The signature is checked against bytes built from the whole XML string, compared
            // with the signature data the reader extracted.
            Byte[] data = xmlWriter.SerializeString(xml);
            if (false == provider.VerifyData(data, reader.SignatureData))
                ValidationHelper.ThrowLicenseException(ValidationCode.InvalidSignature, null);
            IEnumerable<XmlLicense> licenses = reader.Licenses;
            // With a type given, licenses are filtered lazily by assembly, so entries for other
            // assemblies never reach validateSingleLicense.
            if (null != type)  { licenses = new LicenseEnumerable(reader.Licenses, type); }
            // Holds the outcome of the last license examined; it stays null when no license is
            // enumerated, which leads to the NoValidLicense path below.
            ValidationOutcome validationResult = null;
            List<LicenseValidationResult> results = new List<LicenseValidationResult>();
            foreach (var current in licenses)
            {
                validationResult = validateSingleLicense(current, type, instance);
                // The first successful license wins, and later entries are not checked.
                if (ValidationHelper.IsSuccessful(validationResult.Code))
                {
                    return current;
                }
                // Result is null when the license had no Id, so such entries are left out of the
                // collected results.
                if (null != validationResult.Result)
                {
                    validationResult.Result.Status = ValidationHelper.ToLicenseStatus(validationResult.Code);
                    results.Add(validationResult.Result);
                }
            }
            if (null != validationResult)
            {
                // Passes the last license's result together with every collected failure; that
                // last result can be null if the final entry lacked an Id.
                ValidationHelper.ThrowLicenseException(validationResult.Result, results);
            }
            ValidationHelper.ThrowLicenseException(ValidationCode.NoValidLicense, null);
            return null;
        }

        /// <summary>
        /// Checks run in a fixed order: Id, expiry, licensed component, then restrictions. The
        /// first failing check sets Code and returns at once, and Valid is set only when all pass.
        /// </summary>
        private ValidationOutcome validateSingleLicense(XmlLicense license, Type type = null, object instance = null)
        {
            DateTime? expireDate; 
            ValidationOutcome result = new ValidationOutcome();
            String Id = license.Id;
            if (string.IsNullOrEmpty(Id))
            {
                result.Code = ValidationCode.NoLicenseId; return result;
            }
            LicenseValidationResult newValidationResult = new LicenseValidationResult(Id);
            result.Result = newValidationResult;
            expireDate = license.ExpireDate;
            if (expireDate.HasValue)
            {
                DateTime dt = expireDate.Value;

                // An exception from the usage tracker is only stored in Error and does not fail
                // the license; validation continues with the component check.
                try
                {
                    // Usage data is tracked per license Id, and an expired or tampered tracker is
                    // reported as TimeSourceInvalid rather than as an expired license.
                    UsageTracker expiryInfo = new UsageTracker(Id);
                    if (expiryInfo.IsExpired || expiryInfo.IsTampered)
                    {
                        result.Code = ValidationCode.TimeSourceInvalid;
                        return result;
                    }
                    // The comparison is strictly greater, so a recorded usage date equal to the
                    // expire date still passes.
                    if (expiryInfo.TrialUsageDate > dt)
                    {
                        result.Code = ValidationCode.LicenseExpired;
                        return result;
                    }
                }
                catch (Exception ex) { result.Error = ex; }
            }
            if ((type != null))
            {
                // Check Components
                bool foundComponent = false;
                string typeFullName = type.FullName;
                foreach (String name in license.Components)
                {
                    // A "*" entry licenses any type; otherwise the type's full name must match
                    // exactly and case-sensitively.
                    if (name.Equals("*", StringComparison.Ordinal) || name.Equals(typeFullName, StringComparison.Ordinal))
                    {
                        foundComponent = true;
                        break;
                    }
                }
                // Wrong Component
                if (foundComponent == false) { 
                    result.Code = ValidationCode.ComponentNotLicensed; return result; 
                }
            }
            if (license.Restrictions.Count > 0)
            {
                // The license context is fetched once and only when there are restrictions, then
                // shared by all of them.
                ILicenseContext context = LicenseServices.Current.LicenseContext;
                foreach (Restriction restriction in license.Restrictions)
                {
                    // A restriction with no Id of its own takes the license Id, which changes the
                    // restriction object in place.
                    if (string.IsNullOrEmpty(restriction.Id)) { restriction.Id = Id; }
                    // An exception thrown by a restriction is counted as RestrictionError and kept
                    // in Error.
                    try
                    {
                        // actual restrictions check
                        ValidationResult validationResult = restriction.Validate(context, type, instance);
                        // Each of the three named failure values records the restriction name and
                        // stops; Valid, or any value not listed here, moves on to the next
                        // restriction.
                        switch (validationResult)
                        {
                            case ValidationResult.BadFormat: newValidationResult.Restriction = restriction.Name;
                                result.Code = ValidationCode.RestrictionError;
                                return result;
                            case ValidationResult.NotPassed: newValidationResult.Restriction = restriction.Name;
                                result.Code = ValidationCode.RestrictionNotPassed;
                                return result;
                            case ValidationResult.Expired: newValidationResult.Restriction = restriction.Name;
                                result.Code = ValidationCode.RestrictionExpired;
                                return result;
                            case ValidationResult.Valid: continue;
                        }
                    }
                    catch (Exception ex) { newValidationResult.Restriction = restriction.Name; result.Error = ex; result.Code = ValidationCode.RestrictionError; return result; }
                }
            }
            result.Code = ValidationCode.Valid;
            return result;
        }

        /// <summary>
        /// Bridges the parser's factory hook to the owning manager's CreateCustomRestriction event.
        /// </summary>
        private sealed class EventRestrictionFactory : RestrictionFactoryBase
        {
            private readonly XmlLicenseManager _owner;
            public EventRestrictionFactory(XmlLicenseManager owner)
            {
                _owner = owner;
            }
            public override Restriction CreateCustomRestriction(String text)
            {
                CreateCustomRestrictionEventArgs ea = new CreateCustomRestrictionEventArgs(text);
                _owner.OnCreateCustomRestriction(ea);
                // Returns whatever a handler assigned, which is null when there is no handler or
                // none sets Restriction.
                return ea.Restriction;
            }
        }

        private sealed class LicenseEnumerable : IEnumerable<XmlLicense>
        {
            private IList<XmlLicense> _licenses;
            private String _assemblyName;
            public LicenseEnumerable(IList<XmlLicense> licenses, Type type)
            {
                _licenses = licenses;
                // The assembly's full name is taken from the type's assembly-qualified name and
                // compared with each license's Assemblies entries.
                QualifiedTypeName component = QualifiedTypeName.Parse(type.AssemblyQualifiedName);
                _assemblyName = component.Assembly.FullName;
            }
            public IEnumerator<XmlLicense> GetEnumerator()
            {
                foreach (XmlLicense license in _licenses)
                {
                    // Filtering is re-evaluated on every enumeration, because nothing is cached.
                    if (IncludesType(license, _assemblyName)) { yield return license; }
                }
            }
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
            private static Boolean IncludesType(XmlLicense license, string assemblyName)
            {
                if (null == license) { throw new ArgumentNullException(Resources.LicenseIsNull); }
                if (null == assemblyName) { throw new ArgumentNullException(Resources.TypeIsNull); }

                AssemblyIdentity component = AssemblyIdentity.Parse(assemblyName);
                foreach (string assembly in license.Assemblies)
                {
                    AssemblyIdentity licensedAssembly = AssemblyIdentity.Parse(assembly);
                    // Assembly names match case-insensitively.
                    if (component.Name.Equals(licensedAssembly.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        // Culture is compared only when the requested assembly specifies one.
                        if (component.Culture != null && !component.Culture.Equals(licensedAssembly.Culture, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        // A missing version on either side counts as a match.
                        if (component.Version == null || String.IsNullOrEmpty(licensedAssembly.Version)) { return true; }
                        else
                        {
                            VersionRestriction licensedVersion;
                            // A licensed version string that fails to parse skips that entry, and
                            // the next one is tried.
                            if (VersionRestriction.TryParse(licensedAssembly.Version, out licensedVersion))
                            {
                                if (licensedVersion.Matches(component.Version)) { return true; }
                            }
                        }
                    }
                }
                // Reached when no entry matches, including when Assemblies is empty.
                return false;
            }
        }
    }
}
