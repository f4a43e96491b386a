/*
 * Checks an XML license document. The text is loaded into a store whose restriction factory calls
 * back into this manager's CreateCustomRestriction event. The document signature is verified over
 * bytes produced from the raw XML, and the first contained license that passes the expiry,
 * component and restriction checks is returned. When a type is given, the licenses are first
 * filtered by that type's assembly through LicenseEnumerable. Each remaining license must then
 * list the type's full name or Const.Anything among its Components. Licenses that fail and have an
 * id are collected with their status and handed to ErrorMessages.Raise together with the last
 * failure code.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
    /// <summary>
    /// Validates XML licenses: digital signature, expiry date, licensed components and restrictions.
    /// </summary>
    public class XmlLicenseManager : ICreateCustomRestriction
    {
        /// <summary>
        /// Error codes handed to ErrorMessages. ValidateInternal stores one of them in
        /// ValidationState.ErrorCode and sets None only after all of its checks pass.
        /// </summary>
        private const int BadXmlFormat = 0;
        private const int ExpiredDate = 2;
        private const int NoSignatureXmlProvider = 3;
        private const int WrongDigitalSign = 4;
        private const int EmptyLicenseId = 5;
        private const int ExpiryNotVerifiable = 6;
        private const int WrongComponent = 8;
        private const int InvalidData = 9;
        private const int RestrictionExpired = 11;
        private const int NotInRestriction = 12;
        private const int InRestriction = 13;
        private const int None = 14;

        /// <summary>
        /// Occurs when a custom restriction must be created for a restriction id.
        /// </summary>
        public event EventHandler<CreateCustomRestrictionEventArgs> CreateCustomRestriction;

        /// <summary>
        /// Raises the CreateCustomRestriction event.
        /// </summary>
        protected virtual void OnCreateCustomRestriction(CreateCustomRestrictionEventArgs ea)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null test and the call cannot cause a call through null.
            var e = CreateCustomRestriction;
            if (e != null)
            {
                e(this, ea);
            }
        }
        /// <summary>
        /// Turns Validate into a bool by mapping any TorsavexLicenseException to false. An
        /// ArgumentNullException for a null xml, or any other exception type, is not caught and
        /// still propagates.
        /// </summary>
        public bool IsValid(String xml, Type type = null, Object instance = null)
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

        /// <summary>
        /// Returns the first license in the document that passes ValidateInternal. The type narrows
        /// the candidates and is also passed to the component and restriction checks, while
        /// instance goes only to the restrictions.
        /// </summary>
        public XmlLicense Validate(String xml, Type type = null, Object instance = null)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            ISignatureProvider signProvider;
            // The factory holds this manager, so restriction ids it is asked to build are resolved
            // by raising this manager's CreateCustomRestriction event.
            var suite = new XmlLicenseStore(new CustomRestrictionFactory(this));
            try
            {
                suite.Load(xml);
            }
            catch (Exception ex)
            {
                // Any load failure, whatever its exception type, is reported as BadXmlFormat with
                // the original exception attached.
                ErrorMessages.Raise(BadXmlFormat, ex);
            }
            signProvider = suite.SignatureProvider;
            if (signProvider == null)
            {
                ErrorMessages.Raise(NoSignatureXmlProvider, null);
            }

            // The signature is checked against bytes derived from the whole raw xml string rather
            // than from the parsed store, so any change in how XmlBytesConverter turns text into
            // bytes changes what is verified.
            var converter = new XmlBytesConverter();
            byte[] signedData = converter.ToBytes(xml);
            signProvider = suite.SignatureProvider;
            if (!signProvider.VerifyData(signedData, suite.Signature))
            {
                ErrorMessages.Raise(WrongDigitalSign, null);
            }

            IEnumerable<XmlLicense> items = suite.Licenses;

            // With a type, only licenses whose Assemblies entries match that type's assembly are
            // tried; without one, every license in the store is tried.
            if (type != null)
            {
                items = new LicenseEnumerable(suite.Licenses, type);
            }

            // state keeps the most recent license's result, so after the loop its code is the one
            // raised; it stays null only when no license was tried.
            ValidationState state = null;
            List<LicenseValidationResult> invalidLicenses = new List<LicenseValidationResult>();

            foreach (XmlLicense lic in items)
            {
                state = ValidateInternal(lic, type, instance);
                if (ErrorMessages.IsSuccess(state.ErrorCode))
                {
                    return lic;
                }
                // Result is null only for a license rejected for an empty id, so such licenses are
                // left out of the list passed to Raise.
                if (state.Result != null)
                {
                    state.Result.Status = ErrorMessages.GetStatus(state.ErrorCode);
                    invalidLicenses.Add(state.Result);
                }
            }

            if (state != null)
            {
                ErrorMessages.Raise(state.ErrorCode, invalidLicenses);
            }

            // Reached when there were no candidate licenses at all, for example an empty store or
            // a type whose assembly matches no license.
            ErrorMessages.Raise(InvalidData, null);

            return null;
        }

        /// <summary>
        /// Runs the checks in a fixed order: id, expiry, component, then restrictions. It stops at
        /// the first failure, so the returned code names only that first problem.
        /// </summary>
        private ValidationState ValidateInternal(XmlLicense license, Type type = null, Object instance = null)
        {
            var state = new ValidationState();

            String licName = license.Id;

            if (string.IsNullOrEmpty(licName))
            {
                state.ErrorCode = EmptyLicenseId;
                return state;
            }

            var licResult = new LicenseValidationResult(licName);
            state.Result = licResult;

            if (license.ExpireDate.HasValue)
            {
                DateTime expiryDate = license.ExpireDate.Value;
                try
                {
                    // A FileExpiryCache is built per license id. A backdated or failed cache, or
                    // any exception while using it, makes the expiry unverifiable instead of
                    // letting the license pass.
                    var expiryCache = new FileExpiryCache(licName);
                    if (expiryCache.Backdated || expiryCache.Failed)
                    {
                        state.ErrorCode = ExpiryNotVerifiable;
                        return state;
                    }
                    // The license counts as expired only when the cache's ExpiresAt is later than
                    // the license's ExpireDate; equal values still pass.
                    if (expiryCache.ExpiresAt > expiryDate)
                    {
                        state.ErrorCode = ExpiredDate;
                        return state;
                    }
                }
                catch (Exception ex)
                {
                    state.Error = ex;
                    state.ErrorCode = ExpiryNotVerifiable;
                    return state;
                }
            }

            if (type != null)
            {
                // Component names are compared ordinally, so case matters. A license listing the
                // type's full name or Const.Anything matches, and a license with no components
                // never does.
                var mustMatchComponentNames = type.FullName;
                var componentNameMatched = false;
                foreach (var usageComponent in license.Components)
                {
                    if (usageComponent.Equals(Const.Anything, StringComparison.Ordinal))
                    {
                        componentNameMatched = true;
                        break;
                    }
                    if (usageComponent.Equals(mustMatchComponentNames, StringComparison.Ordinal))
                    {
                        componentNameMatched = true;
                        break;
                    }
                }
                if (!componentNameMatched)
                {
                    state.ErrorCode = WrongComponent;
                    return state;
                }
            }

            if (license.Restrictions.Count > 0)
            {
                // The context is read once and shared by all restrictions of this license.
                ILicenseContext licContext = LicenseServices.Current.LicenseContext;
                foreach (var restriction in license.Restrictions)
                {
                    // A restriction without an id takes the license id, and this writes into the
                    // loaded license object itself.
                    if (string.IsNullOrEmpty(restriction.Id))
                    {
                        restriction.Id = licName;
                    }
                    try
                    {
                        ValidationResult res = restriction.Validate(licContext, type, instance);
                        // Valid and any unlisted result move on to the next restriction. BadFormat
                        // and a thrown exception both map to InRestriction, NotPassed maps to
                        // NotInRestriction and Expired maps to RestrictionExpired, and each of
                        // these records the restriction name.
                        switch (res)
                        {
                            case ValidationResult.Valid:
                                break;
                            case ValidationResult.BadFormat:
                                licResult.Restriction = restriction.Name;
                                state.ErrorCode = InRestriction;
                                return state;
                            case ValidationResult.NotPassed:
                                licResult.Restriction = restriction.Name;
                                state.ErrorCode = NotInRestriction;
                                return state;
                            case ValidationResult.Expired:
                                licResult.Restriction = restriction.Name;
                                state.ErrorCode = RestrictionExpired;
                                return state;
                            default:
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        licResult.Restriction = restriction.Name;
                        state.Error = ex;
                        state.ErrorCode = InRestriction;
                        return state;
                    }
                }
            }

            // None is set only after every applicable check has passed or been skipped.
            state.ErrorCode = None;
            return state;
        }

        /// <summary>
        /// Bridges the store's restriction creation to the manager's event. It returns whatever
        /// Restriction the event args hold after the event, so with no handler attached the result
        /// depends only on CreateCustomRestrictionEventArgs.
        /// </summary>
        private sealed class CustomRestrictionFactory : RestrictionFactoryBase
        {
            private readonly XmlLicenseManager manager;

            public CustomRestrictionFactory(XmlLicenseManager manager)
            {
                this.manager = manager;
            }

            public override Restriction CreateCustomRestriction(String restId)
            {
                var earg = new CreateCustomRestrictionEventArgs(restId);
                manager.OnCreateCustomRestriction(earg);
                return earg.Restriction;
            }
        }

        /// <summary>
        /// Lazily filters licenses by the assembly of a type. The requested name is parsed once in
        /// the constructor, and each license is tested only when enumeration reaches it.
        /// </summary>
        private sealed class LicenseEnumerable : IEnumerable<XmlLicense>
        {
            private IList<XmlLicense> m_items;
            private string m_assemblyName;

            public LicenseEnumerable(IList<XmlLicense> items, Type type)
            {
                m_items = items;
                // The text kept here is what Matches parses as the requested assembly entry.
                var fullyName = NameValuePair.Parse(type.AssemblyQualifiedName);
                m_assemblyName = fullyName.Value.Text;
            }

            public IEnumerator<XmlLicense> GetEnumerator()
            {
                foreach (var lic in m_items)
                {
                    // Matches throws ArgumentNullException for a null license in the list, so a
                    // null entry ends enumeration with an exception rather than being skipped.
                    if (!Matches(lic, m_assemblyName))
                    {
                        continue;
                    }
                    yield return lic;
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            private static Boolean Matches(XmlLicense rawLic, String partialName)
            {
                XmlLicense license = rawLic;

                if (license == null)
                {
                    throw new ArgumentNullException("license");
                }

                if (partialName == null)
                {
                    throw new ArgumentNullException("partialName");
                }

                // fullyName is the requested assembly, and ainfo below is each assembly entry the
                // license lists.
                var fullyName = LicenseEntry.Parse(partialName);

                foreach (var assembly in license.Assemblies)
                {
                    var ainfo = LicenseEntry.Parse(assembly);
                    // Names must match ignoring case. A public key token is compared, ignoring
                    // case, only when the request has one, so a request without a token matches
                    // entries with or without tokens.
                    if (!fullyName.Name.Equals(ainfo.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (fullyName.PublicKeyToken != null)
                    {
                        if (!fullyName.PublicKeyToken.Equals(ainfo.PublicKeyToken, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                    }
                    // A request without a version, or a license entry without one, matches any
                    // version. Otherwise the entry's version text is parsed as a VersionPattern
                    // and must match the requested version, and an unparsable pattern moves on to
                    // the next entry.
                    if (fullyName.Version == null || String.IsNullOrEmpty(ainfo.Version))
                    {
                        return true;
                    }
                    else
                    {
                        VersionPattern range;
                        if (VersionPattern.TryParse(ainfo.Version, out range))
                        {
                            if (range.MatchesText(fullyName.Version))
                            {
                                return true;
                            }
                        }
                    }
                }

                // False when no listed assembly entry matched, including when the license lists
                // none.
                return false;
            }
        }
    }
}
