using System.Collections.Generic;
using UnityEngine;
using SimpleAI.Navigation;

/// <summary>
/// The map scene's path grid. On waking it hands its grid to MapSceneManager (for the object named
/// "PathGrid"), which lets the town start building the map; InitMapGrid then sizes the grid and
/// fills its layers from the current map's mask data.
/// </summary>
public class PathGridComponent : PathTerrainComponent
{
	PathGrid m_pathGrid;

	public PathGrid PathGrid { get { return m_pathGrid; } }

	void Awake()
	{
		m_pathGrid = new PathGrid();
		m_pathTerrain = m_pathGrid;
		if (gameObject.name == CameraFollow.PathGrid)
		{
			MapSceneManager.PathGrid = m_pathGrid;
		}
	}

	void OnDestroy()
	{
		if (MapSceneManager.PathGrid == m_pathGrid)
		{
			MapSceneManager.PathGrid = null;
		}
	}

	/// <summary>
	/// Lays the grid over the map picture (origin at its bottom-left corner, cells of
	/// MapSceneManager.GridWidth map pixels, in world units through the map's scale) and loads the mask: non-zero mask bytes are blocked cells, the
	/// trunk-road and cover bytes mark their layers, and non-zero safe-point bytes outside the
	/// safe mask are the safe area. The data is row by row: index = row * column + col.
	/// </summary>
	public void InitMapGrid()
	{
		Config.MapMaskBase data = MapSceneManager.MapData;
		if (data == null)
		{
			return;
		}
		transform.localPosition = new Vector3(0, -data.height, 0);
		int columns = data.column;
		int rows = data.row;
		m_pathGrid.Awake(transform.position, rows, columns, MapSceneManager.GridWidth * transform.lossyScale.x, false);

		HashSet<int> safeMasked = new HashSet<int>();
		if (data.safeMask != null)
		{
			foreach (Vector2 cell in data.safeMask)
			{
				safeMasked.Add((int)cell.y * columns + (int)cell.x);
			}
		}
		bool[,] solid = new bool[columns, rows];
		bool[,] trunkRoad = new bool[columns, rows];
		for (int row = 0; row < rows; row++)
		{
			for (int col = 0; col < columns; col++)
			{
				int index = row * columns + col;
				solid[col, row] = IsSet(data.mask, index);
				trunkRoad[col, row] = IsSet(data.trunkRoad, index);
				m_pathGrid.SetCover(index, IsSet(data.cover, index));
				if (IsSet(data.safept, index) && !safeMasked.Contains(index))
				{
					m_pathGrid.SetSafeArea(col, row);
				}
			}
		}
		m_pathGrid.SetSolidity(solid);
		m_pathGrid.SetTrunkRoad(trunkRoad);
	}

	static bool IsSet(byte[] layer, int index)
	{
		return layer != null && index < layer.Length && layer[index] != 0;
	}
}
