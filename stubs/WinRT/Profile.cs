// Stand-in for Windows.System.Profile.HardwareIdentification (WinRT): the app-specific hardware id (ASHWID),
// derived from this machine: 4-byte components {type, 0, value hi, value lo} for CPU (1), memory (2), disk (3),
// network adapters (4), audio/board (5) and BIOS (9), each value a 16-bit hash of what this machine reports.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using Windows.Storage.Streams;

namespace Windows.System.Profile
{
    public sealed partial class HardwareToken
    {
        internal HardwareToken(IBuffer id) { Id = id; }

        public IBuffer Id { get; }
    }

    public static partial class HardwareIdentification
    {
        public static HardwareToken GetPackageSpecificToken(IBuffer nonce)
        {
            var token = new List<byte>();
            Add(token, 1, ReadLines("/proc/cpuinfo").Where(l => CpuKeys.Contains(l.Split(':')[0].Trim())).Distinct());
            Add(token, 2, ReadLines("/proc/meminfo").Where(l => l.StartsWith("MemTotal")));
            Add(token, 3, new[] { ReadText("/etc/machine-id") });
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                var mac = nic.GetPhysicalAddress().GetAddressBytes();
                if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && mac.Any(b => b != 0))
                    Add(token, 4, new[] { Convert.ToHexString(mac) });
            }
            Add(token, 5, new[] { ReadText("/sys/class/dmi/id/board_vendor") + ReadText("/sys/class/dmi/id/board_name") + ReadText("/sys/class/dmi/id/product_uuid") });
            Add(token, 9, new[] { ReadText("/sys/class/dmi/id/bios_vendor") + ReadText("/sys/class/dmi/id/bios_version") + ReadText("/sys/class/dmi/id/bios_date") });
            return new HardwareToken(new ByteBuffer(token.ToArray()));
        }

        // What identifies the processor model in /proc/cpuinfo (x86 and ARM), leaving out per-core and changing values.
        private static readonly HashSet<string> CpuKeys = new HashSet<string> { "vendor_id", "model name", "cpu family", "model", "stepping", "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision" };

        private static void Add(List<byte> token, byte type, IEnumerable<string> values)
        {
            string text = string.Join("\n", values);
            if (text.Length == 0)
                return;
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(text));
            token.AddRange(new byte[] { type, 0, hash[0], hash[1] });
        }

        private static string ReadText(string path)
        {
            try { return File.ReadAllText(path).Trim(); }
            catch (Exception) { return string.Empty; }
        }

        private static IEnumerable<string> ReadLines(string path)
        {
            try { return File.ReadAllLines(path); }
            catch (Exception) { return Array.Empty<string>(); }
        }
    }
}
