/// <summary>
/// A text codec for license strings.
/// </summary>
internal abstract class TextCodec
{
	public abstract string Encode(byte[] data);

	public abstract byte[] Decode(string text);

	public abstract bool IsValidChar(char c);
}
