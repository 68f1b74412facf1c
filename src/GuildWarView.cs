/*
 * Shows the guild manor war page: one item per area, the current stage's time text, this guild's
 * application or occupation status, and an action button. OnEnable subscribes to two EventManager
 * events and asks GuildCommand for the manor list. It also refreshes at once from GuildManager's
 * stage info. When the list event arrives, SetAreaData stores it in ManorInfoData and redraws
 * everything. Stage flags and owned-manor data come from GuildManager, so these views are only as
 * current as that manager. OnDisable removes the listeners again, so hidden panels receive no
 * updates.
 */
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;
using NetProtocol;
public class GuildWarView : MonoBehaviour
{
    public List<ApplyAreaItem> GuildItemList;
    public UILabel TxtState;
    public UILabel TxtCurApplyAreaName;
    public UILabel TxtTime;

    public UILabel TxtWarOpenState;
    public UILabel TxtTimeTitle;
    public UIButton BtnRule;
    public UIButton BtnState;

    public GameObject hint;

    /// <summary>
    /// The last manor list response. It stays null until the first GET_MANOR_LIST_INFO event, so
    /// the methods that read it check for null first or are reached only after such a check.
    /// </summary>
    private GuildManorInfoResp ManorInfoData;

    /// <summary>
    /// True when this player's guild id matches either the defender or the attacker of any manor
    /// entry. It is false before data arrives.
    /// </summary>
    public  bool CanFight()
    {
        if (ManorInfoData == null)
            return false;

        for (int i = 0; i < ManorInfoData.manor_info.Length; i++)
        {
            var areaData = ManorInfoData.manor_info[i];
            if (areaData.defender.guildid == PlayerManager.me.guild_id || areaData.attacker.guildid == PlayerManager.me.guild_id)
                return true;
        }

        return false;
    }

    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(BtnRule).onClick = OnClickRuleInfo;
        Pool.GetComponent<UIEventListener>(BtnState).onClick = OnClickGotoWar;
        SetCfgData();
    }

    void OnEnable()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "GET_MANOR_LIST_INFO", SetAreaData);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_MANOR_STAGE_COMP", OnManorStageChanged);

        Facade.Instance.SendNotification(GuildCommand.NAME, null, "GET_MANOR_LIST_INFO");
        // Redraws from stage info already cached in GuildManager, without waiting for the
        // requested list.
        OnManorStageChanged();
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_MANOR_LIST_INFO", SetAreaData);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_MANOR_STAGE_COMP", OnManorStageChanged);
    }

    /// <summary>
    /// Called both with event arguments and directly. It ignores its arguments and does nothing
    /// until stage info exists. Area status needs ManorInfoData, so that part is skipped until the
    /// list has arrived.
    /// </summary>
    private void OnManorStageChanged(params object[] args)
    {
        if (GuildManager.instance.manorStageInfo == null)
            return;

        UpdateButtonState();
        UpdateTimeInfo();

        if (ManorInfoData != null)
        {
            UpdateCurAreaInfo();
        }
    }

    /// <summary>
    /// Picks the label texts from manorStageInfo.stage. Stages 1–4 each have their own case; any
    /// other value shows the next war time under a different title. In stage 1, the time is shown
    /// only once the guild's price is above 0, which is the same check UpdateCurAreaInfo treats as
    /// applied. Otherwise it shows the signing-up text.
    /// </summary>
    private void UpdateTimeInfo()
    {
        if (GuildManager.instance.manorStageInfo == null)
            return;

        // The hint is hidden first, so only stage 4 can turn it back on.
        hint.gameObject.SetActive(false);
        if (GuildManager.instance.manorStageInfo.stage == 1)
        {
            if(ManorInfoData == null)
            {
                TxtTime.text = "报名中...";
            }
            else if(ManorInfoData.price > 0)
            {
                TxtTime.text = GetDate(GuildManager.instance.manorStageInfo.time);
            }
            else
            {
                TxtTime.text = "报名中...";
            }
            TxtTimeTitle.text = "[b]领地争霸战";      
        }
        else if(GuildManager.instance.manorStageInfo.stage == 2)
        {
            TxtTime.text = GetDate(GuildManager.instance.manorStageInfo.time);
            TxtTimeTitle.text = "[b]领地争霸战";
        }
        else if(GuildManager.instance.manorStageInfo.stage == 3)
        {
            TxtTime.text = "准备中";
            TxtTimeTitle.text = "[b]领地争霸战";
        }
        else if (GuildManager.instance.manorStageInfo.stage == 4)
        {
            TxtTime.text = "已开启";
            TxtTimeTitle.text = "[b]领地争霸战";

            RedPointNode node = RedPointManager.instance.getNode("CAMPWAR_MANOR");
            // Uses the CAMPWAR_MANOR red point node when it exists. Otherwise it falls back to
            // GuildManager's isOpendManorRedPoint flag.
            hint.gameObject.SetActive(node == null ? GuildManager.instance.isOpendManorRedPoint : node.GetRedStatus() == RedStatus.HadRed);
        }
        else
        {
            TxtTime.text = GetDate(GuildManager.instance.manorStageInfo.time);
            TxtTimeTitle.text = "[b]下次领地争霸时间";
        }
    }

    /// <summary>
    /// The button is enabled while the war is running or when this guild owns a manor. The start
    /// check is done first, so its label wins when both are true.
    /// </summary>
    private void UpdateButtonState()
    {

        if (GuildManager.instance.IsManorWarStart)
        {
            TxtWarOpenState.text = "立即前往";
            BtnState.isEnabled = true;
        }
        else if (GuildManager.instance.MyGuildOwndManor != null)
        {
            BtnState.isEnabled = true;
            TxtWarOpenState.text = "天降宝箱";
        }
        else
        {
            TxtWarOpenState.text = "暂未开启";
            BtnState.isEnabled = false;
        }


    }

    private void SetCfgData()
    {
        // Area item i gets config id i + 101, so the first item gets 101 and the third gets 103.
        for (int i = 0; i < GuildItemList.Count; i++)
        {
            GuildItemList[i].SetCfgData(i + 101);
        }
    }
    /// <summary>
    /// Adds time seconds to a fixed base instant parsed from a string. The result therefore does
    /// not depend on the device time zone. For example, time 90 gives 1 minute 30 seconds after the
    /// base, formatted as month, day, hour and minute.
    /// </summary>
    string GetDate(int time)
    {
        DateTime startTime = DateTime.Parse("1970-1-1 8:00:00");
        DateTime dt = startTime.AddSeconds(time);
        return dt.ToString("MM月dd日 HH:mm");
    }

    /// <summary>
    /// The event's first argument must be the GuildManorInfoResp; any other type leaves
    /// ManorInfoData null.
    /// </summary>
    void SetAreaData(params object[] args)
    {
        ManorInfoData = args[0] as GuildManorInfoResp;

        OnManorStageChanged();
        UpdateAreaItemsInfo();
        UpdateCurAreaInfo();
        UpdateTimeInfo();
        
        UpdateButtonState();
    }

    void UpdateAreaItemsInfo()
    {
        if (ManorInfoData != null)
        {
            for (int i = 0; i < GuildItemList.Count; i++)
            {
                // Items and manor_info entries are paired by index, so manor_info needs at least
                // GuildItemList.Count entries.
                GuildItemList[i].SetData(ManorInfoData.manor_info[i]);
            }
        }
    }

    /// <summary>
    /// The text depends on the war phase, checked in order: apply, match, start, end. Apply shows
    /// the applied area when price &gt; 0. Match and start depend on CanFight. End shows the
    /// occupied scene when manor_id &gt; 0. Callers make sure ManorInfoData is not null.
    /// </summary>
    void UpdateCurAreaInfo()
    {
        if (GuildManager.instance.IsManorWarApply)
        {
            if (ManorInfoData.price > 0)
            {
                TxtCurApplyAreaName.text = "已报名 : " + MapSceneManager.instance.GetSceneName(GuildManager.instance.GetGuildAreaInfo(ManorInfoData.manor_id).sceneId);
            }
            else
            {
                TxtCurApplyAreaName.text = "未报名";
            }
        }
        else if (GuildManager.instance.IsManorWarMatch)
        {
            if (CanFight())
            {
                TxtCurApplyAreaName.text = "获得资格";
            }
            else
            {
                TxtCurApplyAreaName.text = "未获得资格";
            }
        }
        else if (GuildManager.instance.IsManorWarStart)
        {
            if (CanFight())
            {
                TxtCurApplyAreaName.text = "争夺中 : " + MapSceneManager.instance.GetSceneName(GuildManager.instance.GetGuildAreaInfo(ManorInfoData.manor_id).sceneId);
            }
            else
            {
                TxtCurApplyAreaName.text = "未获得资格";
            }
        }
        else if (GuildManager.instance.IsManorWarEnd)
        {
            if (ManorInfoData.manor_id > 0)
            {
                var data = GuildManager.instance.GetGuildAreaInfo(ManorInfoData.manor_id);
                var sceneData = MapSceneManager.instance.getMapInfo(data.sceneId);
                TxtCurApplyAreaName.text = sceneData.sceneName;
            }
            else
            {
                TxtCurApplyAreaName.text = "未占领";
            }
        }
        else
        {
            TxtCurApplyAreaName.text = string.Empty;
        }


    }

    /// <summary>
    /// Entering the war area needs both a running war and this guild taking part. Otherwise, a
    /// guild that owns a manor sends ENTER_MANOR_REQ, but only if its area info resolves. Any other
    /// case shows tip 2317.
    /// </summary>
    void OnClickGotoWar(GameObject go)
    {
        if (GuildManager.instance.IsManorWarStart && CanFight())
        {
            Facade.Instance.SendNotification(GuildCommand.NAME, null, "GOTO_GUILD_AREA");
        }
        else if (GuildManager.instance.MyGuildOwndManor != null)
        {
            var data = GuildManager.instance.GetGuildAreaInfo(GuildManager.instance.MyGuildOwndManor.manor_id);
            if (data != null)
            {
                ProtocolManager.instance.SendMessage(CommandCode.ENTER_MANOR_REQ, null);
            }
        }
        else
        {
            TipsManager.ShowTip(2317);
        }
    }

    void OnClickRuleInfo(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarManorRule");
    }


}
