// Stand-in for Windows.Security.ExchangeActiveSyncProvisioning.EasClientDeviceInformation and
// Windows.Graphics.Display.DisplayInformation (WinRT): device names from this machine's runtime and DMI data;
// the display reads as a 96 dpi landscape, non-stereo screen (no display is attached to this host).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Windows.Security.ExchangeActiveSyncProvisioning
{
    public sealed partial class EasClientDeviceInformation
    {
        public EasClientDeviceInformation()
        {
            OperatingSystem = RuntimeInformation.OSDescription;
            FriendlyName = Environment.MachineName;
            SystemManufacturer = Dmi("sys_vendor");
            SystemProductName = Dmi("product_name");
        }

        public string OperatingSystem { get; }
        public string FriendlyName { get; }
        public string SystemManufacturer { get; }
        public string SystemProductName { get; }

        private static string Dmi(string name)
        {
            try { return File.ReadAllText("/sys/class/dmi/id/" + name).Trim(); }
            catch (Exception) { return string.Empty; }
        }
    }
}

namespace Windows.Graphics.Display
{
    [Flags]
    public enum DisplayOrientations
    {
        Landscape = 1,
    }

    public sealed partial class DisplayInformation
    {
        private DisplayInformation() { }

        public static DisplayInformation GetForCurrentView() { return new DisplayInformation(); }

        public float LogicalDpi { get { return 96f; } }
        public float RawDpiX { get { return 96f; } }
        public float RawDpiY { get { return 96f; } }
        public DisplayOrientations NativeOrientation { get { return DisplayOrientations.Landscape; } }
        public DisplayOrientations CurrentOrientation { get { return DisplayOrientations.Landscape; } }
        public bool StereoEnabled { get { return false; } }
    }
}
