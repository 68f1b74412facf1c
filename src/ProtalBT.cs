/*
 * NPC panel button that checks escort prerequisites for specific event ids, then posts NPC_PUSH_BT
 * with its eventID, which NPCMediator passes to NpcPanel.PushBT.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ProtalBT : MonoBehaviour {

	public int eventID;
	public UILabel text;
    
    void OnClick()
    {
		bool iskeyOpen = true;
		string openFaildContent = string.Empty;
		// 1020 needs the common escort function and remaining daily times, 1021 and 1022 only
		// their own functions; a failed check shows the matching tip key instead of sending.
		if (eventID == 1020)
		{
			iskeyOpen = PlayerManager.instance.CheckOwnFunction((int)OpenFunEnumDef.DailyEscortCommon);
			openFaildContent = "cantEscortCommon";
			if (iskeyOpen)
			{
				bool isDailyEscortCommonTimesEnough = EscortManager.instance.IsDailyEscortCommonTimesEnough;
				if (!isDailyEscortCommonTimesEnough)
				{
					iskeyOpen = isDailyEscortCommonTimesEnough;
					openFaildContent = "dailyEscortLessTimes_common";
				}
			}
		}
		else if (eventID == 1021)
		{
			iskeyOpen = PlayerManager.instance.CheckOwnFunction((int)OpenFunEnumDef.DailyEscortInfo);
			openFaildContent = "cantEscortInfo";
		}
		else if (eventID == 1022)
		{
			iskeyOpen = PlayerManager.instance.CheckOwnFunction((int)OpenFunEnumDef.DailyEscortTask);
			openFaildContent = "cantEscortTask";
		}
		else if (eventID == 10201)
		{
			UIManager.instance.CloseUIPanel("UI/Prefab/Npc/NpcPanel", true);
			EscortManager.instance.DailyEscortGuide(true);
		}
		
		if (iskeyOpen)
		{
			Facade.Instance.SendNotification("NPC_PUSH_BT", eventID);
		}
		else
		{
			TipsManager.ShowOTTip(openFaildContent);
		}
    }
}
