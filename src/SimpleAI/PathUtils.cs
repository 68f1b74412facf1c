using UnityEngine;

namespace SimpleAI
{
	public static class PathUtils
	{

		public static bool AreVertsTheSame(Vector3 v1, Vector3 v2)
		{
			// Squared distance under about 1e-6, so points within about 0.001 units match.
			return (v1 - v2).sqrMagnitude < 1.0000001e-06f;
		}

		/// <summary>
		/// Radians on the XZ plane, 0 to 2π, clockwise seen from above: dir1 forward, dir2 right
		/// gives π/2; dir2 left gives 3π/2.
		/// </summary>
		public static float CalcClockwiseAngle(Vector3 dir1, Vector3 dir2)
		{
			dir1.y = 0f;
			dir2.y = 0f;
			dir1.Normalize();			// Vec A to B
			dir2.Normalize();			// Vec B to C 
			
			// In Unity's left-handed axes this points to the left of dir1.
			Vector3 left = Vector3.Cross(dir1, Vector3.up);
			left.Normalize();
			float dotP = Vector3.Dot(dir2, left);
			
			float angle = 0f;			// The angle lies in the left or right side of the player.
			float dot = Vector3.Dot(dir1, dir2);
			
			if (dotP > 0.0f) 			// The point C is on the left of AB.
				angle = (2 * Mathf.PI) - Mathf.Acos(dot);
			else
				angle = Mathf.Acos(dot);
			
			return angle;
		}

	}
}
