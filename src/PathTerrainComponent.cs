/*
 * Abstract Unity component that exposes a path terrain, which subclasses set through the protected
 * field.
 */
using UnityEngine;
using SimpleAI.Navigation;

public abstract class PathTerrainComponent : MonoBehaviour
{
	protected IPathTerrain m_pathTerrain;
	public IPathTerrain PathTerrain { get { return m_pathTerrain; } }
}
