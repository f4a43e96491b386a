/*
 * Validates signed XML license documents. The public Validate parses the XML with a reader whose
 * custom restrictions are created by raising this manager's CreateCustomRestriction event, and it
 * checks the document signature. When a type is given, it narrows the licenses to those whose
 * assembly list matches that type. It then runs the private per-license Validate on each candidate
 * and returns the first one that passes. The private Validate checks in a fixed order (id, expiry
 * against a trial store, component name, restrictions), and the first failure sets a status code.
 */
using System;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Represents a manager of XmlLicense instances.
	/// </summary>
	public class XmlLicenseManager : ICreateCustomRestriction
	{
		/// <summary>
		/// Occurs when a custom restriction needs to be created during license validation.
		/// </summary>
		public event EventHandler<CreateCustomRestrictionEventArgs> CreateCustomRestriction;

		/// <summary>
		/// Raises the CreateCustomRestriction event.
		/// </summary>
		/// <param name="ea">An CreateCustomRestrictionEventArgs that contains the event data.</param>
		protected virtual void OnCreateCustomRestriction( CreateCustomRestrictionEventArgs ea )
		{
			// The handler is copied to a local so that an unsubscribe between the null check and
			// the call cannot leave a null delegate to invoke.
			var handler = CreateCustomRestriction;
			if ( handler != null )
				handler( this, ea );
		}

		/// <summary>
		/// Determines whether the license represented by the specified XML document is valid.
		/// </summary>
		/// <param name="xml">An XML document that represents the license to validate.</param>
		/// <param name="type">The type associated with the instance.</param>
		/// <param name="instance">An instance associated with the license.</param>
		/// <returns>true if the license represented by the specified XML document is valid; false otherwise.</returns>
		public bool IsValid( string xml, Type type = null, object instance = null )
		{
			// Only TorsavexLicenseException becomes false here; a null xml still throws
			// ArgumentNullException to the caller.
			try
			{
				return this.Validate( xml, type, instance ) != null;
			}
			catch ( TorsavexLicenseException )
			{
				return false;
			}
		}

		/// <summary>
		/// Validates the license represented by the specified XML document.
		/// </summary>
		/// <param name="xml">An XML document that represents the license to validate.</param>
		/// <param name="type">The type associated with the instance.</param>
		/// <param name="instance">An instance associated with the license.</param>
		/// <returns>The XmlLicense associated with the XML document if it is valid.</returns>
		public XmlLicense Validate( string xml, Type type = null, object instance = null )
		{
			if ( xml == null )
				throw new ArgumentNullException( "xml" );

			// The provider keeps a reference to this manager, so custom restrictions met while
			// parsing raise this instance's CreateCustomRestriction event.
			var parser = new XmlLicenseReader( new CustomRestrictionProvider( this ) );
			
			try
			{   parser.Parse( xml );
			}
			catch ( Exception ex )  //  Cannot parse the license...
			{   LicenseErrors.ThrowForStatus( 0, ex );
			}
			
			var sp = parser.SignatureProvider;
			
			if ( sp == null )
				LicenseErrors.ThrowForStatus( 3, null );
			
			var x = new XmlByteConverter();
			
			var bytes = x.ToBytes( xml );
			
			// The signature is checked against the bytes of the complete XML string, so the
			// licenses in it are only used after this check.
			if ( !parser.SignatureProvider.VerifyData( bytes, parser.Signature ) )
				LicenseErrors.ThrowForStatus( 4, null );
			
			IEnumerable<XmlLicense> licenses = parser.Licenses;
			
			if ( type != null )
				licenses = new LicenseCandidates( parser.Licenses, type );
			
			ValidationState result = null;
			var all = new List<LicenseValidationResult>();
			
			foreach ( var license in licenses )
			{
				result = this.Validate( license, type, instance );
				
				// The first license whose code LicenseErrors accepts is returned at once, and
				// later candidates are not examined.
				if ( LicenseErrors.IsValid( result.Code ) )
					return license;
				else if ( result.Error != null )
				{   
					result.Error.Status = LicenseErrors.MapStatus( result.Code );
					// A license with an empty id gets no Error object, so it adds nothing to this
					// list.
					all.Add( result.Error );
				}
			}
			
			// result is still null only when no candidate was enumerated. Otherwise it holds the
			// code of the last license tried, which is passed on together with every error
			// collected.
			if ( result != null )
				LicenseErrors.ThrowIfInvalid( result.Code, all );
			LicenseErrors.ThrowForStatus( 9, null );
			
			return null;
		}

		private ValidationState Validate( XmlLicense license, Type type = null, object instance = null )
		{   
			DateTime? expire = default( DateTime? );
			var result = new ValidationState();
			var id = license.Id;
			
			if ( String.IsNullOrEmpty( id ) )
			{   result.Code = 5;
				return result;
			}
			
			var valResult = new LicenseValidationResult( id );
			result.Error = valResult;
			
			expire = license.ExpireDate;
			
			if ( expire.HasValue )
			{   
				var dte = expire.Value;
				try
				{   var store = new TrialStore( id );

					// A store that cannot be read, or any exception while opening it, gives code 6
					// before the expiry date is compared.
					if ( store.IsCorrupted || store.IsClockTampered )
					{   result.Code = 6;
						return result;
					}
					
					// The comparison is strict: with an expiry of 1 March, a last run exactly at
					// that moment still passes, while a run one second later gives code 2.
					if ( store.LastRunTime > dte )
					{   result.Code = 2;
						return result;
					}
				}
				catch ( Exception ex )
				{   result.Exception = ex;
					result.Code = 6;
					return result;
				}
			}
			
			if ( type != null )
			{   
				var typeName = type.FullName;
				var valid = false;
				
				foreach ( var name in license.Components )
				{
					// "*" grants every type; any other entry must equal the type's full name
					// exactly, case included.
					if ( name.Equals( "*", StringComparison.Ordinal ) || name.Equals( typeName, StringComparison.Ordinal ) )
					{   valid = true;
						break;
					}
				}
				
				if ( !valid )
				{   result.Code = 8;
					return result;
				}
			}
			
			if ( license.Restrictions.Count > 0 )
			{
				var context = LicenseServices.Current.LicenseContext;
				
				foreach ( var r in license.Restrictions )
				{
					// A restriction without its own id inherits the license id; this changes the
					// restriction object itself.
					if ( String.IsNullOrEmpty( r.Id ) )
						r.Id = id;
					
					try
					{   
						var v = r.Validate( context, type, instance );
						
						// Results other than these three fall through, and the loop moves on to
						// the next restriction.
						switch ( v )
						{   
							case ValidationResult.BadFormat:
								valResult.Restriction = r.Name;
								result.Code = 13;
								return result;
							case ValidationResult.NotPassed:
								valResult.Restriction = r.Name;
								result.Code = 12;
								return result;
							case ValidationResult.Expired:
								valResult.Restriction = r.Name;
								result.Code = 11;
								return result;
						}
					}
					catch ( Exception ex )
					{   valResult.Restriction = r.Name;
						result.Exception = ex;
						result.Code = 13;
						return result;
					}
				}
			}
			
			// Code 14 is reached only when every check above has passed.
			result.Code = 14;
			
			return result;
		}

		private sealed class CustomRestrictionProvider : RestrictionFactoryBase
		{
			private readonly XmlLicenseManager _owner;

			public CustomRestrictionProvider( XmlLicenseManager owner )
			{
				_owner = owner;
			}

			/// <summary>
			/// Returns whatever Restriction the event handlers put on the args; if no handler is
			/// subscribed, the args are returned unchanged.
			/// </summary>
			public override Restriction CreateCustomRestriction( string value )
			{
				var args = new CreateCustomRestrictionEventArgs( value );
				
				_owner.OnCreateCustomRestriction( args );
				
				return args.Restriction;
			}
		}

		private sealed class LicenseCandidates : IEnumerable<XmlLicense>
		{   
			private IList<XmlLicense> _licenses;
			private string _name;
			
			public LicenseCandidates( IList<XmlLicense> licenses, Type type )
			{   
				_licenses = licenses;
				
				// Built once per type; every license is compared against this serialized value.
				var entry = KeyValueEntry.Parse( type.AssemblyQualifiedName );
				
				_name = entry.License.Serialized;
			}
			
			public IEnumerator<XmlLicense> GetEnumerator()
			{
				foreach ( var license in _licenses )
				{
					// The filter runs again on each enumeration, and licenses that fail the check
					// are skipped rather than reported.
					if ( !LicenseCandidates.CheckAssemblies( license, this._name ) )
						continue;
					
					yield return license;
				}
			}
			
			private static bool CheckAssemblies( XmlLicense license, string type )
			{   
				if ( license == null )
					throw new ArgumentNullException( "license" );
				if ( type == null )
					throw new ArgumentNullException( "type" );
				
				var task = AssemblyIdentity.Parse( type );
				
				foreach ( var assembly in license.Assemblies )
				{
					var other = AssemblyIdentity.Parse( assembly );
					
					if ( !task.Name.Equals( other.Name, StringComparison.OrdinalIgnoreCase ) )
						continue;
					
					// The public key token is compared only when the type carries one. A type
					// without a token matches on name alone.
					if ( task.PublicKeyToken != null && !task.PublicKeyToken.Equals( other.PublicKeyToken, StringComparison.OrdinalIgnoreCase ) )
						continue;
					
					// A missing version on either side counts as a match. Otherwise the license's
					// version is read as a pattern, and the type's version must match it; an
					// unparseable pattern makes this assembly entry not match.
					if ( task.Version == null || other.Version == null )
						return true;
					else
					{   VersionPattern value;
						
						if ( VersionPattern.TryParse( other.Version, out value ) )
							if ( value.MatchesText( task.Version ) )
								return true;
					}
				}
				
				return false;
			}
			
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
	}
}
