/*
 * Lists one RoleFruitItem row per entry in PlayerManager.myFruitAttrs. The hidden template nItem
 * is cloned when more rows are needed, and existing rows are reused. SetInfo runs on enable, on
 * each EVENT_FRUIT_INFO while enabled, and one frame after RefreshFruitView is called. canGrid is
 * true only during the OnEnable refresh, so rows rename themselves for stock ordering only then.
 * Each row's progress effect shows only while its waterLine is visible in the clipped panel,
 * checked whenever the panel scrolls and shortly after each refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using PrireLin.Managers;
using Config;
using UnityEngine;


public class RoleFruitView : UIViewBase
{
	public GameObject nItem;
	public UIButton GetFruitButton;
	public UIPanel plane;
	public UIScrollView scrollView;
	public UIGrid grid;
	
	bool canGrid = true;
	List<RoleFruitItem> fruitList=new List<RoleFruitItem>();
	
	void Start()
	{
		nItem.SetActive(false);
		// Scrolling changes which rows are clipped, so the effect check runs on every clip move.
		plane.onClipMove = _OnPlaneMoved;
		Pool.GetComponent<UIEventListener>(GetFruitButton).onClick = OnClickbtnGetFruit;
	}

	void _OnPlaneMoved(UIPanel p)
	{
		_CheckEffects();
	}

	void OnClickbtnGetFruit(GameObject go)
	{
		// A player with no guild (guild_id 0) gets tip 5001 and no panel is opened.
		if (PlayerManager.me.guild_id == 0){
			TipsManager.ShowTip(5001);
			return;
		}
		// CloseParam names the guild panel and a function argument, which are passed to the
		// activity panel being opened.
		CloseParam cp = new CloseParam();
		cp.name = "UI/Prefab/Guild/GuildPanel";
		cp.funEx = "7";
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/GuildActivityPanel", true, "4", 0, cp);
	}
	
	void OnDisable()
	{
		// Unsubscribing on disable pairs with the subscription in OnEnable, so a hidden view does
		// not refresh on fruit events.
		PrireLin.Managers.EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "EVENT_FRUIT_INFO", RefreshView);
	}
	
	void OnEnable()
	{
		PrireLin.Managers.EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "EVENT_FRUIT_INFO", RefreshView);

		canGrid = true;
		SetInfo();
		canGrid = false;
	}

	private void RefreshView(params object[] args)
	{
		SetInfo();
	}

	public void RefreshFruitView()
	{
		StartCoroutine(test());
	}

	IEnumerator test()
	{
		// Waits one frame before refreshing.
		yield return null;
		SetInfo();
	}

	void SetInfo()
	{
		if (ManagerTemplate<PlayerManager>.instance.myFruitAttrs != null)
		{
			for (int i = 0; i < ManagerTemplate<PlayerManager>.instance.myFruitAttrs.Count; i++)
			{
				GameObject item = null;
				RoleFruitItem roleFruitItem = null;
				// Rows are only ever added. Rows past the current count keep their previous state
				// and stay active.
				if (i >= fruitList.Count)//当果实数量大于列表中对象个数时，克隆一个果实出来到列表中
				{
					Vector3 itemPos = nItem.transform.localPosition;//克隆的位置
					item = Instantiate(nItem);//克隆成另一个果实
					roleFruitItem = item.GetComponent<RoleFruitItem>();//取出挂载在克隆果实上的脚本
					
					item.transform.parent=nItem.transform.parent;
					item.transform.localScale = nItem.transform.localScale;
					// The clone takes the template's parent, scale and position; grid.Reposition
					// below lays the rows out.
					item.transform.localPosition = itemPos;
					
					fruitList.Add(roleFruitItem);//将克隆果实上的脚本加入到列表
				}
				else//当果实数量小于等于列表中对象个数时
				{
					item = fruitList[i].gameObject;
					roleFruitItem = fruitList[i];
				}
				item.SetActive(true);//设置果实预制体界面激活
				roleFruitItem.SetInfo(ManagerTemplate<PlayerManager>.instance.myFruitAttrs[i], canGrid);//调用脚本的SetInfo方法
			}
		}
		
		// Queues the visibility check to run later rather than now, after the reposition below has
		// moved the rows.
		DelayCallManager.Instance().AddDelay(
			msg=>_CheckEffects(),	null,
			1, true, false, true);
		
		grid.Reposition();
	}

	void _CheckEffects()
	{
		for(int i=0;i<fruitList.Count;i++)
		{
			_CheckEffects(fruitList[i]);
		}
	}

	void _CheckEffects(RoleFruitItem item)
	{
		// Hidden rows always have their effect off. Visible rows follow shouldShowEffect, which is
		// true when the fruit count is above zero.
		if(plane.IsVisible(item.waterLine))
		{
			item.progressEffect.SetActive(item.shouldShowEffect);
		}
		else
		{
			item.progressEffect.SetActive(false);
		}
	}
}
