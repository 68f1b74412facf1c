using System.Collections.Generic;
using UnityEngine;

namespace SimpleAI.Navigation
{
	/// <summary>
	/// The map's walkability grid: the solidity, cover and safe-area layers of SolidityGrid, read
	/// as a path terrain. A node is (column, row); a blocked or off-grid node cannot be entered.
	/// </summary>
	public class PathGrid : SolidityGrid, IPathTerrain
	{
		public int GetIndex(int column, int row)
		{
			if (!IsInBounds(column, row))
				return -1;
			return row * m_numberOfColumns + column;
		}

		public int GetPathNodeIndex(Vector3 pos)
		{
			return GetCellIndex(pos);
		}

		public Vector2 GetNode(int index)
		{
			return new Vector2(GetColumn(index), GetRow(index));
		}

		/// <summary>
		/// The (column, row) under pos; positions off the grid give nodes outside the bounds.
		/// </summary>
		public Vector2 GetNode(Vector3 pos)
		{
			if (m_cellSize <= 0f)
				return new Vector2(-1f, -1f);
			return new Vector2(Mathf.FloorToInt((pos.x - m_origin.x) / m_cellSize),
				Mathf.FloorToInt((pos.y - m_origin.y) / m_cellSize));
		}

		public Vector2 GetNeighbor(Vector2 node, PlayerAniConifg.directionStatus direction)
		{
			return node + DirectorUtil.GetDirection(direction);
		}

		public Vector3 GetCellCenter(int column, int row)
		{
			return m_origin + new Vector3((column + 0.5f) * m_cellSize, (row + 0.5f) * m_cellSize, 0f);
		}

		public Vector3 GetPathNodePos(int index)
		{
			return GetCellCenter(index);
		}

		public Vector3 GetPathNodePos(int column, int row)
		{
			return GetCellCenter(column, row);
		}

		/// <summary>
		/// pos moved onto the grid's floor: clamped inside the grid, on the grid's plane.
		/// </summary>
		public Vector3 GetValidPathFloorPos(Vector3 pos)
		{
			float inset = m_cellSize * 0.01f;
			float maxX = m_origin.x + m_numberOfColumns * m_cellSize - inset;
			float maxY = m_origin.y + m_numberOfRows * m_cellSize - inset;
			return new Vector3(Mathf.Clamp(pos.x, m_origin.x, maxX), Mathf.Clamp(pos.y, m_origin.y, maxY), m_origin.z);
		}

		public bool IsNodeBlocked(int index)
		{
			return IsBlocked(index);
		}

		public bool IsNodeBlocked(Vector3 pos)
		{
			return IsBlocked(pos);
		}

		public bool IsNodeBlocked(Vector2 node)
		{
			int column = (int)node.x;
			int row = (int)node.y;
			if (!IsInBounds(column, row))
				return true;
			return IsBlocked(column, row);
		}

		public bool IsNodeCovered(int index)
		{
			return IsCovered(index);
		}

		/// <summary>
		/// The box of nodes less than size steps from center (size 3 gives center ±2, so the node
		/// GetDirectionPos puts 2 steps in front of an NPC is inside), for Rect.Contains.
		/// </summary>
		public Rect GetRect(Vector2 center, int size)
		{
			int reach = size - 1;
			return new Rect(center.x - reach, center.y - reach, 2 * reach + 1, 2 * reach + 1);
		}

		/// <summary>
		/// Every node of the grid inside rect, edges included, walkable or not.
		/// </summary>
		public List<Vector2> GetAllPosByRect(Rect rect)
		{
			List<Vector2> list = new List<Vector2>();
			int minX = Mathf.Max(0, Mathf.CeilToInt(rect.xMin));
			int maxX = Mathf.Min(m_numberOfColumns - 1, Mathf.FloorToInt(rect.xMax));
			int minY = Mathf.Max(0, Mathf.CeilToInt(rect.yMin));
			int maxY = Mathf.Min(m_numberOfRows - 1, Mathf.FloorToInt(rect.yMax));
			for (int y = minY; y <= maxY; y++)
			{
				for (int x = minX; x <= maxX; x++)
				{
					list.Add(new Vector2(x, y));
				}
			}
			return list;
		}

		/// <summary>
		/// A random walkable node inside rect, or the rect's centre when none is walkable.
		/// </summary>
		public Vector2 GetRectRandomWalkablePos(Rect rect)
		{
			return RandomWalkable(GetAllPosByRect(rect), rect.center);
		}

		public Vector2 GetRectRandomWalkablePos(Vector2 center, int distance)
		{
			return GetRectRandomWalkablePos(center, distance, center);
		}

