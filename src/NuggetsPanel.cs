/*
 * Panel for the guild dungeon. It shows the remaining challenge attempts and the dungeon rules,
 * and drives one button that enters the dungeon, resets attempts for a cost, or explains why
 * neither is possible. Used attempts and used resets come from the guild manager's mDGSSR. The
 * attempt limit comes from the dungeon data for the player's level, and the reset limit from the
 * VIP privilege. _Init runs again on GUILD_NUGGETS_UPDATED while the panel is enabled, and the
 * click handler acts on the state chosen by InitButtonType.
 */
using UnityEngine;
using System.Text;
using NetProtocol;
using PrireLin.Managers;
using Config;
using PureMVC.Patterns;

public class NuggetsPanel : Panel
{
    public UILabel mLabelTips;
    public UILabel mLabelCanNotClick;
    public UIButton mButtonEnter;

    public GameObject ResetCost;
    public UISprite ResetCostSprite;
    public UILabel ResetCostLabel;

    private ButtonType mButtonType = ButtonType.None;
    /// <summary>
    /// VIP level that would grant another reset. It is filled in by GetResetChallengeTimesType and
    /// stays 0 unless the result is NextVIP.
    /// </summary>
    private int mNextVIPLevel = 0;

    /// <summary>
    /// CurVIP: the current VIP level still has resets left. NextVIP: a higher VIP level would grant
    /// one. CanNot: neither applies.
    /// </summary>
    public enum ResetVIP
    {
        CurVIP,
        NextVIP,
        CanNot,
    }

    private ResetVIP mResetType = ResetVIP.CanNot;

    /// <summary>
    /// None hides the button and shows the cannot-click label instead.
    /// </summary>
    private enum ButtonType
    {
        None,
        Enter,
        CountNotEnough,
        CanReset,
    }

    public void OnUpdatePanel(object[] args = null)
    {
        _Init();
    }

    public static ResetVIP GetResetChallengeTimesType()
    {
        int lv = 0;
        return GetResetChallengeTimesType(out lv);
    }


    public static ResetVIP GetResetChallengeTimesType(out int next_lv)
    {
        ResetVIP type = ResetVIP.CanNot;
        // When mDGSSR has not arrived yet, the used-reset count is taken as zero.
        int had_reset_times = ManagerTemplate<GuildManager>.instance.mDGSSR == null ? 0 : ManagerTemplate<GuildManager>.instance.mDGSSR.reset_times;
        next_lv = 0;
        // Example: a privilege of 2 resets with 1 used gives CurVIP. With 2 used, the next
        // privilege value is checked instead.
        if (ManagerTemplate<VipManager>.instance.GetVipPrivilegeInt(PlayerManager.me.vip, VipManager.PrivilegeType.GuildDungeonResetNum) > had_reset_times)
        {
            type = ResetVIP.CurVIP;
        }
        else
        {
            int? next_time = ManagerTemplate<VipManager>.instance.GetNextPrivilegeIntValue(PlayerManager.me.vip, VipManager.PrivilegeType.GuildDungeonResetNum);
            // The value from GetNextPrivilegeIntValue is compared with the player's VIP level and
            // returned as next_lv. NextVIP is chosen only when that value is above the current
            // level.
            if (next_time != null && PlayerManager.me.vip < next_time)
            {
                type = ResetVIP.NextVIP;
                next_lv = next_time.Value;
            }
            else
            {
                type = ResetVIP.CanNot;
            }

        }
        return type;
    }

    public static int GetChallengeCurTimes()
    {
        if (ManagerTemplate<GuildManager>.instance == null || ManagerTemplate<GuildManager>.instance.mDGSSR == null)
        {
            return 0;
        }
        return ManagerTemplate<GuildManager>.instance.mDGSSR.used_times;
    }

