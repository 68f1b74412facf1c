/*
 * Extends Grid with four per-cell boolean layers (solid, trunk road, cover and safe area), each
 * stored as a [column, row] array. Awake must run first: it calls the base setup and then
 * allocates every layer cleared to false, and until then the arrays are null. Cells are reached by
 * world position, flat cell index, or column and row, using the base class's GetCellIndex,
 * GetColumn and GetRow. Out-of-range queries differ: blocked and cover checks report true, while
 * the safe-area check reports false.
 */
using UnityEngine;

namespace SimpleAI
{
	public class SolidityGrid : Grid
	{
		/// <summary>
		/// Cell occupation specific information...
		/// </summary>
		bool[,] m_solidList;
		bool[,] m_trunkRoad;
		bool[,] m_coverList;
		bool[,] m_safeAreaList;

		public SolidityGrid()
		{
		}

		public override void Awake(Vector3 origin, int numRows, int numCols, float cellSize, bool show)
		{
			base.Awake(origin, numRows, numCols, cellSize, show);

			// Arrays are sized columns first, so every access indexes [column, row]; arrays passed
			// to SetSolidity or SetTrunkRoad must use this same layout.
			m_solidList = new bool[numCols, numRows];
			m_trunkRoad = new bool[numCols, numRows];
			m_coverList = new bool[numCols, numRows];
			m_safeAreaList = new bool[numCols, numRows];

			for (int column = 0; column < numCols; column++)
			{
				for (int row = 0; row < numRows; row++)
				{
					// Assume as unoccupied...
					m_solidList[column, row] = false;
					m_trunkRoad[column, row] = false;
					m_coverList[column, row] = false;
					m_safeAreaList[column, row] = false;
				}
			}
		}

		/// <summary>
		/// Clears all four layers in place without reallocating, using the base class's column and
		/// row counts.
		/// </summary>
		public void ResetGridInfo()
		{
			for( int column = 0; column < m_numberOfColumns ; ++column) {
				for(int row = 0; row < m_numberOfRows ; ++row) {
					m_solidList[column, row] = false;
					m_trunkRoad[column, row] = false;
					m_coverList[column, row] = false;
					m_safeAreaList[column, row] = false;
				}
			}
		}

		/// <summary>
		/// Clone gives the grid its own copy, so later edits to the caller's array do not reach the
		/// grid.
		/// </summary>
		public void SetSolidity( bool[,] solidityList )
		{
			m_solidList = (bool[,])solidityList.Clone();
		}

		public void SetTrunkRoad( bool[,] trunkRoadList ) {
			m_trunkRoad = (bool[,])trunkRoadList.Clone();
		}

		public void SetCover(int cellIndex, bool bCover)
		{
			if (!IsInBounds(cellIndex))
				return;

			int column = GetColumn(cellIndex);
			int row = GetRow(cellIndex);
			m_coverList[column, row] = bCover;
		}

		public void SetSolidity(int cellIndex, bool bSolid)
		{
			if (!IsInBounds(cellIndex))
				return;

			int column = GetColumn(cellIndex);
			int row = GetRow(cellIndex);
			m_solidList[column, row] = bSolid;
		}

		/// <summary>
		/// Unlike SetCover and SetSolidity, this performs no IsInBounds check before writing.
		/// </summary>
		public void SetTrunkRoad( int cellIndex, bool btrunk )
		{
			int column = GetColumn(cellIndex);
			int row = GetRow(cellIndex);
			m_trunkRoad[column, row] = btrunk;
		}

		/// <summary>
		/// Only ever marks a cell safe; cells are cleared again only through ResetGridInfo or
		/// Awake.
		/// </summary>
		public void SetSafeArea( int col, int row ) {
			m_safeAreaList[col,row] = true;
		}

		public void SetSolidity(Vector3 cellPos,
		                        bool bSolid)
		{
			int cellIndex = GetCellIndex(cellPos);
			SetSolidity(cellIndex, bSolid);
		}

		/// <summary>
		/// Determines whether gridcell at 'pos' has been blocked for movement...
		/// </summary>
		/// <returns><c>true</c> if is blocked the specified pos; otherwise, <c>false</c>.</returns>
		public bool IsBlocked(Vector3 pos)
		{
			// A position whose cell index falls outside the grid reports blocked.
			int cellIndex = GetCellIndex(pos);
			bool bInBounds = IsInBounds(cellIndex);
			if (!bInBounds)
				return true;
			
			int column = GetColumn(cellIndex);
			int row = GetRow(cellIndex);
			return (m_solidList[column, row]);
		}

		public bool IsBlocked( int index ) {
			int row = GetRow(index);
			int column = GetColumn(index);
			if( !IsInBounds(column, row) )
				return true;

			return m_solidList[column,row];
		}

		public bool IsBlocked(int col, int row)
		{
			return (m_solidList[col, row]);
		}			

		public	bool	IsTrunkRoad( Vector3 pos ) {
			int cellIndex = GetCellIndex(pos);
			int column = GetColumn(cellIndex);
			int row = GetRow(cellIndex);
			return m_trunkRoad[column, row];
		}

		public bool IsTrunkRoad(int index) {
			int row = GetRow(index);
			int column = GetColumn(index);
			return m_trunkRoad[column, row];
		}

		public bool IsTrunkRoad(int col, int row) {
			return m_trunkRoad[col, row];
		}			

		/// <summary>
		/// Determines whether the grid cell at (col, row) allows the characters to be in a covered state...
		/// </summary>
		/// <returns><c>true</c> if the specified cell is covered; otherwise, <c>false</c>.</returns>
		public bool IsCovered(int col, int row)
		{
			return (m_coverList[col, row]);
		}

		public bool IsInSafeArea(int index)
		{
			int row = GetRow(index);
			int column = GetColumn(index);
			if (!IsInBounds(column, row))
				return false;

			return IsInSafeArea(column, row);
		}	

		/// <summary>
		/// Bounds are checked against the array lengths, so a col or row at or beyond the grid size
		/// yields false rather than an exception.
		/// </summary>
		public bool IsInSafeArea(int col, int row)
		{
			return m_safeAreaList.GetLength(0) > col && 
				m_safeAreaList.GetLength(1) > row && 
				m_safeAreaList[col, row];
		}	

		/// <summary>
		/// An out-of-bounds index reports covered (true), the opposite of IsInSafeArea's false for
		/// the same case.
		/// </summary>
		public bool IsCovered( int index  ) {
			int row = GetRow(index);
			int column = GetColumn(index);
			if( !IsInBounds(column, row) )
				return true;
			
			return m_coverList[column,row];
		}
	}
}
