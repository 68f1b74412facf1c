/*
 * Shows one row per strength-suit config entry, each row told how many items reach that entry's
 * strength level. Rows are cloned from the hidden nItem template the first time they are needed,
 * stacked 118 units apart, and reused on later refreshes. Enabling the view subscribes to the
 * equipment-update event and refreshes at once; disabling unsubscribes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;

public class RoleStrengthView : UIViewBase
{

	public GameObject nItem;
	List<DataStrenSuit> MyStrengthListCfg;
	List<RoleStrengthItem> RoleList = new List<RoleStrengthItem>();
	// Use this for initialization
	void Start () {
		nItem.SetActive(false);
	}

	void OnDisable()
	{
		EventManager.instance.RemoveEventListener(EventManager.instance, "EQUIPMENT_UPDATE", UpdateEquipList);
	}

	void OnEnable()
	{
		EventManager.instance.AddEventListener(EventManager.instance, "EQUIPMENT_UPDATE", UpdateEquipList, false, false);
		
		SetInfo();
	}

	void UpdateEquipList(params object[] args)
	{
		SetInfo();
	}

	void SetInfo()
	{
		MyStrengthListCfg = ManagerTemplate<ItemManager>.instance.GetStrSuitCfgList();
		
		if (MyStrengthListCfg != null && MyStrengthListCfg.Count > 0)
		{
			for (int i = 0; i < MyStrengthListCfg.Count; i++)
			{
				GameObject obj = null;
				RoleStrengthItem script = null;
				int cnt = ManagerTemplate<ItemManager>.instance.CalStrCountByLv(MyStrengthListCfg[i].stren);
				// Only indices past the rows already built get a new clone, so a refresh with the
				// same number of entries creates none; e.g. the third entry (i = 2) is placed 236
				// units below the template.
				if(i >= RoleList.Count)
				{
					Vector3 temarr = nItem.transform.localPosition;
					temarr.y -= 118*i;
					obj = GameObject.Instantiate(nItem);
					script = obj.GetComponent<RoleStrengthItem>();
					
					obj.transform.parent = nItem.transform.parent;
					obj.transform.localScale = nItem.transform.localScale;
					obj.transform.localPosition = temarr;
					
					RoleList.Add(script);
				}
				else
				{
					obj = RoleList[i].gameObject;
					script =RoleList[i];
				}
				
				obj.SetActive(true);
				script.SetInfo(cnt, MyStrengthListCfg[i]);
				
				
			}
		}
	}
}
