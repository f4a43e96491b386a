/*
 * Encodes bytes as (count, value) pairs; for example, {7,7,7,2} becomes {3,7,1,2}, and empty input
 * yields empty output.
 */
using System.Collections.Generic;

internal static class RunLengthCodec
{
    public static byte[] EncodeRuns(byte[] bytes)
    {
        var cleanedBytes = new List<byte>();

        for (int i = 0; i < bytes.Length; i++)
        {
            byte wordLength;

            // Advances i to the run's last byte, and a count capped at 255 starts a new pair.
            for (wordLength = 1;
                 wordLength < 255 && i + 1 < bytes.Length &&
                 bytes[i] == bytes[i + 1];
                 wordLength++, i++) ;

            cleanedBytes.Add(wordLength);
            cleanedBytes.Add(bytes[i]);
        }
        return cleanedBytes.ToArray();
    }
}
