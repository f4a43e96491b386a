/*
 * Converts between byte arrays and Ascii85 text, where four bytes become five characters from '!'
 * to 'u'. Encode packs bytes big-endian into a 32-bit group and writes it as base-85 digits
 * through EncodeBlock, using 'z' for an all-zero group and shortening a final partial group.
 * Decode reverses this by summing digits weighted by Powers and writing bytes through DecodeBlock.
 * The static checks test single characters only, so a string that passes them can still make
 * Decode throw FormatException.
 */
using System;
using System.IO;
using System.Text;

internal sealed class Ascii85Codec : BaseCodec
{
    /// <summary>
    /// Returns true for an empty string, and 'z' is accepted at any position here, although Decode
    /// allows it only at the start of a group.
    /// </summary>
    public static bool IsValidAscii85(string a)
    {
        if (a == null)
            throw new ArgumentNullException(StringTable.Get("", 0xed17));

        for (int i = 0; i < a.Length; ) {
            if (!Ascii85Codec.IsAscii85Character(a[i])) {
                return false;
            }
            ++i;
        }

        return true;
    }

    public string Encode(byte[] a)
    {
        if (a == null)
            throw new ArgumentNullException(StringTable.Get("", 0xf685));

        StringBuilder           r = new StringBuilder((a.Length * 5) / 4);
        int                     s = 0;
        uint                    b = 0;
        byte                    c;
        byte[]                  d = a;
        int                     n;

        for (n = 0; n < d.Length; n++) {
            c = d[n];
            // The first byte of a group goes into the top eight bits, so groups are big-endian.
            b |= ((uint) c << (24 - (s * 8)));

            if (++s == 4) {
                if (b == 0) {
                    r.Append('z');
                }
                else {
                    Ascii85Codec.EncodeBlock(r, b, 0);
                }

                s = 0;
                b = 0;
            }
        }

        // A final group of s bytes is zero-padded and written as s+1 characters: one byte 0x41
        // becomes the group 0x41000000, and only the first two of its five digits are kept.
        if (s > 0) {
            Ascii85Codec.EncodeBlock(r, b, 4 - s);
        }

        return r.ToString();
    }

    public byte[] Decode(string a)
    {
        if (a == null)
            throw new ArgumentNullException(StringTable.Get("", 0xed17));

        using (MemoryStream               m = new MemoryStream((a.Length * 4) / 5))
        {
            int                     s = 0, n;
            uint                    b = 0;
            char                    c;
            string                  d = a;

            for (n = 0; n < d.Length; n++) {
                c = d[n];

                // 'z' stands for four zero bytes and counts only between groups; anywhere else it
                // falls through to the range check and throws, because it lies above 'u'.
                if (c == 'z' && s == 0) {
                    Ascii85Codec.DecodeBlock(m, b, 0);
                    continue;
                }

                if (c < '!' || c > 'u') {
                    throw new FormatException(StringTable.Get("", 0xe727));
                }

                try {
                    // Each character is a digit from 0 to 84, weighted by 85 to the power 4 down
                    // to 0; checked arithmetic rejects groups above uint.MaxValue, such as
                    // "uuuuu", which sums to 85^5 - 1.
                    b = checked(b + (uint) ((long) Ascii85Codec.Powers[s] * (c - '!')));
                }
                catch (OverflowException x) {
                    throw new FormatException(StringTable.Get("", 0xe27c), x);
                }

                if (++s == 5) {
                    Ascii85Codec.DecodeBlock(m, b, 0);
                    s = 0;
                    b = 0;
                }
            }

            // A single trailing character cannot carry a whole byte.
            if (s == 1) {
                throw new FormatException(StringTable.Get("", 0xe3ce));
            }

            // A partial group of s characters is padded with 'u' digits and yields s-1 bytes, so
            // three trailing characters give two bytes.
            if (s > 1) {
                for (int r = s; r < 5; ++r) {
                    try {
                        b = checked(b + 84u * Ascii85Codec.Powers[r]);
                    }
                    catch (OverflowException x) {
                        throw new FormatException(StringTable.Get("", 0xf001), x);
                    }
                }

                Ascii85Codec.DecodeBlock(m, b, 5 - s);
            }

            return m.ToArray();
        }
    }

    public bool IsValidCharacter(char a)
    {
        return Ascii85Codec.IsAscii85Character(a);
    }

    private static bool IsAscii85Character(char a)
    {
        return (a >= '!' && a <= 'u') || a == 'z';
    }

    private static void EncodeBlock(StringBuilder a, uint b, int p)
    {
        char[]                  r = new char[5];

        for (int k = 4; k >= 0; --k) {
            // Digits come out least significant first and fill the array from the end; the offset
            // of 33 puts each one in '!'..'u'.
            r[k] = (char) (b % 85u + 33u);
            b /= 85u;
        }

        if (p != 0) {
            // Dropping p trailing digits matches the p padding bytes that Encode added.
            Array.Resize<char>(ref r, 5 - p);
        }

        a.Append(r);
    }

    private static void DecodeBlock(Stream a, uint b, int p)
    {
        // Writes 4-p bytes, highest first, where p counts the padding bytes to leave out.
        a.WriteByte((byte) (b >> 24));

        if (p == 3) {
            return;
        }

        a.WriteByte((byte) ((b >> 16) & 255u));

        if (p == 2) {
            return;
        }

        a.WriteByte((byte) ((b >> 8) & 255u));

        if (p == 1) {
            return;
        }

        a.WriteByte((byte) (b & 255u));
    }

    static readonly uint[] Powers = new uint[] {
        52200625u,
        614125u,
        7225u,
        85u,
        1u
    };
}
