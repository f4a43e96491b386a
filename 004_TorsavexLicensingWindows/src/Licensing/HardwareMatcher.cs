using Torsavex.Licensing;

/// <summary>
/// Checks a hardware key against this machine: the key names the hardware components it was made from.
/// </summary>
internal sealed class HardwareMatcher
{
    private readonly ISystemInformation systemInformation;

    public HardwareMatcher(ISystemInformation systemInformation)
    {
        this.systemInformation = systemInformation;
    }

    public bool Validate(string key)
    {
        if (string.IsNullOrEmpty(key))
            return false;

        int components = LicenseKeyCodec.ParseChecksum(key);
        if (components <= 0)
            return false;

        byte[] fingerprint = LicenseKeyCodec.GetHardwareFingerprint(systemInformation, (HardwareComponents)components);
        return LicenseKeyCodec.ValidateLicenseKey(key, fingerprint);
    }
}

/// <summary>
/// Writes numbers in the digits of a given alphabet, and reads them back.
/// </summary>
internal static class HashHelper
{
    public static string ToBase(int value, string alphabet)
    {
        if (value == 0)
            return alphabet[0].ToString();

        var sb = new System.Text.StringBuilder();
        long rest = (uint)value;
        while (rest > 0)
        {
            sb.Insert(0, alphabet[(int)(rest % alphabet.Length)]);
            rest /= alphabet.Length;
        }
        return sb.ToString();
    }

    public static bool TryFromBase(string text, string alphabet, out int value)
    {
        long result = 0;
        value = 0;
        foreach (char c in text)
        {
            int digit = alphabet.IndexOf(c);
            if (digit < 0)
                return false;
            result = result * alphabet.Length + digit;
            if (result > uint.MaxValue)
                return false;
        }
        value = (int)result;
        return true;
    }
}
