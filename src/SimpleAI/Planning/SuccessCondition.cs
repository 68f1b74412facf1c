/*
 * Abstract test that returns true or false for a given Node; subclasses define the rule.
 */
using UnityEngine;

namespace SimpleAI.Planning
{
	public abstract class SuccessCondition
	{
		public abstract bool Evaluate(Node currentNode);
	}
}
