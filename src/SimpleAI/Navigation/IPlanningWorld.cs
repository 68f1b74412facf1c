namespace SimpleAI.Navigation
{
	/// <summary>
	/// What the planner asks of the world it plans in: whether a planning node can be entered.
	/// </summary>
	public interface IPlanningWorld
	{
		bool IsNodeBlocked(int index);
	}
}
