using System;

namespace Torsavex.Licensing
{
    internal sealed partial class VersionPattern
    {
        public VersionPattern(int major, int minor, int build)
            : this(major, minor)
        {
            if (build < c_undefinedField)
                throw new ArgumentOutOfRangeException("build");

            _build = new int?(build);
        }

        public VersionPattern(int major, int minor, int build, int revision)
            : this(major, minor, build)
        {
            if (revision < c_undefinedField)
                throw new ArgumentOutOfRangeException("revision");

            _revision = new int?(revision);
        }
    }
}
