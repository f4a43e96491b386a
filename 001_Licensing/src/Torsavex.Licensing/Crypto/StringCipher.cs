/*
 * Encrypts and decrypts strings with BouncyCastle AES in ECB mode with PKCS7 padding. Plain text
 * travels as UTF-8 and cipher text as Base64. Both directions run through Process, which builds a
 * fresh cipher on each call. The key must be 16, 24 or 32 bytes long for AES.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

internal sealed class StringCipher
{
    public StringCipher()
    {
        engine = new EcbBlockCipher(new AesEngine());
        padding = new Pkcs7Padding();
        encoding = Encoding.UTF8;
    }

    public string Encrypt(string text, byte[] key)
    {
        // Padding rounds up to a whole 16-byte block: 5 UTF-8 bytes become 16 bytes (24 Base64
        // characters), and 16 bytes become 32.
        return Convert.ToBase64String(Process(true, encoding.GetBytes(text), key));
    }

    public string Decrypt(string text, byte[] key)
    {
        // Bad Base64 throws FormatException here, before Process and its wrapping.
        byte[] array = Process(false, Convert.FromBase64String(text), key);
        return encoding.GetString(array, 0, array.Length);
    }

    private byte[] Process(bool forEncryption, byte[] input, byte[] key)
    {
        byte[] result;
        try
        {
            // A new cipher for each call means no buffered state carries over from an earlier
            // call.
            cipher = ((padding == null) ? new PaddedBufferedBlockCipher(engine) : new PaddedBufferedBlockCipher(engine, padding));
            cipher.Init(forEncryption, new KeyParameter(key));
            result = cipher.DoFinal(input);
        }
        catch (CryptoException ex)
        {
            // Padding failures, such as decrypting with the wrong key, surface as
            // InvalidOperationException with the message only; the original exception is not
            // attached.
            throw new InvalidOperationException(ex.Message);
        }
        return result;
    }

    private readonly Encoding encoding;

    private readonly IBlockCipherMode engine;

    private PaddedBufferedBlockCipher cipher;

    private IBlockCipherPadding padding;
}
