/*
 * Shows the guild manor picked out of a GuildManorInfoResp: map name and background, owner, level,
 * upkeep, award item, boss, and the current war stage's apply or attack details. SetData finds the
 * manor entry matching manor_id, resolves its area config and the current stage, then fills each
 * section, with the stage section last. When the stage-info event fires, only the stage section is
 * redrawn. The go button lets the owning guild enter at any stage, and the attacker or defender
 * guild only during prepare or start.
 */
using UnityEngine;
using PrireLin.Managers;

public class JoinAreaFightView : MonoBehaviour
{
    public UIButton BtnGotoArea;
    public UILabel txtMapName;
    public UILabel txtOwnerName;
    public UITexture spMapBG;

    public UILabel txtApplyGuildCount;
    public UILabel txtApplyMyGuildAreaCount;
    public UILabel txtApplyMyGuildAreaTime;

    public UILabel txtMyPrice;
    public UILabel txtMyApplyTime;

    public UILabel txtActivityInfo;
    public UILabel txtActivityStartTime;
    public UILabel txtATKTime;

    public UILabel txtManorName;
    public UILabel txtMapLV;
    public UILabel txtMapFixPrice;
    public UILabel txtOwnerDays;

    public UILabel txtGiftName;
    public UILabel txtGiftInfo;
    public UISprite spGiftIcon;

    public UILabel txtBossName;
    public UILabel txtBossInfo;
    public UISprite spBossIcon;

    public GameObject applyInfo;
    public GameObject applyInfo1;
    public GameObject startATKInfo;

