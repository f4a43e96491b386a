using System.Collections.Generic;

static class RunLengthEncoder
{
	/// <summary>
	/// Compresses the given byte array by counting the number of times the same byte occurs repetitively.
	/// </summary>
	/// <param name="input">The array of bytes to compress.</param>
	/// <returns>An array of compressed bytes.</returns>
	public static byte[] Encode(byte[] input)
	{
		var output = new List<byte>();
		
		for (int i = 0; i < input.Length;) {
			byte count;
			for (count = 1; count < 255 && i + 1 < input.Length; i++, count++) {
				if (input[i] != input[i + 1])
					break;
			}
			
			output.Add(count);
			output.Add(input[i]);
			i++;
		}
		
		return output.ToArray();
	}

	/// <summary>
	/// Expands the pairs of count and byte that <see cref="Encode"/> writes.
	/// </summary>
	public static byte[] Decode(byte[] input)
	{
		var output = new List<byte>();

		for (int i = 0; i + 1 < input.Length; i += 2) {
			for (int count = 0; count < input[i]; count++)
				output.Add(input[i + 1]);
		}

		return output.ToArray();
	}
}
