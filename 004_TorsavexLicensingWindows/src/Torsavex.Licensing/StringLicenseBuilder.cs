/*
 * Keeps a list of licenses keyed by Id, signs them through an assigned signature provider, and
 * writes or reads them as a single encoded string. A random mask is created at construction and is
 * used both when packing data for signing and when parsing text, so its length must match on both
 * sides. Sign and Validate run over PackData (mask plus licenses), while ToString and Save encode
 * the output of Pack, which also takes the stored signature. Load and Parse replace the license
 * list and the stored signature wholesale.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Torsavex.Licensing
{
    public sealed class StringLicenseBuilder : ILicenseBuilder, IReadableLicenseString
    {
        /// <summary>
        /// Replaced by a new list on every Load or Parse, so changes made before loading are
        /// discarded.
        /// </summary>
        private List<ILicense> _licenses = null;

        private ISignatureProvider _signer = null;

        /// <summary>
        /// Null until Sign, Load or Parse sets it; while null, Validate returns false.
        /// </summary>
        private byte[] _signature = null;

        /// <summary>
        /// Its length is handed to the parser as MaskLength, so it must equal the mask length used
        /// when the string was produced.
        /// </summary>
        private byte[] _mask = null;

        private StringFormat _format;
        public StringFormat Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public StringLicenseBuilder()
        {
            // Leaves the signer null; Sign and Validate throw until SignatureProvider is set.
            Initialize(null);
        }

        public StringLicenseBuilder(ISignatureProvider signer)
        {
            if (signer == null) { throw new ArgumentNullException(nameof(signer)); }

            Initialize(signer);
        }

        private void Initialize(ISignatureProvider signer)
        {
            _licenses = new List<ILicense>();
            _signer = signer;
            _format = StringFormat.Base32;
            _mask = ByteHelper.GetRandomBytes(StringLicense.DefaultMaskSize);
        }
        public string ToReadableString()
        {
            return this.ToString();
        }
        public string ToString(string format)
        {
            if (format == null) { throw new ArgumentNullException(nameof(format)); }

            LicenseEncoder encoder = null;
            // Matching ignores case, so "URL" and "Base32" are both accepted.
            switch (format.ToLowerInvariant())
            {
                case "url":
                    {
                        encoder = new AlternateEncoder();
                        break;
                    }
                case "base32":
                    {
                        encoder = new Base32Encoder();
                        break;
                    }
                default:
                    {
                        throw new ArgumentException("Invalid Format Argument");
                    }
            }

            byte[] signed = Pack();
            return encoder.Encode(signed);
        }
        /// <summary>
        /// Always uses Base32, whatever Format holds.
        /// </summary>
        public override string ToString()
        {
            byte[] signed = Pack();
            var license = new Base32Encoder();

            return license.Encode(signed);
        }
        public ISignatureProvider SignatureProvider
        {
            get { return _signer; }
            set { _signer = value; }
        }
        public IEnumerable<ILicense> ToLicenses()
        {
            return _licenses;
        }
        public void Load(Stream stream)
        {
            if (stream == null) { throw new ArgumentNullException(nameof(stream)); }

            // Disposing the StreamReader also closes the caller's stream.
            using (var reader = new StreamReader(stream))
            {
                this.Load(reader);
            }
        }
        public void Load(TextReader reader)
        {
            if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

            string text = reader.ReadToEnd();

            LicenseData license = new LicenseData();
            // Call SetMaskSize or SetMask before loading if the text used a mask length other than
            // the default.
            license.MaskLength = this._mask.Length;

            this._licenses = license.ParseLicenses(text);
            this._signature = license.Signature;
        }
        public void Parse(string license)
        {
            LicenseData parser = new LicenseData();
            parser.MaskLength = _mask.Length;

            this._licenses = parser.ParseLicenses(license);
            this._signature = parser.Signature;
        }

        public void Save(Stream stream)
        {
            if (stream == null) { throw new ArgumentNullException(nameof(stream)); }

            using (var writer = new StreamWriter(stream))
            {
                this.Save(writer);
            }
        }
        public void Save(TextWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

            writer.Write(this.ToString());
        }

        public void SetMaskSize(int size)
        {
            // Zero is allowed and gives an empty mask.
            if (size < 0) { throw new ArgumentOutOfRangeException(nameof(size)); }

            this._mask = ByteHelper.GetRandomBytes(size);
        }
        public void SetMask(byte[] mask)
        {
            if (mask == null) { throw new ArgumentNullException(nameof(mask)); }

            // Stores the caller's array itself, so later changes to it change what is packed and
            // parsed.
            _mask = mask;
        }
        public void AddOrUpdate(ILicense license)
        {
            if (license == null) { throw new ArgumentNullException(nameof(license)); }

            // Matching is by Id only, so a license with an existing Id overwrites that entry
            // rather than adding a duplicate.
            int index = this.IndexOfLicense(license);
            if (index == -1)
            {
                _licenses.Add(license);
                return;
            }

            _licenses[index] = license;
        }
        public bool Remove(ILicense license)
        {
            if (license == null) { throw new ArgumentNullException(nameof(license)); }

            // Only the first entry with a matching Id is removed.
            int index = this.IndexOfLicense(license);
            if (index == -1) { return false; }

            _licenses.RemoveAt(index);
            return true;
        }
        public void Sign()
        {
            // Called before the try, so a missing signer surfaces as "No signer assigned." rather
            // than as the wrapped signing error.
            var signer = this.GetSignatureProvider();
            var data = this.PackData();

            try
            {
                _signature = signer.SignData(data);

            }
            catch (Exception e)
            {
                // Any failure from the provider is rethrown as InvalidOperationException, with the
                // original kept as the inner exception.
                throw new InvalidOperationException("Failed to sign the license data.", e);
            }
        }
        public bool Validate()
        {
            if (_signature == null) { return false; }

            var signer = this.GetSignatureProvider();
            // The data is rebuilt from the current mask and licenses, so the check is against the
            // present state, not against the state when Sign ran.
            var data = this.PackData();

            return signer.VerifyData(data, _signature);
        }
        private ISignatureProvider GetSignatureProvider()
        {
            if (_signer == null) { throw new InvalidOperationException("No signer assigned."); }

            return _signer;
        }
        private int IndexOfLicense(ILicense license)
        {
            // A linear scan that returns the first index whose Id equals the given one, or -1 if
            // none does.
            for (int i = 0, count = _licenses.Count; i < count; i++)
            {
                if (_licenses[i].Id == license.Id)
                {
                    return i; // exact match
                }
            }

            return -1;
        }
        private byte[] PackData()
        {
            // Leaves HardwareData unset, so the signed bytes do not depend on the stored
            // signature.
            var packer = new LicenseFile() { Header = _mask };
            packer.Sign(_licenses);

            return packer.Payload;
        }

        private byte[] Pack()
        {
            // Unlike PackData, feeds the stored signature in as HardwareData and returns the
            // Signature property rather than the Payload.
            var packer = new LicenseFile() { HardwareData = _signature, Header = _mask };
            packer.Sign(_licenses);

            return packer.Signature;
        }


    }


}
