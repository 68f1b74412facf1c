/*
 * Builds the NPC dialogue panel from the current NPC template: description, name, half portrait
 * and buttons for the NPC's open functions and its tasks. On enable setPanel clears every button,
 * fills one per usable function, then one per task flagged for an NPC button. ProtalBT clicks come
 * back through PushBT to open the matching panel or task dialog. The panel closes itself when a
 * new scene is entered.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using Config;
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;

public class NpcPanel : Panel
{
	public ProtalBT[] PanelType = new ProtalBT[4];
	public UILabel DecUI;
	public GameObject posObject;
	public GameObject oldObject;
	public UILabel txtNpcName;
	public TextureAssetLoader imgNpcHalf;

	private List<TaskInfo> taskInfos = null;
	/// <summary>
	/// Task buttons take event ids from this base upward, one per task index; PushBT subtracts the
	/// base to find the task again.
	/// </summary>
	private int taskBaseEventID = 1000000;
	private int maxTaskEvenID = 0;
	/// <summary>
	/// Buttons filled in the current build; a count of 1 moves the single button to posObject's
	/// position.
	/// </summary>
	private int mMaxBt;

	#region 控件狡珊
	public void ClosePlane()
	{
		UIManager.instance.CloseUIPanel("UI/Prefab/Npc/NpcPanel", true);
	}

	public void clearEvent()
	{
		SetDec(string.Empty);
		mMaxBt = 0;
		for (int i = 0; i < PanelType.Length; ++i)
		{
			// eventID 0 marks a free slot for setBT(int, string) to fill.
			PanelType[i].eventID = 0;
			PanelType[i].gameObject.SetActive(false);
		}
		ResetPosBT();
	}
	#endregion
    #region NPC繦乩萸嶽
    public void PushBT(int evenID,NpcFunction nf = null)
    {
		NpcManager.instance.curEventId = evenID;
		// Example: with the base at 1000000, id 1000002 shows the dialog for taskInfos[2].
		if (evenID >= taskBaseEventID && evenID <= maxTaskEvenID)
		{
			Facade.Instance.SendNotification("SHOW_TASK_DIALOG", taskInfos[evenID - taskBaseEventID]);
			return;
		}
        // Other ids are mapped by NpcManager to a panel path, which opens with the function's
        // extra data and then receives the event id through UpdateData.
        string str = NpcManager.instance.getUIString(evenID);
        NpcManager.instance.CurPlaneName = str;
        //if meet some extra content for open plane, set it.
        string extraContent= string.Empty;
        if(nf != null )
        {
            extraContent = nf.extra.ToString();
        }
        UIManager.instance.ShowUIPanel(str, true, extraContent);
        Panel panel = UIManager.instance.getPanel(str);
        if (panel)
        {
            panel.UpdateData(evenID);
        }
    }
	#endregion
	#region Unity 趨數
	protected override void _Init()
	{
		base._Init();
		EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", _OnEnteredScene);
	}

	protected override void _OnDisable()
	{
		base._OnDisable();
		EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", _OnEnteredScene);
	}
	void _OnEnteredScene(params object[] args)
	{
		ClosePlane();
	}

	protected override void _OnEnable()
	{
		setPanel(NpcManager.instance.getNpcTemplate());
	}
	#endregion
	private void setPanel(Config.NpcTemplate te)
	{
		if (te == null)
			return;
		clearEvent();
		SetDec(te.decription);
		for (int i = 0; i < te.npcFunction.Count; i++)
		{
			Config.NpcFunction nf = te.npcFunction[i];

			bool isOpen = false;
			Config.NpcFunTemplate nft = NpcManager.instance.getNpcFunData(nf.functionId);
			if (nft != null)
			{
				isOpen = PlayerManager.instance.isOpenUI(nft.moduleIndex);
				if(isOpen)
				{
					// The escort function is listed only when some daily escort row names this NPC
					// and the player's level lies within its minLv..maxLv; the first such row's
					// dialogue replaces the description.
					if(nf.functionId == (int)NpcFunctionEnum.EscrotPlane)
					{
						bool isEscortNpcMatched = false;
						for (int i_1 = 0; i_1 < EscortManager.instance.dailyEscortTbl.data.Count; i_1++)
						{
							var dailyEscortInfo = EscortManager.instance.dailyEscortTbl.data[i_1];
							if (dailyEscortInfo.npc == te.npcDocId && dailyEscortInfo.minLv <= PlayerManager.me.lv && dailyEscortInfo.maxLv >= PlayerManager.me.lv)
							{
								isEscortNpcMatched = true;
								SetDec(dailyEscortInfo.getDialogue);
								break;
							}
						}

						if(!isEscortNpcMatched)
							continue;
					}
				}
			}
			if (isOpen)
			{
				// A function marked "none" gets no button: it opens at once and the NPC panel
				// closes, so later functions and tasks are not processed.
				if (nf.dec == "none")
				{
					PushBT(nf.functionId, nf);
					ClosePlane();
					return;
				}
				else
				{
					setBT(nf.functionId, nf.dec);
				}
			}
		}
		// push task info by npcdocId
		taskInfos = TaskManager.instance.GetTaskInfoByNpc((int)MapSceneManager.curMapID, te.npcDocId);
		for (int i = 0; i < taskInfos.Count; i++)
		{
			Config.Taskcfg taskcfg = TaskManager.instance.GetTaskDetail(taskInfos[i].tid);
			if(taskcfg.isShowNpcBtn == 1)
				setBT(taskBaseEventID + i, taskcfg.name);
		}
		maxTaskEvenID = taskBaseEventID + taskInfos.Count;
		if (mMaxBt == 1)
		{
			PanelType[0].gameObject.transform.localPosition = posObject.transform.localPosition;
		}
		_UpdateNpc();
	}

	private void setBT(int num, int eventID, string keyName)
	{
		if (num >= PanelType.Length)
			return;
		PanelType[num].eventID = eventID;
		bool normal = true;
		// Labels of five or more characters are cut to five plus ".." at the smaller font:
		// "ABCDEFG" becomes "ABCDE.." at size 23, while "ABCD" keeps size 28.
		if (keyName.Length >= 5)
		{
            PanelType[num].text.fontSize = 23;
			keyName = keyName.Substring(0,5)+"..";
			normal = false;
		}
		else
			PanelType[num].text.fontSize = 28;
		PanelType[num].text.text = keyName;
		PanelType[num].gameObject.SetActive(true);
		mMaxBt++;
		// The coroutine applies the same font size again one frame later.
		StartCoroutine(test(num,normal));
	}

	IEnumerator test(int index, bool normal)
	{
		yield return null;
		if(PanelType[index])
			PanelType[index].text.fontSize = normal? (28) : (23);
	}

	public void setBT(int eventID, string keyName)
	{
		for (int i = 0; i < PanelType.Length; ++i)
		{
			if (PanelType[i].eventID == 0)
			{
				setBT(i, eventID, keyName);
				break;
			}
		}
	}
	#region 鳩隠学延議報誹議念嶷鞘徭
	private void SetDec(string dec)
	{
		// Null or empty text keeps the previous description; each # becomes a line break.
		if (dec == string.Empty || dec == null)
			return;
        DecUI.text = dec.Replace("#", "\n");
	}
	#endregion
	#region 返指報誹議史崙短嗤
	private void ResetPosBT()
	{
		PanelType[0].gameObject.transform.localPosition = posObject.transform.localPosition;
	}
	#endregion
	#region ReflushData
	private void _UpdateNpc()
	{
		if (NpcManager.instance.getNpcTemplate() != null)
		{
			txtNpcName.text = NpcManager.instance.getNpcTemplate().npcName;
			imgNpcHalf.SetAsset(NpcManager.instance.getNpcTemplate().npcHalfPhoto);
		}
	}
	#endregion
}
