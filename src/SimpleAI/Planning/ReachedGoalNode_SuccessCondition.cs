/*
 * Planning success test that holds only when the node given to Evaluate equals, by ==, the goal
 * Node stored by Awake.
 */
using UnityEngine;

namespace SimpleAI.Planning
{
	public class ReachedGoalNode_SuccessCondition : SuccessCondition {
		
		
		Node m_goalNode;

		public ReachedGoalNode_SuccessCondition () {
		}

		public void Awake( Node goalNode ) {
			m_goalNode = goalNode;
		}

		public override bool Evaluate( Node currentNode ) {
			if (m_goalNode == currentNode) {
				return true;
			}
			return false;
		}
	}
}
