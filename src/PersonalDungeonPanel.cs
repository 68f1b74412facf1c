/*
 * Lists the personal dungeons, that is the templates DungeonsManager returns for type 1006 and 1,
 * with one PersonalDungeonItem per template. Rows are refreshed when DungeonsManager raises
 * PERSONAL_DUNGEON_INFO_CHANGE while the panel is enabled.
 */
using System;
using System.Collections.Generic;
using Config;
using PrireLin;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class PersonalDungeonPanel : MonoBehaviour
{
	public UIScrollView scrollView;
	public PhalanxBox phxContent;

	bool isInit;
	private void OnEnable()
	{
		// When isInit is false, phxContent is reset to one column with one item per template
		// before filling; otherwise the existing items are refreshed.
		if (!isInit)
		{
			List<DungeonTemplate> dungeonList = DungeonsManager.instance.GetDungeonDataByType(1006, 1);
			phxContent.Reset(1, dungeonList.Count, dungeonList.Count);
			for (int i = 0; i < dungeonList.Count; i++)
            {
                PersonalDungeonItem item = phxContent.items[i].GetComponent<PersonalDungeonItem>();
                item.SetInfo(dungeonList[i]);
            }
		}
		else
		{
			DungeonInfoUpdate();
		}
		// Added on every enable and removed in OnDisable, so the listener is only active while the
		// panel is shown.
		EventManager.instance.AddEventListener(DungeonsManager.instance, "PERSONAL_DUNGEON_INFO_CHANGE", DungeonInfoUpdate, false, false);
	}
	void OnDisable()
	{
		EventManager.instance.RemoveEventListener(DungeonsManager.instance, "PERSONAL_DUNGEON_INFO_CHANGE", DungeonInfoUpdate);
	}

	/// <summary>
	/// Expects phxContent.items to hold at least as many items as the template list; rows are
	/// matched to templates by index.
	/// </summary>
	void DungeonInfoUpdate(params object[] args)
	{
		List<DungeonTemplate> dungeonList = DungeonsManager.instance.GetDungeonDataByType(1006, 1);
		for (int i = 0; i < dungeonList.Count; i++)
        {
            PersonalDungeonItem item = phxContent.items[i].GetComponent<PersonalDungeonItem>();
            item.SetInfo(dungeonList[i]);
        }
	}
}
