/*
 * Builds and checks machine keys tied to the current device. A key is made by hashing the system
 * information for a chosen set of hardware components and embedding those component flags
 * alongside the hash. IsValid can then read the flags back, rehash the same components on the
 * running device and compare. System information comes from the service registered with
 * LicenseServices.Current, which must be in place before either path runs. AlphabetConverter
 * separately converts numbers to and from strings in any digit alphabet.
 */
using System;
using System.Text;
using System.Xml.Serialization;

internal static class AlphabetConverter {
    public static string Encode(int value, string alphabet) {
        return Encode((ulong)value, alphabet);
    }

    /// <summary>
    /// Converts by repeated division, and each remainder picks the next digit from the right. With
    /// alphabet "01" and value 5 the remainders are 1, 0, 1, giving "101"; the do-while makes 0
    /// encode as the alphabet's first character.
    /// </summary>
    public static string Encode(ulong value, string alphabet) {
        var radix = (ulong)alphabet.Length;
        var builder = new StringBuilder();

        do {
            var digit = value % radix;
            builder.Insert(0, alphabet[(int)digit].ToString());
            value = (value - digit) / radix;
        } while (value > 0);

        return builder.ToString();
    }

    public static bool TryDecode(string text, string alphabet, out int value) {
        value = 0;

        ulong result;
        if (!TryDecode(text, alphabet, out result))
            return false;

        value = (int)result;
        return true;
    }

    /// <summary>
    /// Reads text as digits, most significant first. An empty string yields true with value 0. Any
    /// character missing from the alphabet, or a total beyond ulong range caught by the checked
    /// block, yields false.
    /// </summary>
    public static bool TryDecode(string text, string alphabet, out ulong value) {
        var radix = (ulong)alphabet.Length;

        value = 0;
        for (int i = 0; i < text.Length; i++) {
            int digit = alphabet.IndexOf(text[i]);
            if (digit < 0)
                return false;

            try {
                checked {
                    value *= radix;
                    value += (uint)digit;
                }
            }
            catch (OverflowException) {
                return false;
            }
        }

        return true;
    }
}

namespace Torsavex.Licensing {
    public class HardwareId {
        private HardwareComponents requiredComponents;

        public HardwareComponents RequiredComponents {
            get {
                return requiredComponents;
            }

            set {
                requiredComponents = value;
            }
        }

        /// <summary>
        /// Defaults to keying on the system name only.
        /// </summary>
        public HardwareId() {
            RequiredComponents = HardwareComponents.SystemName;
        }

        public HardwareId(HardwareComponents components) {
            RequiredComponents = components;
        }

        public string ToMachineKey() {
            return HashProvider.ToReadableKey(GetComponentsKey(RequiredComponents), 5);
        }

        /// <summary>
        /// Throws for a null or empty key. Otherwise the components encoded in the key, not
        /// RequiredComponents, decide what is rehashed on this device.
        /// </summary>
        public static bool IsValid(string key) {
            if (key == null)
                throw new ArgumentNullException(StringTable.Lookup("", 58607));

            if (key.Length == 0)
                throw new ArgumentException(StringTable.Lookup("", 58607));

            var components = (HardwareComponents)HashProvider.GetComponents(key);
            ISystemInformation information = GetSystemInformation();
            byte[] hash = HashProvider.ComputeHash(information, components);
            return HashProvider.MatchesHash(key, hash);
        }

        private static string GetComponentsKey(HardwareComponents components) {
            ISystemInformation information = GetSystemInformation();
            byte[] hash = HashProvider.ComputeHash(information, components);
            return HashProvider.CreateKey((int)components, hash);
        }

        private static ISystemInformation GetSystemInformation() {
            var information = (ISystemInformation)LicenseServices.Current.GetService(typeof(ISystemInformation));
            if (information == null)
                throw new InvalidOperationException("no system information service declared");

            return information;
        }
    }
}
