using System;

namespace Torsavex.Licensing
{
    /// <summary>
    /// Validation for hardware values EMAC (alias MAC address)
    /// </summary>
    internal sealed class SystemKeyValidator
    {
        private ISystemInformation m_systemInformation;

        /// <exception cref="System.ArgumentNullException">systemInformation is null.</exception>
        public SystemKeyValidator(ISystemInformation systemInformation)
        {
            if (systemInformation == null)
                throw new ArgumentNullException(Strings.ArgumentNull_SystemInformation);

            m_systemInformation = systemInformation;
        }

        /// <summary>
        /// Checks whether yourValue matches the hardware of the current system.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">yourValue is null.</exception>
        /// <exception cref="System.ArgumentException">yourValue is empty.</exception>
        public bool VerifyHardwareKey(string yourValue)
        {
            if (yourValue == null) throw new ArgumentNullException(Strings.ArgumentNull_RstrEMAC);
            if (yourValue.Length == 0) throw new ArgumentException(Strings.ArgumentNull_RstrEMAC);

            var hardwareValue = (HardwareComponents)Fingerprints.ParseComponents(yourValue);
            var actualValue = Fingerprints.ComputeHardwareHash(m_systemInformation, hardwareValue);

            return Fingerprints.Matches(yourValue, actualValue);
        }
    }
}
