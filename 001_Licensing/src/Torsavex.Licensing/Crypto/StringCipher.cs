using System;
using System.Text;

internal sealed class StringCipher
{
    public StringCipher()
    {
        engine = new fnryaggliawyusyeqbmcadlkaoiynj();
        padding = new fnryaggliawyusyeqbmcadlkaoivnj();
        encoding = Encoding.UTF8;
    }

    public string Encrypt(string text, byte[] key)
    {
        return Convert.ToBase64String(Process(true, encoding.GetBytes(text), key));
    }

    public string Decrypt(string text, byte[] key)
    {
        byte[] array = Process(false, Convert.FromBase64String(text), key);
        return encoding.GetString(array, 0, array.Length);
    }

    private byte[] Process(bool forEncryption, byte[] input, byte[] key)
    {
        byte[] result;
        try
        {
            cipher = ((padding == null) ? new fnryaggliawyusyeqbmcadlkaoiunj(engine) : new fnryaggliawyusyeqbmcadlkaoiunj(engine, padding));
            cipher.wdslqrqtmbcfujlujsgqyrqdbavjqo(forEncryption, new fnryaggliawyusyeqbmcadlkaoifnj(key));
            result = cipher.wdslqrqtmbcfujlujsgqyrqdbavkqs(input);
        }
        catch (fnryaggliawyusyeqbmcaclkzoiinj ex)
        {
            throw new InvalidOperationException(ex.Message);
        }
        return result;
    }

    private readonly Encoding encoding;

    private readonly fnryaggliawyusyeqbmcaclkzoilnj engine;

    private fnryaggliawyusyeqbmcadlkaoiunj cipher;

    private fnryaggliawyusyeqbmcadlkaoitnj padding;
}
