namespace SimpleAI.Planning
{
	/// <summary>
	/// One planning node: a terrain cell index with the A* costs that reached it.
	/// </summary>
	public class Node
	{
		public int Index;
		/// <summary>Cost of the best known route from the start to this node.</summary>
		public float G;
		/// <summary>G plus the estimate from this node to the goal.</summary>
		public float F;
		public Node Parent;
		public bool Closed;

		public Node(int index)
		{
			Index = index;
		}
	}
}
