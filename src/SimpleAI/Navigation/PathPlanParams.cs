using UnityEngine;

namespace SimpleAI.Navigation
{
	/// <summary>
	/// One path request: where it starts, what it goes to, and how often to plan again.
	/// </summary>
	public class PathPlanParams
	{
		Vector3 m_startPos;
		INavTarget m_goal;
		float m_replanInterval;

		public PathPlanParams(Vector3 startPos, INavTarget goal, float replanInterval)
		{
			m_startPos = startPos;
			m_goal = goal;
			m_replanInterval = replanInterval;
		}

		public Vector3 StartPos { get { return m_startPos; } }

		/// <summary>
		/// Read from the target each time, so a moving target is followed.
		/// </summary>
		public Vector3 GoalPos { get { return m_goal.GetNavTargetPosition(); } }
	}
}
