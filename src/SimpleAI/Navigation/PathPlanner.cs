namespace SimpleAI.Navigation
{
	/// <summary>
	/// The planner a navigating agent uses: A* over its path terrain.
	/// </summary>
	public class PathPlanner : AStarPlanner
	{
	}
}
