// Stand-in for System.Windows.Application and System.Windows.Interop.SilverlightHost (Silverlight): the running
// application and the address it was loaded from, here the program file on this machine (file://<machine>/<path>).
// Also declares the Silverlight namespaces that part 003 only imports.
using System;
using System.Windows.Interop;

namespace System.Windows
{
    public class Application
    {
        private static Application current;
        private readonly SilverlightHost host = new SilverlightHost();

        public Application()
        {
            current = this;
        }

        // The application object of this process; like the Silverlight runtime, the process always has one.
        public static Application Current
        {
            get { return current ?? new Application(); }
        }

        public SilverlightHost Host
        {
            get { return host; }
        }
    }
}

namespace System.Windows.Interop
{
    public sealed class SilverlightHost
    {
        private readonly Uri source;

        internal SilverlightHost()
        {
            string path = Environment.ProcessPath ?? AppContext.BaseDirectory;
            source = new UriBuilder(Uri.UriSchemeFile, Environment.MachineName) { Path = path }.Uri;
        }

        // The address the application package was loaded from.
        public Uri Source
        {
            get { return source; }
        }
    }
}

// Namespaces part 003 imports without using any of their types (a namespace exists in an assembly through a type).
namespace System.Windows.Controls { internal static class NamespaceMarker { } }
namespace System.Windows.Ink { internal static class NamespaceMarker { } }
namespace System.Windows.Media.Animation { internal static class NamespaceMarker { } }
namespace System.Windows.Resources { internal static class NamespaceMarker { } }
