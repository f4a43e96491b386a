/*
 * Converts between byte arrays and Base32 text, using A-Z for the values 0-25 and 2-7 for 26-31,
 * and taking bits from the low end of each byte first. Encode writes one character per five bits
 * with no padding. Decode gathers five-bit values into bytes and drops any leftover bits, with
 * lowercase letters decoding the same as uppercase.
 */
using System;
using System.Text;

internal sealed class Base32Codec : BaseCodec
{
    public static bool IsValidBase32(string a)
    {
        if (a == null)
            throw new ArgumentNullException(StringTable.Get("", 0xed17));

        for (int i = 0; i < a.Length;) {
            if (!IsBase32Character(a[i])) {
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

        StringBuilder   r = new StringBuilder();
        byte            s;
        int             b = 5;
        int             n = 0;

        // b tracks the bit position in the current byte: for the single byte 0xFF, b=5 takes the
        // low five bits as 31 ('7'), then b=10 takes the top three bits as 7 ('H'), with no next
        // byte to merge, giving "7H".
        while (n < a.Length) {
            if (b > 8) {
                s = (byte) (a[n++] >> (b - 5));

                // When b exceeds 8, fewer than five bits remain in the previous byte, so low bits
                // of the next byte fill the upper positions of the value.
                if (n != a.Length) {
                    s = (byte) (((byte) (a[n] << (16 - b)) >> 3) | s);
                }

                b -= 3;
            }
            else if (b == 8) {
                s = (byte) (a[n++] >> 3);
                b -= 3;
            }
            else {
                s = (byte) ((byte) (a[n] << (8 - b)) >> 3);
                b += 5;
            }

            r.Append(Base32Codec.ValueToChar(s));
        }

        return r.ToString();
    }

    public byte[] Decode(string a)
    {
        if (a == null)
            throw new ArgumentNullException(StringTable.Get("", 0xed17));

        // The output length is floor(length*5/8), so trailing bits that do not fill a byte are
        // discarded.
        byte[]  r = new byte[(a.Length * 5) / 8];
        int     b;
        int     c;
        int     n;

        // Strings shorter than three characters skip the main loop: "7H" gives 31 | 7<<5 = 255,
        // and a single character yields one byte holding its value.
        if (a.Length < 3) {
            if (a.Length == 2) {
                r[0] = (byte) (Base32Codec.CharToValue(a[0])
                    | (Base32Codec.CharToValue(a[1]) << 5));
            }
            else if (a.Length == 1) {
                r = new byte[] { (byte) Base32Codec.CharToValue(a[0]) };
            }

            return r;
        }

        b = Base32Codec.CharToValue(a[0])
            | (Base32Codec.CharToValue(a[1]) << 5);
        c = 10;
        n = 2;

        // b is a bit accumulator and c is the number of unread bits in it; each character adds
        // five bits until at least eight are available or the input runs out.
        for (int k = 0; k < r.Length; ++k) {
            r[k] = (byte) b;
            b >>= 8;
            c -= 8;

            while (c < 8 && n < a.Length) {
                b |= Base32Codec.CharToValue(a[n++]) << c;
                c += 5;
            }
        }

        return r;
    }

    public bool IsValidCharacter(char a)
    {
        return IsBase32Character(a);
    }

    private static int CharToValue(char a)
    {
        if (a >= 'A' && a <= 'Z') {
            return a - 'A';
        }

        if (a >= '2' && a <= '7') {
            // '2'..'7' are codes 50..55, so subtracting 24 maps them to 26..31.
            return a - 24;
        }

        if (a >= 'a' && a <= 'z') {
            return a - 'a';
        }

        // Characters outside the alphabet raise ArgumentException rather than FormatException.
        throw new ArgumentException(StringTable.Get("", 0xe455));
    }

    private static char ValueToChar(byte a)
    {
        if (a < 26) {
            return (char) (a + 'A');
        }

        if (a < 32) {
            return (char) (a + 24);
        }

        throw new ArgumentException(StringTable.Get("", 0xe455));
    }

    private static bool IsBase32Character(char a)
    {
        if (a >= 'A' && a <= 'Z') {
            return true;
        }

        if (a >= '2' && a <= '7') {
            return true;
        }

        if (a >= 'a' && a <= 'z') {
            return true;
        }

        return false;
    }
}
