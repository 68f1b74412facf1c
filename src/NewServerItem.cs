/*
 * Fills one row of the new-server list, and opens the server list when its name is clicked.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using PrireLin.Managers;
using System;

class NewServerItem: MonoBehaviour 
{
	public UILabel LabOpenServerTime;
	public UILabel LabServerName;
	public UILabel LabToDay;
	
	private ServerInfo _info;

	public void setServerInfo(ServerInfo info) 
	{
		_info = info;

		DateTime time = TimeManager.GetTime (info.open_time.ToString());
		DateTime currTime = ManagerTemplate<TimeManager>.instance.CurrentTime ();
		// Compares calendar dates only: a server opening tomorrow at any hour gives 1, and
		// yesterday gives -1. Status 5 with days 0 or more uses the key for that day count;
		// anything else uses the f1 key.
		int days = (time.Date - currTime.Date).Days;

		LabOpenServerTime.text = time.ToString ("MM/dd HH:mm");
		LabServerName.text = "[u]" + info.server_name;

		if (info.status == 5 && days > -1)
		{
			LabToDay.text = OTManager.instance.GetOT ("NEWSERVERITEM_DAY_" + days);
		} 
		else
		{
			LabToDay.text = OTManager.instance.GetOT ("NEWSERVERITEM_DAY_f1");
		}
	}

	public void OnServerNameClick()
	{
		Facade.Instance.SendNotification ("ACCOUNTLOGIN_SHOW_SERVER_LIST");
	}
}
