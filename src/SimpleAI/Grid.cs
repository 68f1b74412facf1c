using UnityEngine;

namespace SimpleAI
{
	/// <summary>
	/// A regular grid of square cells in the XY plane. Cells are indexed row by row from the origin
	/// (bottom-left corner): index = row * columns + column, so column grows along +x and row along +y.
	/// </summary>
	public class Grid
	{
		protected Vector3 m_origin;
		protected int m_numberOfRows;
		protected int m_numberOfColumns;
		protected float m_cellSize;

		public virtual void Awake(Vector3 origin, int numRows, int numCols, float cellSize, bool show)
		{
			m_origin = origin;
			m_numberOfRows = numRows;
			m_numberOfColumns = numCols;
			m_cellSize = cellSize;
		}

		/// <summary>
		/// Index of the cell holding pos, or -1 when pos lies outside the grid.
		/// </summary>
		public int GetCellIndex(Vector3 pos)
		{
			if (m_cellSize <= 0f)
				return -1;
			int column = Mathf.FloorToInt((pos.x - m_origin.x) / m_cellSize);
			int row = Mathf.FloorToInt((pos.y - m_origin.y) / m_cellSize);
			if (!IsInBounds(column, row))
				return -1;
			return row * m_numberOfColumns + column;
		}

		public int GetRow(int index)
		{
			if (m_numberOfColumns <= 0 || index < 0)
				return -1;
			return index / m_numberOfColumns;
		}

		public int GetColumn(int index)
		{
			if (m_numberOfColumns <= 0 || index < 0)
				return -1;
			return index % m_numberOfColumns;
		}

		public bool IsInBounds(int index)
		{
			return index >= 0 && index < m_numberOfRows * m_numberOfColumns;
		}

		public bool IsInBounds(int column, int row)
		{
			return column >= 0 && column < m_numberOfColumns && row >= 0 && row < m_numberOfRows;
		}

		/// <summary>
		/// The bottom-left corner of the cell.
		/// </summary>
		public Vector3 GetCellPosition(int index)
		{
			return m_origin + new Vector3(GetColumn(index) * m_cellSize, GetRow(index) * m_cellSize, 0f);
		}

		public Vector3 GetCellCenter(int index)
		{
			return GetCellPosition(index) + new Vector3(m_cellSize * 0.5f, m_cellSize * 0.5f, 0f);
		}
	}
}
