/// <summary>
/// Turns bytes into text and back (Base32, Ascii85).
/// </summary>
internal interface ITextEncoder
{
	string Encode(byte[] data);

	byte[] Decode(string text);

	bool IsValidChar(char c);
}
