namespace Torsavex.Licensing {
    #region

    using System;
    using System.Collections.Generic;
    using System.IO;

    #endregion

    /// <summary>   A license builder implementation to build up a string representation for a set of
    ///             licenses.</summary>
    /// <seealso cref="T:System.Object"/>
    /// <seealso cref="T:Torsavex.Licensing.ILicenseBuilder"/>
    /// <seealso cref="T:Torsavex.Licensing.IReadableLicenseString"/>

    public sealed class StringLicenseBuilder : ILicenseBuilder, IReadableLicenseString {
        #region Local members
        private List<ILicense> licenses;
        private ISignatureProvider signer;
        private StringFormat format;
        private byte[] mask;
        private byte[] signature;
        #endregion

        /// <summary>   Gets or sets the string format. </summary>
        /// <value> The string format. </value>

        public StringFormat Format {
            get { return format; }
            set { format = value; }
        }

        /// <summary>   Creates a new license builder instance. </summary>

        public StringLicenseBuilder() {
            Initialize( null );
        }

        /// <summary>   Creates a new license builder instance with the specified signature provider.
        ///             </summary>
        /// <param name="signer">   The signature provider to use when signing the generated license
        ///                         string. </param>

        public StringLicenseBuilder( ISignatureProvider signer ) {
            if ( signer == null )
                throw new ArgumentNullException( "signer" );
            Initialize( signer );
        }

        private void Initialize( ISignatureProvider signer ) {
            licenses = new List<ILicense>();
            this.signer = signer;
            format = StringFormat.Base32;
            mask = ArrayHelper.GenerateRandomBytes( StringLicense.DefaultMaskSize );
        }

        /// <summary>   Convert the internal data to a readable string. </summary>
        /// <returns>   A string representing the data managed by the builder. </returns>

        public string ToReadableString() {
            return ToString();
        }

        /// <summary>   Converts the value of the current object to its equivalent string representation
        ///             using the specified format. </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null. </exception>
        /// <exception cref="ArgumentException">        Thrown when one or more arguments have
        ///                                             unsupported or illegal values. </exception>
        /// <param name="format">   Specifies an output format. </param>
        /// <returns>   The string representation of the current object. </returns>

        public string ToString( string format ) {
            if ( format == null )
                throw new ArgumentNullException( "format" );
            BaseCodec codec = null;
            switch ( format.ToLowerInvariant() ) {
                case "full":
                    codec = new Base32Codec();
                    break;
                case "simple":
                    codec = new Ascii85Codec();
                    break;
                default:
                    throw new ArgumentException( "Invalid output format type." );
            }
            byte[] data = ToData();
            return codec.EncodeToString( data );
        }

        /// <summary>   Returns a string that represents the current object. </summary>
        /// <returns>   A string that represents the current object. </returns>

        public override string ToString() {
            var data = ToData();
            return new Base32Codec().EncodeBase32( data );
        }

        /// <summary>   Gets or sets the signature provider used to sign the generated license. </summary>
        /// <value> The signature provider. </value>

        public ISignatureProvider SignatureProvider {
            get { return signer; }
            set { signer = value; }
        }

        /// <summary>   Converts this builder to a collection of licenses. </summary>
        /// <returns>   The collection of licenses saved by this builder. </returns>

        public IEnumerable<ILicense> ToLicenses() {
            return licenses;
        }

        #region Parsing

        /// <summary>   Populates this builder from the specified stream. </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null. </exception>
        /// <param name="stream">   The stream to read from. </param>

        public void Load( Stream stream ) {
            if ( stream == null )
                throw new ArgumentNullException( "stream" );
            using ( var reader = new StreamReader( stream ) )
                Load( reader );
        }

        /// <summary>   Populates this builder from the specified reader. </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null. </exception>
        /// <param name="reader">   The reader to read from. </param>

        public void Load( TextReader reader ) {
            if ( reader == null )
                throw new ArgumentNullException( "reader" );
            var license = reader.ReadToEnd();
            var licenseReader = new LicenseReader();
            licenseReader.MaskSize = mask.Length;
            licenses = licenseReader.ParseLicenses( license );
            signature = licenseReader.Key;
        }

        /// <summary>   Populates this builder with the specified raw input string. </summary>
        /// <param name="license">  The string license to parse. </param>

