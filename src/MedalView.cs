/*
 * Drives the two-page medal panel. The first page's button claims a medal when MedalManager lists
 * none, or opens the second page when it lists some. The second page shows the current and next
 * medal, the level and donation needed, and the next medal's stats, with a button that requests
 * the upgrade. Requests go out through MedalCommand. A successful server reply comes back as
 * MedalMediator calling ShowUpgrade, which rebuilds the second page.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using System.Collections.Generic;
using PureMVC.Patterns;
using Config;

public class MedalView : Panel
{
    public GameObject firstPanel;
    public UIButton btnGetMedal;

    public GameObject SecondPanel;
    public UILabel curGuildPoint;
    public UILabel curLevel;
    public UILabel nextLevel;
    public UILabel levelReq;
    public UILabel upgradePoint;
    public UIButton btnUpgrade;
    public UILabel property;
    public UILabel propertyTitle;

    public UIButton closeButton;

    #region implemented abstract members of Panel

    protected override void _Init ()
    {
        // Closing goes through SHOW_PANEL because the mediator toggles: with the panel open, that
        // note closes it.
        Pool.GetComponent<UIEventListener>(closeButton).onClick = OnClose;

        InitFirstPanel ();
    }

    void InitFirstPanel()
    {
        var medals = ManagerTemplate<MedalManager>.instance.GetMedals();

        firstPanel.SetActive(true);
        SecondPanel.SetActive(false);

        if (medals.Count > 0)
        {
            // The label reads upgrade when medals exist and claim otherwise; OnGetMedal tells the
            // two cases apart again.
            btnGetMedal.GetComponentInChildren<UILabel>().text = "升级勋章";
        }
        else
        {
            btnGetMedal.GetComponentInChildren<UILabel>().text = "领取勋章";
        }
        Pool.GetComponent<UIEventListener>(btnGetMedal).onClick = OnGetMedal;
    }



    void InitSecondPanel(List<InvGameItem> items)
    {
        firstPanel.SetActive(false);
        SecondPanel.SetActive(true);

        Pool.GetComponent<UIEventListener>(btnUpgrade).onClick = OnUpgrade;

        var medal = ManagerTemplate<MedalManager>.instance.GetValidMedal(items);

        // With no valid medal the second page is already shown, but its labels are left as they
        // were.
        if(medal == null) return;

        var medalCfg = ManagerTemplate<MedalManager>.instance.GetData(medal.miteminfo.goods_id);

        curGuildPoint.text = "[b]" + ManagerTemplate<GuildManager>.instance.memberInfo.donate.ToString();

        var medalItem =  ManagerTemplate<ItemManager>.instance.GetGoodsCfg(medalCfg.id);
        curLevel.text = "[b]" + medalItem.goodsName + "[/b]";

        // nextId 0 marks the top level: there is no next medal, so stats and both buttons are
        // hidden and the requirement labels show the max-level text.
        if (medalCfg.nextId == 0)
        {
            property.gameObject.SetActive(false);
            propertyTitle.gameObject.SetActive(false);
            
            upgradePoint.text = "最高级";
            levelReq.text = "最高级";

            btnGetMedal.gameObject.SetActive(false);
            btnUpgrade.gameObject.SetActive(false);
            return;
        }
        else
        {
            property.gameObject.SetActive(true);
            propertyTitle.gameObject.SetActive(true);
        }


        string requireColor = "00ff12";

        // Red when the player's level is below upLv, green otherwise; for example level 30 against
        // upLv 35 shows red.
        if (PlayerManager.me.lv < medalCfg.upLv)
        {
            requireColor = "ff0000";
        }

        levelReq.text = "[b][" + requireColor + "]" + medalCfg.upLv.ToString() + "级";

        string strUpCurrency = string.Empty;
        

        if(medalCfg.upCurrency.Count == 0)
        {
            upgradePoint.text = "无要求" ;
        }
        else
        {
            // requireColor is not reset inside the loop, so once one entry needs more than the
            // guild donation, that entry and every later one show red.
            requireColor = "00ff12";

            medalCfg.upCurrency.ForEach(e =>
            {
                if (ManagerTemplate<GuildManager>.instance.memberInfo.donate < e.num)
                {
                    requireColor = "ff0000";
                }
                strUpCurrency += "[b][" + requireColor + "]" + e.num + "[-][/b]\n";
            });

            upgradePoint.text = strUpCurrency;
        }


        // Stats come from the next medal's item, so the figures shown belong to the level after an
        // upgrade.
        PropertyManager<string, int> mgr = new PropertyManager<string, int>();
        var nextMedalItem =  ManagerTemplate<ItemManager>.instance.GetGoodsCfg(medalCfg.nextId);
        nextLevel.text = "[b]" + nextMedalItem.goodsName + "[/b]";

        nextMedalItem.equipAttr.addProperty.ForEach(e =>
                {
                    mgr.Add (e.propertyType, e.propertyValue);
                });

        // Mage and taoist push the same magic attack key under different labels.
        switch(PlayerManager.heroVO.career)
        {
            case ConfigGroup.CAREER_WARRIOR:
                mgr.Push(new string[]{ConfigGroup.PLAYER_FIGHT_ATTACK}, "物攻：#v0\n");
                break;
            case ConfigGroup.CAREER_MAGE:
                mgr.Push(new string[]{ConfigGroup.PLAYER_FIGHT_MAGIC_ATTACK}, "魔攻：#v0\n");
                break;
            case ConfigGroup.CAREER_TAOIST:
                mgr.Push(new string[]{ConfigGroup.PLAYER_FIGHT_MAGIC_ATTACK}, "道攻：#v0\n");
                break;
        }

        mgr.Push(new string[]{ConfigGroup.PLAYER_FIGHT_ARMOR}, "物防：#v0\n");
        mgr.Push(new string[]{ConfigGroup.PLAYER_FIGHT_MAGIC_RESIST}, "魔防：#v0\n");
        mgr.Push(ConfigGroup.PLAYER_FIGHT_HP_LIM, "血量上限：#v0\n");
        mgr.Push(ConfigGroup.PLAYER_FIGHT_MP_LIM, "魔量上限：#v0\n");
        mgr.Push(ConfigGroup.PLAYER_FIGHT_HIT, "命中值：#v0\n");
        mgr.Push(ConfigGroup.PLAYER_FIGHT_DODGE, "闪避值：#v0\n");

        property.text = "[b]" + mgr.Output();

    }


    void FillMgr<TKey, TValue>(PropertyManager<TKey, TValue> mgr)
    {
    }

    void OnClose(GameObject go)
    {
        Facade.Instance.SendNotification(MedalNotes.SHOW_PANEL);
    }

    void OnGetMedal(GameObject go)
    {
        var medals = ManagerTemplate<MedalManager>.instance.GetMedals();

        if(medals.Count > 0)
        {
            InitSecondPanel(medals);
        }
        else
        {
            // A guild_id of 0 means no guild: a tip is shown and no request goes out.
            if(PlayerManager.me.guild_id == 0)
            {
                TipsManager.ShowTip("没有加入公会");
                return;
            }
			
            // MedalCommand maps this type to proxy.GetMedalReq; a status-0 reply then reaches
            // ShowUpgrade through UPDATE_PANEL.
            Facade.Instance.SendNotification(MedalCommand.NAME, 1, MedalNotes.GET_MEDAL_REQ);
        }
    }

    bool HasEnoughCurrency(List<Config.UpCurrency> list)
    {
        // True when no entry falls short, so an empty list passes; for example num 50 with a
        // property value of 30 makes Exists true and the result false.
        return !list.Exists(e =>
                            {
            int value = GetValue(e.type);
            
            return value < e.num;
        });
    }

    int GetValue(string p)
    {
        return ManagerTemplate<PlayerManager>.instance.GetProperty<int>(p);
    }

    void OnUpgrade(GameObject go)
    {
        var medals = ManagerTemplate<MedalManager>.instance.GetMedals();  
        
        var medal = ManagerTemplate<MedalManager>.instance.GetValidMedal(medals);
        
        if(medal == null) return;

        var medalCfg = ManagerTemplate<MedalManager>.instance.GetData(medal.miteminfo.goods_id);
        // If any cost falls short, a tip is shown and nothing is sent; otherwise the item's own
        // id, not its goods id, goes to MedalCommand as the body.
        if (!HasEnoughCurrency(medalCfg.upCurrency))
        { 
            TipsManager.ShowTip("升级条件不满足");
            return;
        } 

		//升级勋章
        Facade.Instance.SendNotification(MedalCommand.NAME, medal.miteminfo.id, MedalNotes.UPGRADE_MEDAL_REQ);
    }

    public void ShowUpgrade()
    {
        var medals = ManagerTemplate<MedalManager>.instance.GetMedals();  
        
        InitSecondPanel(medals);
    }
    #endregion


}
