/*
 * Shows a map chest prompt in one label: a kill-count prompt while data.status is 1, otherwise a
 * countdown to data.end_time with the chest count, refreshed each second by InvokeRepeating until
 * a null or status-1 update cancels it.
 */
using UnityEngine;

public class ActivityMapChestInfoView : MonoBehaviour {

	public UILabel txtTitle;
	private int curEndTime;
	private int curBoxNum;

	private Vector3 originalTitlePos = Vector3.zero;
	private bool hasOriginalTitlePos;

	void Start()
	{
		if(!hasOriginalTitlePos)
		{
			originalTitlePos = txtTitle.transform.localPosition;
			hasOriginalTitlePos = true;
			UpdateInfo(null);
		}
	}

	public void UpdateInfo(NetProtocol.MapContendChestInfoResp data)
	{
		if(data == null)
		{
			txtTitle.text = string.Empty;
			if(IsInvoking("updateTimeInfo"))
			{
				CancelInvoke("updateTimeInfo");
			}
			return;
		}

		if(!hasOriginalTitlePos)
		{
			originalTitlePos = txtTitle.transform.localPosition;
			hasOriginalTitlePos = true;
		}
		if(data.status == 1)
		{
			// Remaining kills are parm2 minus parm1; for example, parm2 50 and parm1 30 shows 20.
			txtTitle.text = "再击杀[18c914]"+(data.parm2 - data.parm1)+"[-]只怪开启天降宝箱";
			txtTitle.transform.localPosition = originalTitlePos;
			if(IsInvoking("updateTimeInfo"))
			{
				CancelInvoke("updateTimeInfo");
			}
		}
		else
		{
			curEndTime = data.end_time;

			curBoxNum = data.parm1;
			
			txtTitle.transform.localPosition = originalTitlePos + Vector3.left * 10;

			// Called once directly so the text is filled before the first repeat a second later;
			// the IsInvoking check keeps a single repeating call.
			updateTimeInfo();
			if(!IsInvoking("updateTimeInfo"))
			{
				
				InvokeRepeating("updateTimeInfo",1f,1f);
			}
		}

	}


	void updateTimeInfo()
	{
		long showTime = curEndTime - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
		string boxNumTxt = curBoxNum <= 0 ? "[ff4444]" + curBoxNum + "[-]" : "[00ff00]" + curBoxNum + "[-]";
		// The countdown turns red at 60 seconds or less, and the chest count turns red at zero or
		// below.
		string timeTitleColor = showTime <= 60  ? "[ff4444]" : "[00ff00]";
		txtTitle.text = "【4倍经验："+timeTitleColor+ManagerTemplate<TimeManager>.instance.TimeFormatColonShort((int)showTime)+"[-]"+"】【宝箱数量："+boxNumTxt + "个"+"】";
	}

}
