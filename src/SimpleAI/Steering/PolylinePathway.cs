using UnityEngine;

namespace SimpleAI.Steering
{
	/// <summary>
	/// A path as a polyline: the first pointCount of the given points, in order.
	/// </summary>
	public class PolylinePathway
	{
		Vector3[] m_points;

		public PolylinePathway(int pointCount, Vector3[] points)
		{
			m_points = new Vector3[pointCount];
			System.Array.Copy(points, m_points, pointCount);
		}

		public Vector3[] Points { get { return m_points; } }

		public int PointCount { get { return m_points.Length; } }
	}
}
