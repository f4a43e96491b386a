#!/usr/bin/env python3
"""Builds hMCU.bin, the deflated string table that StringResources reads, from strings.txt.

StringResources inflates the resource and reads BinaryWriter strings (7-bit length prefix, UTF-8) to its end; the
id of each string is (position + 21) ^ 15335. So each entry is placed at position (id ^ 15335) - 21, gaps are filled
with empty strings (one byte each), and "@tag <bits>" is replaced by the tag computed from that profile's seed.
Run: python3 make_strings.py   (writes hMCU.bin next to this script)
"""
import os
import zlib

HERE = os.path.dirname(os.path.abspath(__file__))
H = lambda text: int(text, 16)

# Curves whose parameters are not in the table (SEC 2 / FIPS 186): p, n, x and y of G; a = p - 3.
NIST = {
    192: (2**192 - 2**64 - 1, H('ffffffffffffffffffffffff99def836146bc9b1b4d22831'),
          H('188da80eb03090f67cbf20eb43a18800f4ff0afd82ff1012'), H('07192b95ffc8da78631011ed6b24cdd573f977a11e794811')),
    256: (2**256 - 2**224 + 2**192 + 2**96 - 1, H('ffffffff00000000ffffffffffffffffbce6faada7179e84f3b9cac2fc632551'),
          H('6b17d1f2e12c4247f8bce6e563a440f277037d812deb33a0f4a13945d898c296'),
          H('4fe342e2fe1a7f9b8ee7eb4a7c0f9e162bce33576b315ececbb6406837bf51f5')),
    384: (2**384 - 2**128 - 2**96 + 2**32 - 1,
          H('ffffffffffffffffffffffffffffffffffffffffffffffffc7634d81f4372ddf581a0db248b0a77aecec196accc52973'),
          H('aa87ca22be8b05378eb1c71ef320ad746e1d3b628ba79b9859f741e082542a385502f25dbf55296c3a545e3872760ab7'),
          H('3617de4a96262c6f5d9e98bf9292dc29f8f41dbd289a147ce9da3113b5f0b8c00a60b1ce1d7e819d7a431d7c90ea0e5f')),
    521: (2**521 - 1,
          H('1fffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffffa51868783bf2f966b7fcc0148f709a5d03bb5c9b8899c47aebb6fb71e91386409'),
          H('c6858e06b70404e9cd9e3ecb662395b4429c648139053fb521f828af606b4d3dbaa14b5e77efe75928fe1dc127a2ffa8de3348b3c1856a429bf97e7e31c2e5bd66'),
          H('11839296a789a3bc0045c8a5fb42c7d1bd998f54449579b446817afbd17273e662c97ee72995ef42640c550b9013fad0761353c7086a272c24088be94769fd16650')),
}
SEEDS = {112: 15231, 192: 15231, 256: 15231, 384: 14820, 521: 14596}


def read_entries():
    entries = {}
    with open(os.path.join(HERE, 'strings.txt'), encoding='utf-8') as source:
        for line in source:
            line = line.rstrip('\n')
            if line and not line.startswith('#'):
                key, _, text = line.partition('\t')
                entries[int(key)] = text
    return entries


def curve(bits, entries):
    """p, a, n and G of a key profile."""
    if bits != 112:
        p, n, x, y = NIST[bits]
        return p, p - 3, n, (x, y)
    p, a, b, n = (H(entries[i]) for i in (15074, 15045, 14995, 15024))
    point = bytes.fromhex(entries[15105])
    x = int.from_bytes(point[1:], 'big')
    y = pow((x ** 3 + a * x + b) % p, (p + 1) // 4, p)
    if y % 2 != point[0] % 2:
        y = p - y
    return p, a, n, (x, y)


def multiply(k, point, p, a):
    result = None
    while k:
        if k & 1:
            result = add(result, point, p, a)
        point = add(point, point, p, a)
        k >>= 1
    return result


def add(P, Q, p, a):
    if P is None:
        return Q
    if Q is None:
        return P
    if P[0] == Q[0] and (P[1] + Q[1]) % p == 0:
        return None
    if P == Q:
        slope = (3 * P[0] * P[0] + a) * pow(2 * P[1], -1, p) % p
    else:
        slope = (Q[1] - P[1]) * pow(Q[0] - P[0], -1, p) % p
    x = (slope * slope - P[0] - Q[0]) % p
    return x, (slope * (P[0] - x) - P[1]) % p


def base32(data):
    """Base32Codec.EncodeBase32: A-Z2-7, five bits per character, low bits first."""
    out, buffer, bits = [], 0, 0
    for byte in data:
        buffer |= byte << bits
        bits += 8
        while bits >= 5:
            out.append(buffer & 31)
            buffer >>= 5
            bits -= 5
    if bits:
        out.append(buffer & 31)
    return ''.join(chr(65 + v) if v < 26 else chr(50 + v - 26) for v in out)


def signed_bytes(value):
    """BigInteger.ToByteArray(): big-endian two's complement, shortest form."""
    return value.to_bytes(value.bit_length() // 8 + 1, 'big')


def tag(bits, entries):
    """Base32 of r for the fixed k that ByteStreamRandom gives ECDsaSigner from the profile's seed."""
    p, a, n, g = curve(bits, entries)
    seed_text = entries[SEEDS[bits]]
    seed = int(seed_text, 16 if bits in (384, 521) else 10)
    stream = seed.to_bytes((seed.bit_length() + 7) // 8, 'big')
    size, position = (n.bit_length() + 7) // 8, 0
    while True:  # BigInteger(bitLength, random) until 0 < k < n
        chunk = bytearray(stream[position:position + size])
        position += size
        if len(chunk) < size:
            raise ValueError('seed of %d-bit profile too short' % bits)
        chunk[0] &= 255 >> (8 * size - n.bit_length())
        k = int.from_bytes(chunk, 'big')
        if 0 < k < n:
            break
    r = multiply(k, g, p, a)[0] % n
    return base32(signed_bytes(r))


def encode(text):
    data = text.encode('utf-8')
    length, prefix = len(data), bytearray()
    while length >= 0x80:
        prefix.append((length & 0x7F) | 0x80)
        length >>= 7
    prefix.append(length)
    return bytes(prefix) + data


def main():
    entries = read_entries()
    for key, text in entries.items():
        if text.startswith('@tag '):
            entries[key] = tag(int(text[5:]), entries)
    stream = bytearray()
    for position, key in sorted(((key ^ 15335) - 21, key) for key in entries):
        if position < len(stream):
            raise ValueError('entry %d overlaps the entry before it' % key)
        stream += b'\0' * (position - len(stream))
        stream += encode(entries[key])
    deflater = zlib.compressobj(9, zlib.DEFLATED, -15)
    with open(os.path.join(HERE, 'hMCU.bin'), 'wb') as target:
        target.write(deflater.compress(bytes(stream)) + deflater.flush())
    print('hMCU.bin: %d entries, %d bytes before deflating' % (len(entries), len(stream)))


if __name__ == '__main__':
    main()
