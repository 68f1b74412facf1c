/*
 * Shows the player's name, level, guild, combat power and strengthen-suit summary, and handles the
 * suit-tips, weekly panel and rename buttons. Start subscribes to UPDATE_PLAYER_INFO and registers
 * it with PlayerManager for name, level, power and guild id changes. It also listens for
 * guild-info completion. Both events call UpdatePlayerInfo with PlayerManager.me. The power
 * counter rolls only when the value changes, and mPower is reset on disable so the next update
 * rolls again. UpdateCome steps through the equipment slots with wrap-around, and UpdateEquip
 * refills the equipment display.
 */
using System.Collections.Generic;
using Config;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class RoleInfoView : MonoBehaviour
{
	private const int testVipLevel = 98;

	public UILabel txtNickName;			//玩家昵称
	public UILabel txtLv;				//玩家等级
	public GameObject GuildInfo;		//公会容器
	public UILabel txtGuildName;		//所属公会
	public UILabel txtGuildPos;			//公会职务

	public InvEquipment equipment;

	public RollNumController rollnum;	//战斗力
	private int mPower = 0;
	public UILabel txtPower;

	public UIButton btnStrSuit;			//强化套装信息
	public UIButton btnCloseStrSuitTips;


	public GameObject StrSuitProperty;			//强化套装属性
	public UILabel txtSuitPorperty;

	public GameObject SuitTitle;

	public UISprite StrSuitPropertyBG;
	public UISprite spStrSuitColor;		//装备总颜色
	public UIButton changeNameBtn;

	public UIButton nInsuranceBt;
	public UIButton nMsBt;
	public List<UIEquipmentSlot> nEquipList = new List<UIEquipmentSlot>();



	void Start()
	{
		Pool.GetComponent<UIEventListener>(btnStrSuit).onClick = OnClickbtnStrSuit;
		Pool.GetComponent<UIEventListener>(btnCloseStrSuitTips).onClick = OnClickbtnStrSuit;
		Pool.GetComponent<UIEventListener>(nMsBt).onClick = OnClickbtnShowMsPanle;
		Pool.GetComponent<UIEventListener>(changeNameBtn).onClick = OnGaiMingBtnClick;
		PrireLin.Managers.EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);
		PrireLin.Managers.EventManager.instance.AddEventListener(
			PrireLin.Managers.EventManager.instance, "GET_GUILD_INFO_COMP", _OnPlayerInfoUpdate);

		// Asks PlayerManager to raise UPDATE_PLAYER_INFO on this object when any of these four
		// properties changes.
		GameEventNeedNotify ret = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
		ret.addIntProp(PlayerProperty.IntPropertyUpdateType.nick_name);
		ret.addIntProp(PlayerProperty.IntPropertyUpdateType.lv);
		ret.addIntProp(PlayerProperty.IntPropertyUpdateType.power);
		ret.addIntProp(PlayerProperty.IntPropertyUpdateType.guild_id);
		ManagerTemplate<PlayerManager>.instance.addGameEventNotify(ret);
	}


	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(changeNameBtn).onClick -= OnGaiMingBtnClick;
		PrireLin.Managers.EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);
		PrireLin.Managers.EventManager.instance.RemoveEventListener(
			PrireLin.Managers.EventManager.instance, "GET_GUILD_INFO_COMP", _OnPlayerInfoUpdate);
	}

	void _OnPlayerInfoUpdate(params object[] args)
	{
		UpdatePlayerInfo(PlayerManager.me);
	}

	/// <summary>
	/// 获取装备信息
	/// 主要装备界面
	/// </summary>
	public void UpdateCome(byte rl, int num)
	{
		// -1 counts as slot 0. rl 1 steps back and rl 2 steps forward, both wrapping. With 8
		// slots, rl 1 from 0 gives 7, and rl 2 from 7 gives 0. Any other rl uses num as given.
		num = num != -1 ? num : 0;

		if (rl == 1)
		{
            if (num <= 0)
            {
				num = nEquipList.Count - 1;
            }
            else
            {
                num--;
            }
		}
		else if (rl == 2)
		{
            if (num >= (nEquipList.Count - 1))
            {
                num = 0;
            }
            else
            {
                num++;
            }
		}

		nEquipList[num].DzQStone(num);
	}

	void OnClickbtnShowMsPanle(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Reward/WeekTakePanel", true, "1#2");
	}

	/// <summary>
	/// 点击查看强化套装属性
	/// </summary>
	void OnClickbtnStrSuit(GameObject go)
	{
		StrSuitProperty.SetActive (!StrSuitProperty.activeInHierarchy);
	}

	void OnDisable()
	{
		mPower = 0;
	}

	/// <summary>
	/// 更新玩家信息
	/// </summary>
	public void UpdatePlayerInfo(PlayerAllInfo playerdata)
	{
		// Updates that arrive while the view is inactive are ignored.
		if(!gameObject.activeInHierarchy)return;
		if (playerdata != null)
		{
			//姓名
			txtNickName.text = playerdata.nick_name;
			//等级
			txtLv.text = "Lv" + playerdata.lv.ToString();

			//公会信息
			if(ManagerTemplate<GuildManager>.instance.guildInfo!=null)
			{
				if(GuildInfo!=null)
				{
					GuildInfo.SetActive(true);
				}
				// The localized position text comes from a key built from the member's position
				// value.
				string key = "guild_member_position"+ManagerTemplate<GuildManager>.instance.memberInfo.position;
				txtGuildName.text = "<"+ManagerTemplate<GuildManager>.instance.guildInfo.name+">"+OTManager.instance.GetOT(key);
			}
			else
			{
				if(GuildInfo!=null)
				{
					GuildInfo.SetActive(false);
				}
			}

			//战斗力
			// 0:首次进入游戏,设置战斗力
			// 1:更新战斗力
			if(mPower == 0)
			{
				// Name and level come from the argument, but power is always read from
				// PlayerManager.me.
				mPower = PlayerManager.me.power;
				rollnum.RollNumFromBegin(mPower);
			}
			else
			{
				if(mPower != PlayerManager.me.power)
				{
					mPower = PlayerManager.me.power;
					rollnum.RollNumFromBegin(mPower);
				}
			}
			// The label is set directly every time, while the rolling counter only restarts when
			// power has changed.
			txtPower.text = PlayerManager.me.power.ToString();

			//套装强化
			txtSuitPorperty.text = ManagerTemplate<ItemManager>.instance.CalStrSuitProperty(
				PlayerManager.me.career, ManagerTemplate<ItemManager>.instance.EquipList);
			// The background height is the suit text's printed height rounded, plus 40: a height
			// of 123.6 gives 164.
			StrSuitPropertyBG.height = Mathf.RoundToInt(txtSuitPorperty.printedSize.y) + 40;
			spStrSuitColor.spriteName = ManagerTemplate<ItemManager>.instance.CalStrSuitColor(
				ManagerTemplate<ItemManager>.instance.EquipList);
		}
	}

	/// <summary>
	/// 更新装备
	/// </summary>
	public void UpdateEquip(List<InvGameItem> equiplist)
	{
		// Clears first so items missing from the new list don't stay displayed.
		equipment.ClearEquip();
		foreach (InvGameItem item in equiplist)
		{
			equipment.Equip(item);
		}
	}

	public void OnGaiMingBtnClick(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Role/ChangeNamePanel", false);
	}
}