		/// <summary>
		/// A random walkable node at most distance nodes from center on each axis, or fallback.
		/// </summary>
		public Vector2 GetRectRandomWalkablePos(Vector2 center, int distance, Vector2 fallback)
		{
			Rect rect = new Rect(center.x - distance, center.y - distance, distance * 2, distance * 2);
			return RandomWalkable(GetAllPosByRect(rect), fallback);
		}

		/// <summary>
		/// Of the walkable nodes at most distance from center on each axis, the nearest to from;
		/// center when none is walkable.
		/// </summary>
		public Vector2 GetRectNearestPos(Vector2 from, Vector2 center, int distance)
		{
			Rect rect = new Rect(center.x - distance, center.y - distance, distance * 2, distance * 2);
			Vector2 best = center;
			float bestDistance = float.MaxValue;
			foreach (Vector2 node in GetAllPosByRect(rect))
			{
				if (IsNodeBlocked(node))
					continue;
				float d = (node - from).sqrMagnitude;
				if (d < bestDistance)
				{
					bestDistance = d;
					best = node;
				}
			}
			return best;
		}

		/// <summary>
		/// The node distance steps from 'from' along direction; nearer steps when that one is not
		/// walkable, and 'from' itself when none is.
		/// </summary>
		public Vector2 GetDirectionPos(Vector2 from, int distance, Vector2 direction)
		{
			for (int step = distance; step >= 1; step--)
			{
				Vector2 node = from + direction * step;
				node = new Vector2(Mathf.Round(node.x), Mathf.Round(node.y));
				if (!IsNodeBlocked(node))
					return node;
			}
			return from;
		}

		/// <summary>
		/// The portals a funnel walks through along path: first the start point, then for each step
		/// the boundary shared by the two cells (an edge for a straight step, a corner for a
		/// diagonal one), then the goal. left and right are seen in the direction of travel.
		/// </summary>
		public void ComputePortalsForPathSmoothing(Vector3[] path, out Vector3[] left, out Vector3[] right)
		{
			if (path == null || path.Length == 0)
			{
				left = new Vector3[0];
				right = new Vector3[0];
				return;
			}
			left = new Vector3[path.Length + 1];
			right = new Vector3[path.Length + 1];
			left[0] = right[0] = path[0];
			for (int i = 0; i + 1 < path.Length; i++)
			{
				Vector2 a = GetNode(path[i]);
				Vector2 b = GetNode(path[i + 1]);
				Vector3 p1, p2;
				PortalBetween(a, b, out p1, out p2);
				Vector3 travel = path[i + 1] - path[i];
				Vector3 mid = (p1 + p2) * 0.5f;
				// A positive z cross means p1 lies to the left of the direction of travel.
				float side = travel.x * (p1.y - mid.y) - travel.y * (p1.x - mid.x);
				left[i + 1] = side >= 0f ? p1 : p2;
				right[i + 1] = side >= 0f ? p2 : p1;
			}
			left[path.Length] = right[path.Length] = path[path.Length - 1];
		}

		void PortalBetween(Vector2 a, Vector2 b, out Vector3 p1, out Vector3 p2)
		{
			int dx = (int)(b.x - a.x);
			int dy = (int)(b.y - a.y);
			Vector3 corner = m_origin + new Vector3(a.x * m_cellSize, a.y * m_cellSize, 0f);
			if (dx != 0 && dy == 0 && Mathf.Abs(dx) == 1)
			{
				float x = dx > 0 ? m_cellSize : 0f;
				p1 = corner + new Vector3(x, 0f, 0f);
				p2 = corner + new Vector3(x, m_cellSize, 0f);
			}
			else if (dy != 0 && dx == 0 && Mathf.Abs(dy) == 1)
			{
				float y = dy > 0 ? m_cellSize : 0f;
				p1 = corner + new Vector3(0f, y, 0f);
				p2 = corner + new Vector3(m_cellSize, y, 0f);
			}
			else if (Mathf.Abs(dx) == 1 && Mathf.Abs(dy) == 1)
			{
				p1 = p2 = corner + new Vector3(dx > 0 ? m_cellSize : 0f, dy > 0 ? m_cellSize : 0f, 0f);
			}
			else
			{
				// Same cell, or cells that do not touch: the midpoint of their centres.
				p1 = p2 = (GetCellCenter((int)a.x, (int)a.y) + GetCellCenter((int)b.x, (int)b.y)) * 0.5f;
			}
		}

		Vector2 RandomWalkable(List<Vector2> nodes, Vector2 fallback)
		{
			for (int i = nodes.Count - 1; i >= 0; i--)
			{
				if (IsNodeBlocked(nodes[i]))
					nodes.RemoveAt(i);
			}
			if (nodes.Count == 0)
				return fallback;
			return nodes[Random.Range(0, nodes.Count)];
		}
	}
}
