/*
 * Asks ActivityManager to check the online reward status right after Start and then every 5
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeCounter : MonoBehaviour
{
	public long wingcounttime;

	public Dictionary<long, int> countdownDic = new Dictionary<long, int>();

	void Start()
	{
		InvokeRepeating("CheckOnlineRewardStatus", 0, 5.0f);
	}

    void CheckOnlineRewardStatus()
    {
        ManagerTemplate<ActivityManager>.instance.CheckOnlineGetRewardStatus();
    }

}
