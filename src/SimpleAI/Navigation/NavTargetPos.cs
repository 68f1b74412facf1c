/*
 * Navigation target fixed at a construction-time position, which each query passes through the
 * path terrain to get a valid floor position.
 */
using UnityEngine;
using SimpleAI.Navigation;

namespace SimpleAI.Navigation
{
	public class NavTargetPos : INavTarget
	{
		Vector3 m_targetPos;
		IPathTerrain m_pathTerrain;
		public NavTargetPos (Vector3 targetPos, IPathTerrain pathTerrain)
		{
			m_targetPos = targetPos;
			m_pathTerrain = pathTerrain;
		}
		
		public Vector3 GetNavTargetPosition ()
		{
			return m_pathTerrain.GetValidPathFloorPos (m_targetPos);
		}
	}
}
