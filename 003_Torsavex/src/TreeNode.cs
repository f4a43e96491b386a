/// <summary>
/// Node carrying a ushort key, a red flag, and left and right child links.
/// </summary>
internal sealed class TreeNode
{
	internal bool IsRed;

	internal ushort Key;

	internal TreeNode Left;

	internal TreeNode Right;
}
