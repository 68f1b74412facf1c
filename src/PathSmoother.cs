using System.Collections.Generic;
using SimpleAI.Navigation;
using UnityEngine;

/// <summary>
/// Turns a planned cell-by-cell path into fewer, straighter legs.
/// </summary>
public static class PathSmoother
{
	/// <summary>
	/// When every point of path lies within one movement step (speed) of the straight line from
	/// start to goal, the path is that line: {start, goal}. Otherwise null: the planner had to
	/// bend around something, and the caller smooths corners instead.
	/// </summary>
	public static Vector3[] SimpleSmooth(Vector3[] path, Vector3 start, Vector3 goal, float speed)
	{
		if (path == null || path.Length == 0)
			return null;
		for (int i = 0; i < path.Length; i++)
		{
			if (DistanceToSegment(path[i], start, goal) > speed)
				return null;
		}
		return new Vector3[] { start, goal };
	}

	/// <summary>
	/// Keeps only the corners the path needs: from each kept point it goes straight to the
	/// farthest later point that it can reach without touching a blocked cell of the terrain.
	/// The result starts at start and ends at goal.
	/// </summary>
	public static Vector3[] ConerSmooth(Vector3[] path, Vector3 start, Vector3 goal, IPathTerrain terrain)
	{
		List<Vector3> points = new List<Vector3>();
		points.Add(start);
		if (path != null)
		{
			for (int i = 1; i + 1 < path.Length; i++)
				points.Add(path[i]);
		}
		points.Add(goal);

		List<Vector3> result = new List<Vector3>();
		result.Add(points[0]);
		int anchor = 0;
		while (anchor < points.Count - 1)
		{
			int next = anchor + 1;
			for (int j = points.Count - 1; j > anchor + 1; j--)
			{
				if (IsSegmentClear(points[anchor], points[j], terrain))
				{
					next = j;
					break;
				}
			}
			result.Add(points[next]);
			anchor = next;
		}
		return result.ToArray();
	}

	static float DistanceToSegment(Vector3 p, Vector3 a, Vector3 b)
	{
		Vector3 ab = b - a;
		float lengthSq = ab.sqrMagnitude;
		if (lengthSq <= 0f)
			return Vector3.Distance(p, a);
		float t = Mathf.Clamp01(Vector3.Dot(p - a, ab) / lengthSq);
		return Vector3.Distance(p, a + ab * t);
	}

	/// <summary>
	/// True when no cell the segment a-b passes through or touches is blocked. The segment is
	/// walked column by column in grid units; within each column every row it spans is checked.
	/// </summary>
	static bool IsSegmentClear(Vector3 a, Vector3 b, IPathTerrain terrain)
	{
		Vector3 origin = terrain.GetCellCenter(0, 0);
		float cellSize = terrain.GetCellCenter(1, 0).x - origin.x;
		if (cellSize <= 0f)
			return false;
		origin -= new Vector3(cellSize * 0.5f, cellSize * 0.5f, 0f);

		float ax = (a.x - origin.x) / cellSize, ay = (a.y - origin.y) / cellSize;
		float bx = (b.x - origin.x) / cellSize, by = (b.y - origin.y) / cellSize;
		if (ax > bx)
		{
			float t = ax; ax = bx; bx = t;
			t = ay; ay = by; by = t;
		}
		// A segment that only touches a cell's edge or corner counts as passing through it, so a
		// diagonal leg never cuts the corner of a blocked cell.
		const float touch = 1e-4f;
		int firstColumn = Mathf.FloorToInt(ax - touch);
		int lastColumn = Mathf.FloorToInt(bx + touch);
		for (int column = firstColumn; column <= lastColumn; column++)
		{
			float y0 = ay, y1 = by;
			if (bx > ax)
			{
				y0 = YAt(ax, ay, bx, by, Mathf.Clamp(column, ax, bx));
				y1 = YAt(ax, ay, bx, by, Mathf.Clamp(column + 1, ax, bx));
			}
			int firstRow = Mathf.FloorToInt(Mathf.Min(y0, y1) - touch);
			int lastRow = Mathf.FloorToInt(Mathf.Max(y0, y1) + touch);
			for (int row = firstRow; row <= lastRow; row++)
			{
				if (terrain.IsNodeBlocked(terrain.GetIndex(column, row)))
					return false;
			}
		}
		return true;
	}

	static float YAt(float ax, float ay, float bx, float by, float x)
	{
		return ay + (by - ay) * (x - ax) / (bx - ax);
	}
}
