using UnityEngine;

namespace SimpleAI.Navigation
{
	/// <summary>
	/// Something to navigate to: a fixed point or a moving object.
	/// </summary>
	public interface INavTarget
	{
		Vector3 GetNavTargetPosition();
	}
}
