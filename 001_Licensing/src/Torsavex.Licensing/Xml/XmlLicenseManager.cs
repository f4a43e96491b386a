/*
 * Checks a signed XML license document and returns the first license entry in it that passes every
 * check. Validate loads the XML through a new LicenseLoader, verifies the signature, narrows the
 * entries to those naming the requested type's assembly when a type is given, and runs
 * ValidateLicenseNode on each entry in order. ValidateLicenseNode records a status code in a
 * LicenseCheckState, and failures are reported through LicenseErrorThrower. Restrictions the
 * loader asks for by id are obtained from CreateCustomRestriction handlers through
 * CustomRestrictionFactory. IsValid wraps Validate and turns a TorsavexLicenseException into
 * false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace Torsavex.Licensing
{
    
    public class XmlLicenseManager : ICreateCustomRestriction
    {
        /// <summary>
        /// Error codes handed to LicenseErrorThrower when loading, the signature check or the
        /// license lookup fails.
        /// </summary>
        const int ErrorBadFormat = 0;
        const int ErrorNoSignatureProvider = 3;
        const int ErrorBadSignature = 4;
        const int ErrorLicenseNotFound = 9;

        /// <summary>
        /// Status codes that ValidateLicenseNode stores in LicenseCheckState; it sets StatusValid
        /// only after every check has passed.
        /// </summary>
        const int StatusExpired = 2;
        const int StatusMissingId = 5;
        const int StatusTampered = 6;
        const int StatusTypeMismatch = 8;
        const int StatusRestrictionExpired = 11;
        const int StatusRestrictionNotPassed = 12;
        const int StatusRestrictionFailed = 13;
        const int StatusValid = 14;

        public event EventHandler<CreateCustomRestrictionEventArgs> CreateCustomRestriction;

        /// <summary>
        /// Called from CustomRestrictionFactory; whatever a handler puts in ea.Restriction goes
        /// back to the loader, and with no handlers the null-conditional call does nothing.
        /// </summary>
        protected virtual void OnCreateCustomRestriction( CreateCustomRestrictionEventArgs ea )
        { this.CreateCustomRestriction?.Invoke( this , ea ); }

        /// <summary>
        /// Only TorsavexLicenseException is caught, so the ArgumentNullException for a null xml,
        /// and any other exception type, still reaches the caller.
        /// </summary>
        public bool IsValid( string xml , Type type = null , object instance = null )
        {
            try
            {
                return Validate( xml , type , instance ) != null;
            }
            catch( TorsavexLicenseException ) { return false; }
        }

        public XmlLicense Validate( string xml , Type type = null , object instance = null )
        {
            if( xml == null )
                throw new ArgumentNullException( "xml" );

            // A new loader is built on each call, so calls share no loaded state, only this
            // manager's event handlers.
            LicenseLoader validator = new LicenseLoader( new CustomRestrictionFactory( this ) );
            try
            {
                // Any exception from Load is reported as ErrorBadFormat, with the original
                // exception passed along.
                validator.Load( xml );
            }
            catch( Exception ex ) { LicenseErrorThrower.ThrowLicenseException( ErrorBadFormat , ex ); }

            var verifier = validator.SignatureProvider;
            if( verifier == null )
                LicenseErrorThrower.ThrowLicenseException( ErrorNoSignatureProvider , null );
            // The signature is checked against bytes the packer builds from the whole xml string,
            // using the signature the loader read.
            var packer = new SignedXmlPacker();
            var data = packer.ToBytes( xml );
            if( !validator.SignatureProvider.VerifyData( data , validator.Signature ) )
                LicenseErrorThrower.ThrowLicenseException( ErrorBadSignature , null );

            // With no type, every loaded entry is a candidate, in document order.
            IEnumerable<XmlLicense> licenseList = validator.Licenses;

            if( type != null )
                licenseList = new TypeLicenseSequence( validator.Licenses , type );

            // Holds only the latest entry's state, so after the loop the status of the last
            // candidate decides the failure, while errs holds a result for every failed entry that
            // had an id.
            LicenseCheckState validateWorkItem = null;
            var errs = new List<LicenseValidationResult>();
            foreach( var l in licenseList )
            {
                validateWorkItem = ValidateLicenseNode( l , type , instance );
                if( LicenseErrorThrower.IsSuccess( validateWorkItem.status ) )
                {
                    return l;
                }
                else
                {
                    // result is null only for an entry with no id, so such entries add nothing to
                    // errs.
                    if( validateWorkItem.result != null )
                    {
                        validateWorkItem.result.Status = LicenseErrorThrower.ToLicenseStatus( validateWorkItem.status );
                        errs.Add( validateWorkItem.result );
                    }
                }
            }

            // Still null here only when there were no candidates, for instance when no entry named
            // the type's assembly; the lookup then ends with ErrorLicenseNotFound.
            if( validateWorkItem != null )
                LicenseErrorThrower.ThrowIfFailedWithResults( validateWorkItem.status , errs );

            //License not found
            LicenseErrorThrower.ThrowLicenseException( ErrorLicenseNotFound , null );
            return null;
        }

        /// <summary>
        /// Runs the checks in a fixed order (id, expiry, component type, restrictions) and returns
        /// at the first failure.
        /// </summary>
        LicenseCheckState ValidateLicenseNode( XmlLicense licenseNode , Type type = null , object instance = null )
        {
            bool valid;
            DateTime? expireDate = null;
            LicenseCheckState resultWorkItem = new LicenseCheckState();
            var id = licenseNode.Id;
            if( String.IsNullOrEmpty( id ) )
            {
                resultWorkItem.status = StatusMissingId;
                return resultWorkItem;
            }
            var result = new LicenseValidationResult( id );
            resultWorkItem.result = result;
            expireDate = licenseNode.ExpireDate;
            // The trial state is looked up by license id. If LastOnlineCheck is later than
            // ExpireDate the entry is expired. An exception here is only stored in error, and the
            // later checks still run.
            if( expireDate != null )
            {
                var date = expireDate.Value;
                try
                {
                    var trialState = new EncryptedTrialState( id );
                    if( trialState.CheckOnline || trialState.IsExpired )
                    {
                        resultWorkItem.status = StatusTampered;
                        return resultWorkItem;
                    }
                    else if( trialState.LastOnlineCheck > date )
                    {
                        resultWorkItem.status = StatusExpired;
                        return resultWorkItem;
                    }
                }
                catch( Exception ex ) { resultWorkItem.error = ex; }
            }
            // For type Foo.Bar, a component named "Foo.Bar" or "Any" matches, but "foo.bar" does
            // not because the comparison is ordinal. An entry with no components fails with
            // StatusTypeMismatch.
            if( type != null )
            {
                var typeName = type.FullName;
                valid = false;
                foreach( var name in licenseNode.Components )
                {
                    if( name.Equals( "Any" , StringComparison.Ordinal ) )
                        valid = true;
                    else
                        valid = name.Equals( typeName , StringComparison.Ordinal );
                    if( valid )
                        break;
                }
                if( !valid )
                {
                    resultWorkItem.status = StatusTypeMismatch;
                    return resultWorkItem;
                }
            }
            // The license context is fetched once and shared by all restrictions of this entry.
            if( licenseNode.Restrictions.Count > 0 )
            {
                var context = LicenseServices.Current.LicenseContext;
                foreach( var restriction in licenseNode.Restrictions )
                {
                    // A restriction without its own Id takes the license id, which changes the
                    // restriction object itself.
                    if( String.IsNullOrEmpty( restriction.Id ) )
                        restriction.Id = id;
                    // An exception from a restriction counts as StatusRestrictionFailed, and the
                    // exception is kept in error.
                    try
                    {
                        var validationResult = restriction.Validate( context , type , instance );
                        // Any other result moves on to the next restriction, so the entry passes
                        // only when no restriction rejects it.
                        switch( validationResult )
                        {
                            case ValidationResult.BadFormat:
                                result.Restriction = restriction.Name;
                                resultWorkItem.status = StatusRestrictionFailed;
                                return resultWorkItem;
                            case ValidationResult.NotPassed:
                                result.Restriction = restriction.Name;
                                resultWorkItem.status = StatusRestrictionNotPassed;
                                return resultWorkItem;
                            case ValidationResult.Expired:
                                result.Restriction = restriction.Name;
                                resultWorkItem.status = StatusRestrictionExpired;
                                return resultWorkItem;
                            default:
                                continue;
                        }
                    }
                    catch( Exception ex ) { result.Restriction = restriction.Name; resultWorkItem.status = StatusRestrictionFailed; resultWorkItem.error = ex; return resultWorkItem; }
                }
            }
            resultWorkItem.status = StatusValid;
            return resultWorkItem;
        }
        /// <summary>
        /// Handed to LicenseLoader so that restriction ids it asks for are resolved by raising the
        /// owner's event.
        /// </summary>
        sealed class CustomRestrictionFactory : RestrictionFactoryBase
        {
            readonly XmlLicenseManager _owner;
            public CustomRestrictionFactory( XmlLicenseManager owner )
            {
                _owner = owner;
            }
            public override Restriction CreateRestrictionFromEvent( string restrictionId )
            {
                var arg = new CreateCustomRestrictionEventArgs( restrictionId );
                _owner.OnCreateCustomRestriction( arg );
                return arg.Restriction;
            }
        }
        /// <summary>
        /// Filters lazily, so the list is scanned again each time the sequence is enumerated.
        /// </summary>
        sealed class TypeLicenseSequence : IEnumerable<XmlLicense>
        {
            IList<XmlLicense> _license;
            string _currentAsm = null;
            public TypeLicenseSequence( IList<XmlLicense> license , Type currentType )
            {
                _license = license;
                // The current assembly's descriptor string is built once from the type's
                // assembly-qualified name and reused for every entry.
                _currentAsm = LicenseEntry.Parse( currentType.AssemblyQualifiedName ).Descriptor.Serialized;
            }
            public IEnumerator<XmlLicense> GetEnumerator()
            {
                foreach( var lic in _license )
                    if( FindInLicenseAssemblyList( lic , _currentAsm ) )
                        yield return lic;
            }
            IEnumerator IEnumerable.GetEnumerator()
            { return GetEnumerator(); }

            /// <summary>
            /// An entry matches when one of its assemblies has the same name, ignoring case. If the
            /// current assembly has a public key token, that entry assembly must carry the same
            /// token, also ignoring case. If either version is missing, that is enough; otherwise
            /// the entry's version must parse as a StrongNameKey that matches the current version.
            /// An entry assembly whose version does not parse is skipped.
            /// </summary>
            static bool FindInLicenseAssemblyList( XmlLicense x , string currentAsm )
            {
                if( x == null )
                    throw new ArgumentNullException( "x" );
                if( currentAsm == null )
                    throw new ArgumentNullException( "currentAsm" );
                var currentAsmProp = AssemblyDescriptor.ParseDescriptor( currentAsm );
                foreach( var theAsm in x.Assemblies )
                {
                    var data = AssemblyDescriptor.ParseDescriptor( theAsm );
                    if( currentAsmProp.Name.Equals( data.Name , StringComparison.OrdinalIgnoreCase ) )
                    {
                        if( currentAsmProp.PublicKeyToken != null )
                            if( !currentAsmProp.PublicKeyToken.Equals( data.PublicKeyToken , StringComparison.OrdinalIgnoreCase ) )
                                continue;
                        if( currentAsmProp.Version == null || data.Version == null )
                            return true;
                        else
                        {
                            StrongNameKey key;
                            if( StrongNameKey.TryParse( data.Version , out key ) )
                            {
                                if( key.Matches( currentAsmProp.Version ) )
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
