/*
 * Holds a version pattern of up to four fields and tests System.Version values against it.
 * TryParse splits text on dots, decodes each field through DecodeVersionFieldString and picks a
 * constructor by how many fields were present. A field written as * is stored as -1, which Matches
 * treats as matching any value, while fields left out stay null and are not compared at all.
 * MatchesText parses its input with System.Version.TryParse and passes the result to Matches.
 */
using System;
using System.Globalization;

namespace Torsavex.Licensing
{
    /// <summary>
    /// Represents the version number.
    /// </summary>
    internal sealed partial class VersionPattern
    {
        #region Private members

        /// <summary>
        /// Marks a field written as *. The constructors accept it as the only value below zero, and
        /// Matches skips the comparison for any field holding it.
        /// </summary>
        private const int c_undefinedField = -1;

        private int _major;
        /// <summary>
        /// Null means the pattern did not give this field, so Matches does not compare it; this
        /// differs from -1, which means the field was written as *.
        /// </summary>
        private int? _minor;
        private int? _build;
        private int? _revision;

        #endregion

        #region Constructors

        /// <exception cref="System.ArgumentOutOfRangeException">major is less than -1.</exception>
        public VersionPattern(int major)
        {
            if (major < c_undefinedField)
                throw new ArgumentOutOfRangeException("major");

            _major = major;
        }

        /// <exception cref="System.ArgumentOutOfRangeException">major or minor is less than -1.</exception>
        public VersionPattern(int major, int minor)
        {
            if (major < c_undefinedField)
                throw new ArgumentOutOfRangeException("major");

            if (minor < c_undefinedField)
                throw new ArgumentOutOfRangeException("minor");

            _major = major;
            _minor = new int?(minor);
        }

        #endregion

        #region Private static methods

        private static int? DecodeVersionFieldString(
            string s
        )
        {
            System.Diagnostics.Debug.Assert(s != null);

            // The wildcard is checked before number parsing, so "*" becomes -1 while a literal
            // "-1" is rejected by the sign check below.
            if (s == "*")
                return new int?(c_undefinedField);

            int num;
            // Surrounding spaces and a leading sign are allowed, so " 2 " and "+2" both decode to
            // 2. Text that is not a number, such as the empty field produced by "1..2", yields
            // null.
            if (!Int32.TryParse(s, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out num))
                return null;
            else if (num < 0)
                return null;
            else
                return new int?(num);
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Parses a version pattern; a field written as * matches any value.
        /// </summary>
        /// <returns>
        /// true if value was parsed, false if it is null, empty or has an invalid field.
        /// </returns>
        public static bool TryParse(string value, out VersionPattern result)
        {
            result = null;

            if (String.IsNullOrEmpty(value))
                return false;

            // Only the first four fields are read: "1.*.3" gives major 1, minor -1 and build 3,
            // and a fifth field is never examined.
            string[] fields = value.Split('.');

            int n = fields.Length;

            var major = DecodeVersionFieldString(fields[0]);
            if (major == null)
                return false;

            // Each step returns as soon as the fields run out, so "4" builds a pattern with only a
            // major field.
            if (n < 2)
            {
                result = new VersionPattern(major.Value);
                return true;
            }

            var minor = DecodeVersionFieldString(fields[1]);
            if (minor == null)
                return false;

            if (n < 3)
            {
                result = new VersionPattern(major.Value, minor.Value);
                return true;
            }

            var build = DecodeVersionFieldString(fields[2]);
            if (build == null)
                return false;

            if (n < 4)
            {
                result = new VersionPattern(major.Value, minor.Value, build.Value);
                return true;
            }

            var revision = DecodeVersionFieldString(fields[3]);
            if (revision == null)
                return false;

            result = new VersionPattern(major.Value, minor.Value, build.Value, revision.Value);
            return true;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Compares current version with yourVersion given as text.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">yourVersion is null.</exception>
        public bool MatchesText(string yourVersion)
        {
            if (yourVersion == null)
                throw new ArgumentNullException("yourVersion");

            System.Version version;
            // System.Version.TryParse needs at least a major and a minor field and does not accept
            // *, so text such as "3" or "1.*" returns false here instead of throwing.
            if (!System.Version.TryParse(yourVersion, out version))
                return false;

            return Matches(version);
        }

        /// <summary>
        /// Compares current version with yourVersion.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">yourVersion is null.</exception>
        public bool Matches(System.Version yourVersion)
        {
            if (yourVersion == null)
                throw new ArgumentNullException("yourVersion");

            var currentMajor = _major;
            // A major of -1 matches any version; otherwise a differing major fails at once.
            if (currentMajor != c_undefinedField && currentMajor != yourVersion.Major)
                return false;
            else if (_minor != null)
            {
                if (_minor.Value != yourVersion.Minor)
                {
                    if (_minor.Value != c_undefinedField)
                        return false;
                }
            }

            // System.Version reports an absent build or revision as -1, so the pattern 1.*.3
            // matches 1.7.3 but not 1.7, whose Build is -1.
            if (_build != null)
            {
                if (_build.Value != c_undefinedField)
                {
                    if (_build.Value != yourVersion.Build)
                        return false;
                }
            }

            if (_revision != null)
            {
                if (_revision.Value != c_undefinedField)
                {
                    if (_revision.Value != yourVersion.Revision)
                        return false;
                }
            }

            return true;
        }

        #endregion
    }
}
