/*
 * Lists the drama dungeons in a scroll view. On enable it fetches dungeon templates from
 * DungeonsManager, sizes the PhalanxBox to match and hands each entry to the DramaDungeonTemplate
 * at the same index. While enabled it listens for two dungeon-info events and re-applies fresh
 * data to those items.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;

using System;
using System.Collections.Generic;

using NetProtocol;
using Config;

public class DramaDungeonPanel : MonoBehaviour
{	
	void Awake()
	{
		scrollView.onDragFinished = DragFinished;	
	}	
	
	void Destroy()
	{
		scrollView.onDragFinished = null;
	}

	public UIScrollView scrollView;
	public PhalanxBox phxContent;

	bool _inited = false;

    void OnEnable()
	{
		// The items are built only while _inited is false; the red-point update and listener
		// registration below run on every enable.
		if (!_inited)
		{
			List<DungeonTemplate> datas = ManagerTemplate<DungeonsManager>.instance.GetDungeonDataByType(1002, 3);
			phxContent.Reset(1, datas.Count, datas.Count);
			for (int i = 0; i < datas.Count; i++)
			{
				var item = phxContent.items[i].GetComponent<DramaDungeonTemplate>();
				item.SetData(datas[i]);
			}

		}
        ManagerTemplate<DungeonsManager>.instance.UpdateDramaRedPoint();

		// These listeners are removed in OnDisable with the same manager, event names and handler,
		// so each enable/disable pair leaves none behind.
		EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, "UPDATE_DUNGEON_LAYER_INFO", DungeonInfoUpdate, false, false);
		EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, "MAIN_LINE_DUNGEON_INFO_UPDATE", DungeonInfoUpdate, false, false);
	}

	void OnDisable()
	{
		EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, "UPDATE_DUNGEON_LAYER_INFO", DungeonInfoUpdate);
		EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, "MAIN_LINE_DUNGEON_INFO_UPDATE", DungeonInfoUpdate);
	}

	void DungeonInfoUpdate(params object[] args)
	{
		// Repeats OnEnable's query and writes into existing items by index, so the list must not
		// be longer than the items created there.
		List<DungeonTemplate> datas = ManagerTemplate<DungeonsManager>.instance.GetDungeonDataByType(1002, 3);
		for (int i = 0; i < datas.Count; i++)
		{
			var item = phxContent.items[i].GetComponent<DramaDungeonTemplate>();
			item.SetData(datas[i]);
		}
	}

	void DragFinished()
	{
	}

	public void OnClickSpot()
	{
	}

	public void OpenPanel()
	{
	}

	public void UpdateContent(int index)
	{
	}
}