    /// <summary>
    /// Returns 0 and logs an error when the managers or mDGSSR are not ready, or when no dungeon
    /// data matches the player's level. Callers then see no attempts.
    /// </summary>
    public static int GetChallengeMaxTimes()
    {
        if (ManagerTemplate<DungeonsManager>.instance == null ||
            ManagerTemplate<GuildManager>.instance == null ||
            ManagerTemplate<GuildManager>.instance.mDGSSR == null)
        {
            JZLog.LogError("Wait for data init ......");
            return 0;
        }

        Config.DungeonTemplate dungeonData = ManagerTemplate<DungeonsManager>.instance.GetCurDungeonDataByLv(PlayerManager.me.lv, (int)DungeonsType.DUNGEON_GUILD);

        if (dungeonData == null)
        {
            JZLog.LogError("Design , YOUR ERROR!!! You have not configure the dungeon mission data , player lv == " + PlayerManager.me.lv);
            return 0;
        }
        return dungeonData.enterCount;
    }

    protected override void _Start()
    {
        Pool.GetComponent<UIEventListener>(mButtonEnter).onClick = OnClickEnterMission;
    }

    #region private func
    protected override void _OnEnable()
    {
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "GUILD_NUGGETS_UPDATED", OnUpdatePanel);
    }

    protected override void _OnDisable()
    {
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "GUILD_NUGGETS_UPDATED", OnUpdatePanel);
    }


    protected override void _Init()
    {
        // When the function is not open for the player, the text and the button keep whatever
        // state they had before.
        if(!ManagerTemplate<PlayerManager>.instance.isOpenUI((int)FunctionIdDefine.GUILD_NUGGET))
        {
            return;
        }
        StringBuilder builder = new StringBuilder();
        int now_times = GetChallengeCurTimes();
        int max_times = GetChallengeMaxTimes();

        // When used attempts reach the limit, the count shows 0 in red; otherwise, for example, 1
        // used out of 3 shows "2/3". A limit of 0 (data not ready) takes this branch and shows
        // "0/0".
        if (now_times >= max_times)
        {
            builder.AppendLine(ColorConst.colorStringA + "[fff072]挑战次数：[ff0000]" + 0 + "/" + max_times + "[-]");
        }
        else
        {
            builder.AppendLine(ColorConst.colorStringA + "[fff072]挑战次数：" + (max_times - now_times) + "/" + max_times + "[-]");
        }
        builder.AppendLine(ColorConst.colorStringA + "副本规则：[-]");
        // The dungeon data is read without a null check here, so it must exist for the player's
        // level.
        builder.AppendLine(ManagerTemplate<DungeonsManager>.instance.GetCurDungeonDataByLv(PlayerManager.me.lv, (int)DungeonsType.DUNGEON_GUILD).passCondition);

        mLabelTips.text = builder.ToString();
        InitButtonType();
    }

    /// <summary>
    /// A type other than None is applied as given. None makes the method work out the state from
    /// attempts and resets.
    /// </summary>
    private void InitButtonType(ButtonType type = ButtonType.None)
    {
        if (type == ButtonType.None)
        {
            if (GetChallengeCurTimes() < GetChallengeMaxTimes())
            {
                type = ButtonType.Enter;
            }
            else
            {
                mResetType = GetResetChallengeTimesType(out mNextVIPLevel);
                // The extra check repeats the CurVIP test against the current used-reset count, so
                // CanReset needs resets left at the current VIP level.
                if (mResetType == ResetVIP.CurVIP&&ManagerTemplate<VipManager>.instance.GetVipPrivilegeInt(PlayerManager.me.vip, VipManager.PrivilegeType.GuildDungeonResetNum)> (ManagerTemplate<GuildManager>.instance.mDGSSR == null ? 0 : ManagerTemplate<GuildManager>.instance.mDGSSR.reset_times))
                {
                    type = ButtonType.CanReset;
                }
                else
                {
                    type = ButtonType.CountNotEnough;
                }
            }
        }
        


        // Both reset states get the same label. CountNotEnough keeps the button visible so that a
        // click can explain why the player cannot reset.
        mButtonEnter.SetButtonLabel(type == ButtonType.CanReset || type == ButtonType.CountNotEnough ? "重置" : "进入副本");
        mButtonType = type;
        mButtonEnter.gameObject.SetActive(mButtonType != ButtonType.None);
        mLabelCanNotClick.gameObject.SetActive(mButtonType == ButtonType.None);
        // The cost row is shown only for CanReset.
        ResetCost.SetActive(type == ButtonType.CanReset);
        if (ResetCost.activeSelf)
        {
            
            Config.DungeonTemplate dungeonData = ManagerTemplate<DungeonsManager>.instance.GetCurDungeonDataByLv(PlayerManager.me.lv, (int)DungeonsType.DUNGEON_GUILD);
            if(dungeonData.resetCost != null && dungeonData.resetCost.Count > 0)
            {
                int nums = ManagerTemplate<GuildManager>.instance.mDGSSR == null ? 0 : ManagerTemplate<GuildManager>.instance.mDGSSR.reset_times;
                // The cost depends on resets already used and is clamped to the last entry; for
                // example, with 3 costs and 5 resets used, index 2 is used.
                Config.CurNum cost_num = dungeonData.resetCost[nums < dungeonData.resetCost.Count ? nums : dungeonData.resetCost.Count - 1];
                ResetCostSprite.spriteName = CurrencyUtil.P2G(cost_num.type).ToString();
                // The amount is colored with colorString07 when the player does not have enough of
                // the currency.
                ResetCostLabel.text = (ManagerTemplate<PlayerManager>.instance.CheckCurrencyEnough(cost_num) ? ColorConst.colorStringA : ColorConst.colorString07) + cost_num.num;
            }
            else
            {
                // When no reset costs are configured, the cost row is hidden even for CanReset.
                ResetCost.SetActive(false);
            }
        }
        
    }

    private void OnClickEnterMission(GameObject go)
    {
        Config.DungeonTemplate dungeonData = ManagerTemplate<DungeonsManager>.instance.GetCurDungeonDataByLv(PlayerManager.me.lv, (int)DungeonsType.DUNGEON_GUILD);
        switch (mButtonType)
        {
            case NuggetsPanel.ButtonType.Enter:
                if (dungeonData == null)
                {
                    JZLog.LogError("Design , YOUR ERROR1!! You have not configure the dungeon mission data , player lv == " + PlayerManager.me.lv);
                    return;
                }
                // The enter config is stored on the guild manager before the entry request goes
                // out as a DungeonsCommand notification with type DUNGEONS_FLOOR_ENTER.
                ManagerTemplate<GuildManager>.instance.SetNuggetDungeonEnterCfg(dungeonData);
                NetProtocol.DungeonEnterReq reqEnter = new NetProtocol.DungeonEnterReq();
                reqEnter.dungeon_id = dungeonData.dungeonId;
                reqEnter.dungeon_layer = (short)dungeonData.dungeonLayer;
                Facade.Instance.SendNotification(DungeonsCommand.NAME, reqEnter, "DUNGEONS_FLOOR_ENTER");
                ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
                break;

            case NuggetsPanel.ButtonType.CountNotEnough:
                // When a higher VIP level would grant resets, the VIP jump panel opens with a tip
                // naming that level. Otherwise a plain tip explains that no attempts are left.
                if (mResetType == ResetVIP.NextVIP)
                {
                    CloseParam param = new CloseParam();
                    param.name = "UI/Prefab/Dungeons/FloorPanel";
                    param.funEx = "6";
                    string tipstr = OTManager.instance.GetOT("vip_too_low_for_function",new string[] { "重置" })+ "\n" + OTManager.instance.GetOT("level_up_vip_to_get_more_times", new string[] { mNextVIPLevel.ToString() });

                    JumpVIPPanel.Show(tipstr, param);
                }
                else
                {
                    TipsManager.ShowTip("次数不足,无法进入");
                }


                break;
            case NuggetsPanel.ButtonType.CanReset:
                ProtocolManager.instance.SendMessage((int)MessageType.GUILD_DUNGEONS_RESET_TIMES_REQ);
                break;


        }
        // The red point is cleared on every click, whatever the button state.
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_NUGGEST_ONRIGHTBUTTON", false);
    }

    #endregion
}
