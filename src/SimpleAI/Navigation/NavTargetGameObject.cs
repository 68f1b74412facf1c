/*
 * Navigation target that follows a game object: each query reads the object's current position and
 * has the path terrain turn it into a valid floor position.
 */
using UnityEngine;
using SimpleAI.Navigation;

namespace SimpleAI.Navigation
{
	public class NavTargetGameObject : INavTarget
	{
		GameObject m_targetGameObject;
		IPathTerrain m_pathTerrain;
		public NavTargetGameObject (GameObject targetGameObject, IPathTerrain pathTerrain)
		{
			m_targetGameObject = targetGameObject;
			m_pathTerrain = pathTerrain;
		}
		
		public Vector3 GetNavTargetPosition ()
		{
			return m_pathTerrain.GetValidPathFloorPos (m_targetGameObject.transform.position);
		}
	}
}
