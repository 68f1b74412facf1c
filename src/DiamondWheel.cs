/*
 * Spins a pointer in a coroutine and stops it near an angle picked from the end index, then asks
 * RewardManager for the prize.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 钻石占到占卜 //转盘
/// </summary>
public class DiamondWheel : MonoBehaviour 
{
	public GameObject zhizhen;  //指针

	bool IsFinal = false;//是否最后一步
	bool IsRolling = true;
	bool SpeedUp=true;
	float m_speed;//转速
	float _TargetAngle =90;//目标角度
	int StopPos = -1; //停止位置
		
	public void StartWheel(int m_endIndex)
	{
		IsRolling = true;
		IsFinal = false;
		SpeedUp=true;
		m_speed = 20;
		StopPos = m_endIndex;
		// Index 2 gives 330 - 120 = 210 degrees.
		_TargetAngle = 330 - StopPos * 60;
		// Stops an earlier spin so only one coroutine rotates the pointer.
		this.StopAllCoroutines();
		StartCoroutine(Wheeling());
	}

	IEnumerator Wheeling()
	{

        MusicManager.instance.playWheelLuckyMusic();
		while (IsRolling)
		{
			zhizhen.transform.Rotate(-Vector3.forward * (IsFinal ? 4.5f : m_speed));
			if (!IsFinal)
			{
				// Speed rises 20 per second until it reaches 40, then falls 12 per second; below 6
				// the fixed 4.5-degree final crawl starts.
				m_speed += SpeedUp ? Time.deltaTime * 20 : Time.deltaTime * -12;
			}
			else
			{
				//大于一定范围停止
				if (Mathf.Abs(zhizhen.transform.eulerAngles.z - _TargetAngle) < 3)
				{	
					IsRolling = false;
				}
			}

			yield return new WaitForEndOfFrame();

			//判断并设置是否加速
			if (m_speed >= 40f&&SpeedUp)
			{
				SpeedUp=false;
			}
			else if (m_speed < 6f && SpeedUp == false)
			{
				IsFinal = true;
			}
		}

		//到达指定位置
		ManagerTemplate <RewardManager>.instance.GetQianZuanWheelingGoods();

	}

}
