using System;
using System.Collections.Generic;

internal static class RunLengthCodec
{
    #region Methods

    /// <summary>
    /// Compresses a byte array into pairs of repeat count and value.
    /// </summary>
    /// <param name="bytes">A byte array representing the value.</param>
    /// <returns>Byte array containing the compressed representation.</returns>
    public static byte[] Compress(byte[] bytes)
    {
        List<byte> code = new List<byte>();  // Output
        byte counter;  // Number of consecutive symbols found
        int j;
        for (j = 0; j < bytes.Length; j++)
        {
            counter = 0x01;

            // Search for consecutive symbols
            while (counter < 0xff && j + 1 < bytes.Length && bytes[j] == bytes[j + 1])
            {
                counter++;
                j++;
            }

            code.Add(counter);  // Header
            code.Add(bytes[j]);
        }

        return code.ToArray();  // Output
    }

    /// <summary>
    /// Expands pairs of repeat count and value back into the original bytes.
    /// </summary>
    /// <param name="code">Byte array containing the compressed representation.</param>
    /// <returns>The original byte array.</returns>
    public static byte[] Decompress(byte[] code)
    {
        List<byte> bytes = new List<byte>();
        for (int j = 0; j + 1 < code.Length; j += 2)
        {
            for (int counter = 0; counter < code[j]; counter++)
            {
                bytes.Add(code[j + 1]);
            }
        }

        return bytes.ToArray();
    }

    #endregion
}
