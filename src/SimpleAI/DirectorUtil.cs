/*
 * Translates a PlayerAniConifg.directionStatus compass value into a direction vector through two
 * parallel lookup chains over fixed static tables. GetVector3 returns a Vector3 in the x/y plane
 * with z zero, and GetDirection returns a Vector2. The two tables differ on diagonals: the Vector3
 * ones are roughly unit length, while the Vector2 ones have both components at one. Neither method
 * needs setup or keeps state between calls.
 */
using UnityEngine;

namespace SimpleAI
{
	public class DirectorUtil
	{

        /// <summary>
        /// Vector3 table: diagonals use 0.7 per axis, so their length is about 0.99 (sqrt(0.49 +
        /// 0.49)), close to the 1.0 of the straight directions.
        /// </summary>
        static Vector3 VecNorth		= new Vector3( 0f, 1f, 0f);
        static Vector3 VecNorthEast	= new Vector3( 0.7f, 0.7f, 0f);
        static Vector3 VecEast		= new Vector3( 1f, 0f, 0f);
        static Vector3 VecSouthEast	= new Vector3( 0.7f, -0.7f, 0f);
        static Vector3 VecSouth		= new Vector3( 0f, -1f, 0f);
        static Vector3 VecSouthWest	= new Vector3( -0.7f, -0.7f, 0f);
        static Vector3 VecWest		= new Vector3( -1f, 0f, 0f);
        static Vector3 VecNorthWest	= new Vector3( -0.7f, 0.7f, 0f);

        /// <summary>
        /// Vector2 table: diagonals are not normalised, so NORTHEAST (1, 1) has length about 1.414,
        /// against 1.0 for EAST.
        /// </summary>
        static Vector2 Vec2North	= new Vector2(0f, 1f);
        static Vector2 Vec2NorthEast= new Vector2(1f, 1f);
        static Vector2 Vec2East		= new Vector2(1f, 0f);
        static Vector2 Vec2SouthEast= new Vector2(1f, -1f);
        static Vector2 Vec2South	= new Vector2(0f, -1f);
        static Vector2 Vec2SouthWest= new Vector2(-1f, -1f);
        static Vector2 Vec2West		= new Vector2(-1f, 0f);
        static Vector2 Vec2NorthWest= new Vector2(-1f, 1f);

        /// <summary>
        /// Any directionStatus value other than the eight compass points falls through every branch
        /// and returns Vector3.zero.
        /// </summary>
        public static Vector3 GetVector3( PlayerAniConifg.directionStatus dStatus ) {
            Vector3 vec = Vector3.zero;
            if( dStatus == PlayerAniConifg.directionStatus.NORTH ) {
                vec = VecNorth;
            } else if( dStatus == PlayerAniConifg.directionStatus.NORTHEAST ) {
                vec = VecNorthEast;
            } else if( dStatus == PlayerAniConifg.directionStatus.EAST ) {
                vec = VecEast;
            } else if( dStatus == PlayerAniConifg.directionStatus.SOUTHEAST ) {
                vec = VecSouthEast;
            } else if( dStatus == PlayerAniConifg.directionStatus.SOUTH ) {
                vec = VecSouth;
            } else if( dStatus == PlayerAniConifg.directionStatus.SOUTHWEST ) {
                vec = VecSouthWest;
            } else if( dStatus == PlayerAniConifg.directionStatus.WEST ) {
                vec = VecWest;
            } else if( dStatus == PlayerAniConifg.directionStatus.NORTHWEST ) {
                vec = VecNorthWest;
            }

            return vec;
        }

        /// <summary>
        /// Same mapping as GetVector3 but drawn from the Vector2 table, again giving Vector2.zero
        /// for a value that matches no branch; for example SOUTHWEST returns (-1, -1).
        /// </summary>
        public static Vector2 GetDirection( PlayerAniConifg.directionStatus dStatus ) {
            Vector2 vec = Vector2.zero;
            if( dStatus == PlayerAniConifg.directionStatus.NORTH ) {
                vec = Vec2North;
            } else if( dStatus == PlayerAniConifg.directionStatus.NORTHEAST ) {
                vec = Vec2NorthEast;
            } else if( dStatus == PlayerAniConifg.directionStatus.EAST ) {
                vec = Vec2East;
            } else if( dStatus == PlayerAniConifg.directionStatus.SOUTHEAST ) {
                vec = Vec2SouthEast;
            } else if( dStatus == PlayerAniConifg.directionStatus.SOUTH ) {
                vec = Vec2South;
            } else if( dStatus == PlayerAniConifg.directionStatus.SOUTHWEST ) {
                vec = Vec2SouthWest;
            } else if( dStatus == PlayerAniConifg.directionStatus.WEST ) {
                vec = Vec2West;
            } else if( dStatus == PlayerAniConifg.directionStatus.NORTHWEST ) {
                vec = Vec2NorthWest;
            }
            
            return vec;
        }

	}
}