        public void Parse( string license ) {
            var licenseReader = new LicenseReader();
            licenseReader.MaskSize = mask.Length;
            licenses = licenseReader.ParseLicenses( license );
            signature = licenseReader.Key;
        }

        #endregion Parsing

        #region Generation

        /// <summary>   Saves this builder to the specified stream. </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null. </exception>
        /// <param name="stream">   The stream to save to. </param>

        public void Save( Stream stream ) {
            if ( stream == null )
                throw new ArgumentNullException( "stream" );
            using ( var writer = new StreamWriter( stream ) )
                Save( writer );
        }

        /// <summary>   Saves this builder to the specified writer. </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null. </exception>
        /// <param name="writer">   The writer to save to. </param>

        public void Save( TextWriter writer ) {
            if ( writer == null )
                throw new ArgumentNullException( "writer" );
            writer.Write( ToString() );
        }

        /// <summary>   Sets the mask size. </summary>
        /// <exception cref="ArgumentOutOfRangeException">  Thrown when one or more arguments are outside
        ///                                                 the required range. </exception>
        /// <param name="size">     Size of the mask. </param>

        public void SetMaskSize( int size ) {
            if ( size < 0 )
                throw new ArgumentOutOfRangeException( "size" );
            mask = ArrayHelper.GenerateRandomBytes( size );
        }

        /// <summary>   Sets a custom mask. </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null. </exception>
        /// <param name="mask"> The custom mask to apply. </param>

        public void SetMask( byte[] mask ) {
            if ( mask == null )
                throw new ArgumentNullException( "mask" );
            this.mask = mask;
        }

        /// <summary>   Adds or updates the specified license. </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null. </exception>
        /// <param name="license">  The license to add or update. </param>

        public void AddOrUpdate( ILicense license ) {
            if ( license == null )
                throw new ArgumentNullException( "license" );
            var index = getLicenseIndex( license );
            if ( index == -1 )
                licenses.Add( license );
            else
                licenses[ index ] = license;
        }

        /// <summary>   Removes the specified license. </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null. </exception>
        /// <param name="license">  The license to remove. </param>
        /// <returns>   true if the object is successfully removed; otherwise, false.  This method also
        ///             returns false if license was not found in the original list. </returns>

        public bool Remove( ILicense license ) {
            if ( license == null )
                throw new ArgumentNullException( "license" );
            var index = getLicenseIndex( license );
            if ( index == -1 )
                return false;
            licenses.RemoveAt( index );
            return true;
        }

        /// <summary>   Generates a signature for the generated license. </summary>
        /// <exception cref="InvalidOperationException">    Thrown when the requested operation is
        ///                                                 invalid. </exception>

        public void Sign() {
            var provider = getSignatureProvider();
            var data = GetSignatureData();
            try {
                signature = provider.SignData( data );
            } catch ( Exception ex ) {
                throw new InvalidOperationException( "Unable to perform signing.", ex );
            }
        }

        /// <summary>   Validates the signature included with this license. </summary>
        /// <exception cref="InvalidOperationException">    Thrown when the requested operation is
        ///                                                 invalid. </exception>
        /// <returns>   true if the signature matches the license; otherwise, false. </returns>

        public bool Validate() {
            if ( signature == null )
                return false;
            var provider = getSignatureProvider();
            var data = GetSignatureData();
            return provider.VerifyData( data, signature );
        }

        private ISignatureProvider getSignatureProvider() {
            if ( signer == null )
                throw new InvalidOperationException(
                "Unable to perform signature operation because no signature provider exists." );
            return signer;
        }

        private int getLicenseIndex( ILicense license ) {
            var index = 0;
            while ( index < licenses.Count ) {
                if ( licenses[ index ].Id == license.Id )
                    return index;
                index++;
            }
            return -1;
        }

        #endregion Generation

        #region Data generation

        private byte[] GetSignatureData() {
            var generator = new LicenseFile {
                Header = mask
            };
            generator.WriteLicenses( licenses );
            return generator.SerializedLicense;
        }

        private byte[] ToData() {
            var data = new LicenseFile { Key = signature, Header = mask };
            data.WriteLicenses( licenses );
            return data.LicenseBytes;
        }

        #endregion Data generation
    }
}