    private NetProtocol.GuildManorInfoResp ManorList;
    private NetProtocol.ManorInfo CurManorInfo;
    private Config.GuildAreaInfo CurManorAreaInfo;
    private NetProtocol.GuildManorStageResp CurActivityStageInfo;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(BtnGotoArea).onClick = OnClickGotoArea;
        // The stage event refreshes only the activity section. Map, common and award sections keep
        // the values from the last SetData.
        EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_MANOR_STAGE_COMP", UpdateGuildManorStageInfoComp);
    }

 

    private void UpdateGuildManorStageInfoComp(params object[] args)
    {
        CurActivityStageInfo = GuildManager.instance.manorStageInfo;
        //更新阶段
        SetActivityInfo();
    }

    private void OnClickGotoArea(GameObject go)
    {
        // The owner can always enter. A participant can enter only while the stage is prepare or
        // start. Everyone else gets an error tip.
        if (IsMyGuildArea() || (CanFightArea() && (CurActivityStageInfo.stage == (int)GuildFightStage.StageType.STAGE_PREPARE || CurActivityStageInfo.stage == (int)GuildFightStage.StageType.STAGE_START )))//准备和开始的时候能进
        {
            PureMVC.Patterns.Facade.Instance.SendNotification("GUILD_SHOW_PANEL");
            PureMVC.Patterns.Facade.Instance.SendNotification(GuildCommand.NAME, null, "GOTO_GUILD_AREA");
        }
        else
        {
            TipsManager.ShowOTTip("guild_enter_area_error");
        }
    }

    private bool CanFightArea()
    {
        // True when the player's guild is the attacker or the defender of this manor.
        return CurManorInfo.attacker.guildid == GuildManager.instance.guildInfo.id || CurManorInfo.defender.guildid == GuildManager.instance.guildInfo.id;
    }

    internal void SetData(NetProtocol.GuildManorInfoResp rs)
    {
        ManorList = rs;
        CurManorInfo = GetCurManorInfo();
        CurManorAreaInfo = GuildManager.instance.GetGuildAreaInfo(CurManorInfo.manor_id);
        CurActivityStageInfo = GuildManager.instance.manorStageInfo;
        SetMapBgInfo();
        SetMapCommonInfo();
        SetMapAwardInfo();
        SetActivityInfo();//最后 

    }

    private void SetActivityInfo()
    {
        // In the apply stage, the owner sees the applicant count and deadline. Other guilds see
        // the count, the application price and the deadline.
        if (CurActivityStageInfo.stage == (int)GuildFightStage.StageType.STAGE_APPLY)
        {
            txtActivityInfo.text = string.Empty;
            startATKInfo.SetActive(false);
            if (IsMyGuildArea())
            {
                applyInfo.SetActive(false);
                applyInfo1.SetActive(true);
                txtApplyMyGuildAreaCount.text = CurManorInfo.apply_list.Length + "个";
                txtApplyMyGuildAreaTime.text = "截至 " + GetDate(CurActivityStageInfo.time);
            }
            else
            {
                applyInfo.SetActive(true);
                applyInfo1.SetActive(false);
                txtApplyGuildCount.text = CurManorInfo.apply_list.Length + "个";
                txtMyPrice.text = ManorList.price + "公会资金";
                txtMyApplyTime.text = "截至 " + GetDate(CurActivityStageInfo.time);
            }
        }
        else if (CurActivityStageInfo.stage == (int)GuildFightStage.StageType.STAGE_MATCH || CurActivityStageInfo.stage == (int)GuildFightStage.StageType.STAGE_PREPARE || CurActivityStageInfo.stage == (int)GuildFightStage.StageType.STAGE_START)
        {
            // In the match, prepare and start stages, the owner sees the attacker's name, or a
            // no-attacker message. Participants see a success message with the attack time. All
            // others see a failure message, and the attack info is hidden.
            txtActivityInfo.active = true;
            applyInfo.SetActive(false);
            applyInfo1.SetActive(false);
            startATKInfo.SetActive(true);
            if (IsMyGuildArea())
            {
                if (CurManorInfo.attacker.guildname != string.Empty)
                {
                    txtActivityInfo.text = OTManager.Get("guild_area_fight_me", CurManorInfo.attacker.guildname);
                }
                else
                {
                    txtActivityInfo.text = OTManager.Get("guild_area_fight_me_none");
                }
                txtATKTime.text = GetDate(CurActivityStageInfo.time);
                txtATKTime.active = true;

            }
            else if (CurManorInfo.attacker.guildid == GuildManager.instance.guildInfo.id || CurManorInfo.defender.guildid == GuildManager.instance.guildInfo.id)
            {
                // This reads the manor name label text, so SetMapCommonInfo must already have run;
                // that is why SetData calls SetActivityInfo last.
                txtActivityInfo.text = OTManager.Get("guild_area_can_fight_suc", txtManorName.text);
                txtATKTime.text = GetDate(CurActivityStageInfo.time);
                txtATKTime.active = true;
            }
            else
            {
                txtActivityInfo.text = OTManager.Get("guild_area_can_fight_fail");
                startATKInfo.SetActive(false);
            }
        }
        else if (CurActivityStageInfo.stage == (int)GuildFightStage.StageType.STAGE_END)
        {
            txtActivityInfo.active = true;
            applyInfo.SetActive(false);
            applyInfo1.SetActive(false);
            startATKInfo.SetActive(false);
            // In the end stage, the result is a win if the manor's master is now the player's
            // guild.
            if (CurManorInfo.master.guildid == GuildManager.instance.guildInfo.id)//输赢
            {
                txtActivityInfo.text = OTManager.Get("guild_area_fight_suc");
            }
            else
            {
                txtActivityInfo.text = OTManager.Get("guild_area_fight_fail");
            }

        }
    }


    public bool IsMyGuildArea()
    {
        // A missing manor entry or missing master counts as not owned.
        if (CurManorInfo == null || CurManorInfo.master == null)
        {
            return false;
        }
        else
        {
            return CurManorInfo.master.guildid == GuildManager.instance.guildInfo.id;
        }
    }
    string GetDate(int time)
    {
        // The time is treated as seconds from 1970-01-01 with a fixed 8-hour offset added. For
        // example, 0 gives "01月01 08:00" and 86400 gives "01月02 08:00".
        System.DateTime dt = System.DateTime.Parse("1970-1-1 8:00:00");
        return dt.AddSeconds(time).ToString("MM月dd HH:mm");
    }

    private void SetMapAwardInfo()
    {
        Config.Goodscfg giftCfg;
         // Guild leaders see the first master award; other members see the first common award.
         if (GuildManager.instance.IsGuildLeader())
             giftCfg = ItemManager.instance.GetGoodsCfg(CurManorAreaInfo.awardMaster[0].itemId);
         else
              giftCfg = ItemManager.instance.GetGoodsCfg(CurManorAreaInfo.awardCommon[0].itemId);


         txtGiftName.text = giftCfg.goodsName;
         spGiftIcon.spriteName = giftCfg.icon;


        Config.MonData boss = MonsterManager.instance.getMonsterByIndex(CurManorAreaInfo.boss);
        txtBossName.text = boss.name;
    }

    private void SetMapCommonInfo()
    {
        Config.GuildAreaInfo area = GuildManager.instance.GetGuildAreaInfo(CurManorInfo.manor_id);
        Config.SceneTemplate scene = MapSceneManager.instance.getMapInfo(area.sceneId);
        txtManorName.text = scene.sceneName + "(" + area.reqGuildLv + "级)";
        txtMapLV.text = CurManorAreaInfo.reqGuildLv + "级";
        txtMapFixPrice.text = CurManorAreaInfo.maintenanceCost + "公会资金/天";
        // A capture_time of 0 means the manor is unoccupied. Otherwise the difference is divided
        // by 864,000,000,000 (10,000,000 per second times 86,400 seconds) as a long, so the
        // quotient is already whole before Mathf.Ceil. A difference of 1.5 times the divisor shows
        // "1天".
        if (CurManorInfo.capture_time == 0)
        {
            txtOwnerDays.text = "未占领";
        }
        else
        {
            txtOwnerDays.text = Mathf.Ceil((TimeManager.instance.CurServerTime() - CurManorInfo.capture_time) / (10000L * 1000 * 3600 * 24)) + "天";
        }
    }

    private NetProtocol.ManorInfo GetCurManorInfo()
    {
        // Linear search for the entry whose manor_id matches the response's selected manor_id.
        // Returns null when none matches.
        for (int i = 0; i < ManorList.manor_info.Length; i++)
        {
            if (ManorList.manor_id == ManorList.manor_info[i].manor_id)
            {
                return ManorList.manor_info[i];
            }
        }
        return null;
    }

    private void SetMapBgInfo()
    {
        Config.GuildAreaInfo area = GuildManager.instance.GetGuildAreaInfo(CurManorInfo.manor_id);
        Config.SceneTemplate scene = MapSceneManager.instance.getMapInfo(area.sceneId);
        txtMapName.text = "[b]" + scene.sceneName + "(" + area.reqGuildLv + "级)";
        // An empty master guild name shows as unoccupied. The background texture is loaded by
        // manor id from the guild texture folder.
        txtOwnerName.text = CurManorInfo.master.guildname == string.Empty ? "未占领" : CurManorInfo.master.guildname + "公会已占领";
        spMapBG.mainTexture = Pool.GetPrefab("UI/Texture/Guild/" + CurManorInfo.manor_id) as Texture2D;
    }
}
