/// <summary>
/// Holds references to a tree's root node and its sentinel node.
/// </summary>
internal sealed class Tree
{
	internal TreeNode Root;

	internal TreeNode Sentinel;
}
