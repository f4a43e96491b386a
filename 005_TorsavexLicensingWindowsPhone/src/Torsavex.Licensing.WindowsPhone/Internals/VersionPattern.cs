using System;

namespace Torsavex.Licensing
{
    // The constructors of the version pattern (002_TorsavexLicensingiOS/.../product/Version.cs, compiled in) that
    // its TryParse calls for three and four fields.
    internal sealed partial class VersionPattern
    {
        public VersionPattern(int major, int minor, int build)
            : this(major, minor)
        {
            if (build < c_undefinedField)
                throw new ArgumentOutOfRangeException("build");

            _build = build;
        }

        public VersionPattern(int major, int minor, int build, int revision)
            : this(major, minor, build)
        {
            if (revision < c_undefinedField)
                throw new ArgumentOutOfRangeException("revision");

            _revision = revision;
        }
    }
}
