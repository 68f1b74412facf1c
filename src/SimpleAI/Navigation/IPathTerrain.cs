using System.Collections.Generic;
using UnityEngine;

namespace SimpleAI.Navigation
{
	/// <summary>
	/// The walkable terrain of a map: a grid of cells addressed by index or by (column, row) node,
	/// with world positions in the XY plane.
	/// </summary>
	public interface IPathTerrain : IPlanningWorld
	{
		int GetIndex(int column, int row);
		int GetCellIndex(Vector3 pos);
		int GetPathNodeIndex(Vector3 pos);
		int GetColumn(int index);
		int GetRow(int index);
		Vector2 GetNode(int index);
		Vector2 GetNode(Vector3 pos);
		Vector2 GetNeighbor(Vector2 node, PlayerAniConifg.directionStatus direction);
		Vector3 GetCellCenter(int index);
		Vector3 GetCellCenter(int column, int row);
		Vector3 GetPathNodePos(int index);
		Vector3 GetPathNodePos(int column, int row);
		Vector3 GetValidPathFloorPos(Vector3 pos);
		bool IsNodeBlocked(Vector3 pos);
		bool IsNodeCovered(int index);
		Rect GetRect(Vector2 center, int size);
		List<Vector2> GetAllPosByRect(Rect rect);
		Vector2 GetRectRandomWalkablePos(Rect rect);
		Vector2 GetRectRandomWalkablePos(Vector2 center, int distance);
		Vector2 GetRectRandomWalkablePos(Vector2 center, int distance, Vector2 fallback);
		Vector2 GetRectNearestPos(Vector2 from, Vector2 center, int distance);
		Vector2 GetDirectionPos(Vector2 from, int distance, Vector2 direction);
		void ComputePortalsForPathSmoothing(Vector3[] path, out Vector3[] left, out Vector3[] right);
	}
}
