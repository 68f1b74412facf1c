/*
 * Movement helpers: ArrivalVelocity steers the current velocity toward a target in the x/y plane
 * and rescales it to the length from GetSpeed.
 */
using UnityEngine;

public class SpeedUtil
{
    public static Vector3 ArrivalVelocity(Vector3 seekPos, Vector3 position, Vector3 currentVelocity, int curSpeed)
    {
        Vector3 force = seekPos - position;
        force.z = 0;
        force.Normalize();
        //换算后的力
        Vector3 curForce = 25f * force;

        //得出速度
        Vector3 velocity = currentVelocity + curForce * Time.deltaTime;
        velocity.Normalize();
        velocity *= GetSpeed(curSpeed);
        return velocity;
    }

	//突击值
	public static float GetSpeed(int speed)
	{
        // Inverse of speed: 50 gives 2 and 100 gives 1, so speed must be nonzero.
        return 100.0f / speed;
	}

    //计算角色速度
    //需考虑个因素：
    //1. 突击值（每秒的位移量）
    //2. 突击值相同的情况下 到目的地的时间相同 且对象移动到目地地到对象自己移动到目的地距离一样 目的地到达时间也一样
	internal static float GetSpeed(float distance, int speed)
	{
        // Speed 100 gives ceil(2.4) = 3 and a result of 0.09375/3 = 0.03125.
        float times = Mathf.Ceil(speed * 0.024f);
        float arivalTime = 0.09375f / times;



        return arivalTime;
	}
}
