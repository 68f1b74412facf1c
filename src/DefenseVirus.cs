/*
 * Reports the client's frame rate to the server. Update counts frames, and the PlayFun loop that
 * PlayGo starts once resets the count, waits ten seconds, then divides by the elapsed server
 * seconds. Clear stops the loop so that PlayGo can start it again.
 */
using UnityEngine;
using System.Collections;
using NetProtocol;
using System;


public class DefenseVirus : MonoBehaviour
{
	long mCount = 0;
	long mCurShowCount = 0;
	public static DefenseVirus In;
	bool nIsStart=false;

	void Start () 
	{
		if (In == null)
		{
			In = this;
		}
	}
	public void Clear()
	{
		nIsStart = false;
		StopAllCoroutines();
	}

	public void PlayGo(params System.Object[] args)
	{
		if (nIsStart == false)
		{
			nIsStart = true;
			StopAllCoroutines();
			StartCoroutine(PlayFun());
		}

	}

	IEnumerator PlayFun()
	{
		while (true)
		{
			mCount = 0;
			long lastTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();

			yield return new WaitForSeconds(10);

			long timeDp = ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - lastTime;
			// Skips the report when no server second has passed, which avoids dividing by zero;
			// 600 frames over 10 seconds sends 60.
			if (timeDp > 0)
			{
				ClientFpsReq cfr = new ClientFpsReq();
				mCurShowCount = mCount/timeDp;
				cfr.fps = (int)mCurShowCount;
				PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.CLIENT_FPS_REQ, cfr);
			}
			yield return 0;
		}
	}

	void Update () 
	{
		mCount++;
	}
}
