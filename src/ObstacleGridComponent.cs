using UnityEngine;

/// <summary>
/// Blocks and frees single cells of the path grid on the same object at run time (e.g. the
/// barriers of a camp battle).
/// </summary>
public class ObstacleGridComponent : MonoBehaviour
{
	public void setDynamicBlock(int x, int y, bool isBlock)
	{
		PathGridComponent pathGrid = GetComponent<PathGridComponent>();
		if (pathGrid == null || pathGrid.PathGrid == null)
		{
			return;
		}
		int index = pathGrid.PathGrid.GetIndex(x, y);
		pathGrid.PathGrid.SetSolidity(index, isBlock);
	}
}
