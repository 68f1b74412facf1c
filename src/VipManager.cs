/*
 * Loads the VIP level table and the recharge card table at init, listens for protocol replies and
 * game events, and answers queries about VIP privileges, rewards and recharge cards. Entering a
 * map requests the reward list with message 13071; the reply replaces rewardList, refreshes the
 * VIP and recharge panels if they are open, and updates the normal-rewards red point. A 13386 push
 * replaces the sorted list of levels with daily rewards and updates that red point. lastVip and
 * lastVipExp are set to -1 by reset and captured on hero info, so player-info updates can detect
 * VIP level and experience changes. Privilege values are raw strings per level and function id,
 * parsed on demand as bool, int or a list of id/count pairs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Config;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Net;
using PrireLin.Net.Protocol;
using PrireLin.Managers;

public partial class VipManager : ManagerTemplate<VipManager>
{
    #region Constant
    /// <summary>
    /// Level value that VipMaxLv skips and that HasVipExperience compares against;
    /// GetCurrentVipRewardsLevel also uses it as its "none found" sentinel.
    /// </summary>
    public const int VIP_EXPERIENCE = 98;

    /// <summary>
    /// Level value that VipMaxLv skips when computing VIP_MAX_LV.
    /// </summary>
    public const int VIP_TEJIE = 99;

    public const int RECHARGE_NIANKA_INDEX = 2;

    public const int RECHARGE_YUEKA_INDEX = 1;
    #endregion

    /// <summary>
    /// VIP table rows keyed by level, each holding privilege entries and daily rewards; GetData and
    /// most queries search it.
    /// </summary>
    private Config.VipDataTbl _data;
    /// <summary>
    /// Per-level reward states from the 13071 reply, replaced as a whole on each reply.
    /// </summary>
    private List<VipRewardInfo> rewardList;
    private Config.CardConfigTbl cardConfigTpl;
    /// <summary>
    /// Baseline for detecting VIP experience changes; -1 after reset, so the first update counts as
    /// a change unless hero info arrives first.
    /// </summary>
    private int lastVipExp;
    public int lastVip;
    public bool isNeedComeBack;
    /// <summary>
    /// Levels with unclaimed daily rewards, kept sorted ascending so index 0 is the lowest.
    /// </summary>
    private byte[] _availableDailyRewards;
    /// <summary>
    /// Set only by the 13111 reply; stays 0 until one arrives.
    /// </summary>
    private int lastFreeHornTimes;

    #region Function

    protected override void OnInit()
    {
        // reset removes the listeners first, so the Add calls below never register the same
        // handler twice.
        reset();
        _data = ConfigDataManage.getInstance().VipDataTbl;

        // Needs _data, because GetDailyReward calls GetData; with the still empty reward array the
        // red point starts off.
        _UpdateDailyRewardsRedPoint();

        cardConfigTpl = ConfigDataManage.getInstance().CardConfigTbl;

        ProtocolManager.AddListener(13071, OnRewardListResp);
        ProtocolManager.AddListener(13111, OnUpdateFreeHornTimesResp);

        ProtocolManager.AddListener<PtAction<SynVipDailyRewardResp>>(13386, _OnUpdateDailyRewards);

        EventManager.instance.AddEventListener(EventManager.instance, "FIRST_ENTER_MAP", OnSceneEntered);
        EventManager.instance.AddEventListener(PlayerManager.instance, "UPDATE_PLAYER_INFO_VIP", OnUpdatePlayerInfo);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", OnGetHeroInfo);
        // Must be non-null before _UpdateNormalRewardsRedPoint, which searches it through
        // GetAwardData.
        rewardList = new List<VipRewardInfo>();
        VipMaxLv();
        _UpdateNormalRewardsRedPoint();
    }

    /// <summary>
    /// Static and only ever raised by VipMaxLv, so a second init can never lower it.
    /// </summary>
    public static int VIP_MAX_LV = 1;
    /// <summary>
    /// Finds the highest table level other than the two reserved values; e.g. levels 0 to 10 plus
    /// 98 and 99 give 10.
    /// </summary>
    private int VipMaxLv()
    {
        List<Config.VipData> dataList = _data.data;
        for (int i = 0; i < dataList.Count; i++)
        {
            int vipLv = dataList[i].level;
            if ((vipLv > VIP_MAX_LV)
                && (vipLv != VIP_EXPERIENCE)
                && (vipLv != VIP_TEJIE))
                VIP_MAX_LV = dataList[i].level;
        }
        return VIP_MAX_LV;
    }

    private void _InitRedPoint()
    {
        _UpdateNormalRewardsRedPoint();
        _UpdateDailyRewardsRedPoint();
    }

    private void _UpdateNormalRewardsRedPoint()
    {
        VipRewardInfo info = GetAwardData(GetCurrentVipRewardsLevel());
        // Shown only when the record for the level picked by GetCurrentVipRewardsLevel exists and
        // is in the available state.
        RedPointManager.instance.updateRedPoint("VIP_NORMAL_REWARDS", info != null && (int)VipStatue.VIP_AWAR_AVAILABLE == info.state);
    }

    private void _UpdateDailyRewardsRedPoint()
    {
        bool hasClaimed = true;
        int level = 0;
        // Only hasClaimed is used here; it comes back false exactly when availableDailyRewards is
        // non-empty.
        VipReward reward = ManagerTemplate<VipManager>.instance.GetDailyReward(ref hasClaimed, ref level);

        RedPointManager.instance.updateRedPoint("VIP_DAILY_REWARDS", !hasClaimed);
    }

    private void _OnUpdateDailyRewards(int errCode, SynVipDailyRewardResp resp)
    {
        if (errCode == 0)
        {
            availableDailyRewards = resp.vip;
            // Sorts in place so that GetDailyReward's first entry is the lowest pending level.
            Array.Sort(availableDailyRewards);
            _UpdateDailyRewardsRedPoint();
            EventManager.instance.DispatchEvent(ManagerTemplate<VipManager>.instance, "VIP_DAILY_REWARDS_UPDATED");
        }
    }

    public byte[] availableDailyRewards
    {
        get
        {
            // Lazily substitutes an empty array, so callers can read Length without a null check.
            if (_availableDailyRewards == null)
            {
                this._availableDailyRewards = new byte[0];
            }
            return _availableDailyRewards;
        }
        private set
        {
            _availableDailyRewards = value;
        }
    }

    private void OnUpdateFreeHornTimesResp(params object[] args)
    {
        // args[1] carries the decoded reply.
        this.lastFreeHornTimes = (args[1] as CardFreeHornTimesResp).times;
    }

    /// <summary>
    /// Captures the baseline that OnUpdatePlayerInfo compares against.
    /// </summary>
    private void OnGetHeroInfo(params object[] args)
    {
        lastVip = PlayerManager.me.vip;
        this.lastVipExp = PlayerManager.me.vip_exp;
    }

    private void OnUpdatePlayerInfo(params object[] args)
    {
        bool isChangeVipGrade = GetVipFlag();
        if (isChangeVipGrade)
        {

            CloseParam cp = null;
            // When set, the VIP panel is opened with close parameters that name the festival
            // panel, with funEx "0".
            if (this.isNeedComeBack)
            {
                cp = new CloseParam();
                cp.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
                cp.funEx = "0";
            }
            UIManager.instance.ShowUIPanel("UI/Prefab/Vip/VipPanel", true, string.Empty, 0, cp, 100, false);
            // Updated only after the panel is shown, so GetVipFlag stays true until the change has
            // been handled.
            this.lastVip = PlayerManager.me.vip;

        }
        // Open VIP and recharge panels are refreshed on a level change or on any experience
        // change.
        if (isChangeVipGrade || PlayerManager.me.vip_exp != lastVipExp)
        {
            this.lastVipExp = PlayerManager.me.vip_exp;

            VipView panel = UIManager.instance.getPanel("UI/Prefab/Vip/VipPanel") as VipView;
            if (null != panel)
            {
                panel.UpateVipInfo();
            }
            RechargeView panel2 = UIManager.instance.getPanel("UI/Prefab/Recharge/RechargePanel") as RechargeView;
            if (null != panel2)
            {
                panel2.UpdateVipInfo();
            }
        }
    }

    /// <summary>
    /// True whenever the current level differs from lastVip, including the -1 left by reset.
    /// </summary>
    private bool GetVipFlag()
    {
        if (PlayerManager.me.vip == this.lastVip)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Requests the reward list with no payload; the reply arrives in OnRewardListResp under the
    /// same id.
    /// </summary>
    private void OnSceneEntered(params object[] args)
    {
        SocketManager.instance.SendMessage(13071, null);
    }

    private void OnRewardListResp(params object[] args)
    {
        PlayerVipRewardListResp resp = args[1] as PlayerVipRewardListResp;
        // Copies the reply's list into a fresh List, so later Find calls search only the new data.
        rewardList = new List<VipRewardInfo>(resp.list);

        VipView panel = UIManager.instance.getPanel("UI/Prefab/Vip/VipPanel") as VipView;
        if (null != panel)
        {
            panel.UpateVipInfo();
        }
        RechargeView panel2 = UIManager.instance.getPanel("UI/Prefab/Recharge/RechargePanel") as RechargeView;
        if (null != panel2)
        {
            panel2.UpdateVipInfo();
        }

        _UpdateNormalRewardsRedPoint();
        Facade.Instance.SendNotification("vip_update_panel");
    }

    /// <summary>
    /// Both ref arguments are overwritten on every call, and the reward returned is the first daily
    /// reward whose career passes CheckCareer, or null if none does.
    /// </summary>
    public VipReward GetDailyReward(ref bool hasClaimed, ref int vip)
    {
        hasClaimed = true;
        VipReward reward = null;
        VipData data = null;
        if (availableDailyRewards.Length > 0)
        {
            hasClaimed = false;
            // Pending rewards win: the lowest pending level is reported as unclaimed.
            vip = availableDailyRewards[0];
            data = GetData(vip);
            reward = data.dailyReward.Find(e =>
            {
                return ManagerTemplate<PlayerManager>.instance.CheckCareer((short)e.career);
            });
        }
        else
        {
            hasClaimed = true;
            // With nothing pending, the player's own level is used and the experience level maps
            // to 0; e.g. vip 98 looks up row 0.
            vip = PlayerManager.me.vip == VIP_EXPERIENCE ? 0 : PlayerManager.me.vip;
            data = GetData(vip);
            reward = data.dailyReward.Find(e =>
            {
                return ManagerTemplate<PlayerManager>.instance.CheckCareer((short)e.career);
            });
        }
        return reward;
    }

    /// <summary>
    /// Picks the level whose rewards the normal red point and panels should show.
    /// </summary>
    public int GetCurrentVipRewardsLevel()
    {
        int vipLvId;
        // VIP_EXPERIENCE doubles as the "none found" sentinel, so only available levels below it
        // can replace it.
        int finalVipLvID = VipManager.VIP_EXPERIENCE;

        // A player at the experience level always gets that level back, whatever rewardList holds.
        if (ManagerTemplate<VipManager>.instance.HasVipExperience()) return VipManager.VIP_EXPERIENCE;

        List<VipRewardInfo> awardList = ManagerTemplate<VipManager>.instance.GetAwardList();
        for (vipLvId = 0; vipLvId < awardList.Count; vipLvId++)
        {
            VipRewardInfo rewardInfo = awardList[vipLvId];
            if (rewardInfo.state == (int)VipStatue.VIP_AWAR_AVAILABLE)
            {
                // Keeps the lowest available level; e.g. available levels 5 and 3 give 3. vipLvId
                // is only the list index.
                if (finalVipLvID > rewardInfo.level)
                    finalVipLvID = rewardInfo.level;
            }
        }
        // With nothing available, the player's level is used, with 0 shown as 1.
        if (finalVipLvID == VIP_EXPERIENCE)
        {
            finalVipLvID = PlayerManager.me.vip == 0 ? 1 : PlayerManager.me.vip;
        }
        return finalVipLvID;
    }

    /// <summary>
    /// Returns null when no card has that id.
    /// </summary>
    public CardConfig GetVipCardConfig(int index)
    {
        return cardConfigTpl.data.Find(e => e.id == index);
    }

    /// <summary>
    /// Returns the product id of the first card whose rmb equals money, or an empty string.
    /// </summary>
    public string GetVIPProductIdByMoney(int money)
    {
        for (int i = 0; i < cardConfigTpl.data.Count; i++)
        {
            if (cardConfigTpl.data[i].rmb == money)
            {
                return cardConfigTpl.data[i].proId;
            }
        }
        return string.Empty;
    }

    public string GetVIPProductIdByIndex(int index)
    {
        for (int i = 0; i < cardConfigTpl.data.Count; i++)
        {
            if (cardConfigTpl.data[i].id == index)
            {
                return cardConfigTpl.data[i].proId;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Scans the activity card list, skipping null entries, and returns null when the array is null
    /// or no id matches.
    /// </summary>
    public CardInfo GetVipCardInfo(int index)
    {
        if (NewActivityManager.instance.CIR.card_infos == null)
        {
            return null;
        }
        int totalAmount = NewActivityManager.instance.CIR.card_infos.Length;
        CardInfo cardInfo = null;
        for (int i = 0; i < totalAmount; i++)
        {
            cardInfo = NewActivityManager.instance.CIR.card_infos[i];
            if (cardInfo != null && cardInfo.id == index)
            {
                return cardInfo;
            }
        }
        return null;
    }


    public VipRewardInfo GetAwardData(int level)
    {
        return rewardList.Find(e => e.level == level);
    }

    public List<VipRewardInfo> GetAwardList()
    {
        return rewardList;
    }

    #region Privilege

    /// <summary>
    /// Returns the lowest level from 1 to VIP_MAX_LV that has any entry for the function, whatever
    /// its value, or 0.
    /// </summary>
    public int getVipLevelByFunctionId(int functionId)
    {
        for (int i = 1; i <= VIP_MAX_LV; i++)
        {
            string str = ManagerTemplate<VipManager>.instance.GetVipPrivilege(i, functionId);
            if (str != null)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取配置中的VIP等级数据
    /// </summary>
    public VipData GetData(int vip)
    {
        // Returns null when the table has no row for that level.
        return _data.data.Find(e => e.level == vip);
    }

    public string GetVipPrivilege(int id)
    {
        return GetVipPrivilege((int)PlayerManager.me.vip, id);
    }

    /// <summary>
    /// Returns the raw parms string, or null when either the level row or the function entry is
    /// missing.
    /// </summary>
    public string GetVipPrivilege(int vip, int functionID)
    {
        VipData data = GetData(vip);
        if (null == data)
        {
            return null;
        }

        VipPrivilege privilege = data.privilege.Find(e => e.function == functionID);
        if (null == privilege)
        {
            return null;
        }

        return privilege.parms;
    }

    /// <summary>
    /// 获取各vip等级所对应的免费次数
    /// </summary>
    public int GetVipFreeTimes(string freeDesc)
    {
        int times;
        // Any parse failure, including null input, is logged and counts as 0.
        try
        {
            times = int.Parse(freeDesc);
        }
        catch (Exception e)
        {
            JZLog.LogError("Function 'GetVipFreeTimes' Not apply to the desc : " + freeDesc + "  error : " + e.ToString(), string.Empty);
            times = 0;
        }

        return times;
    }

    /// <summary>
    /// Returns the count paired with id, or 0 when id is absent, the string is null or too short,
    /// or parsing throws.
    /// </summary>
    public int GetVipFreeTimesByID(string freeDesc, int id)
    {
        try
        {
            List<KeyValuePair<int, int>> list = ParseVipExtraTimes(freeDesc);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Key == id)
                {
                    return list[i].Value;
                }
            }
        }
        catch (Exception e)
        {
            JZLog.LogError("Function 'GetVipFreeTimesByID' Not apply to the desc : " + freeDesc + "  error : " + e.ToString(), string.Empty);
            return 0;
        }

        return 0;
    }

    /// <summary>
    /// Parses pair lists of the form "[{id,count},{id,count}]"; e.g. "[{101, 2},{102,3}]" loses
    /// spaces and brackets, splits into "{101,2" and "102,3}", and yields (101,2) and (102,3).
    /// </summary>
    public List<KeyValuePair<int, int>> ParseVipExtraTimes(string str)
    {
        List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
        if (str == null)
        {
            return list;
        }
        str = str.Replace(" ", string.Empty);
        // After spaces are removed, anything shorter than "[{1,2}]" gives an empty list.
        if (str.Length < 7)
        {
            return list;
        }

        str = str.Replace("[", string.Empty);
        str = str.Replace("]", string.Empty);
        // Splitting on the "},{" separator leaves a stray brace on the first and last piece, which
        // ParseSingleVipExtraTimes strips.
        string[] strArr = str.Split(new string[] { "},{" }, StringSplitOptions.None);
        for (int i = 0; i < strArr.Length; i++)
        {
            list.Add(ParseSingleVipExtraTimes(strArr[i]));
        }
        return list;
    }

    private KeyValuePair<int, int> ParseSingleVipExtraTimes(string str)
    {
        str = str.Replace("{", string.Empty);
        str = str.Replace("}", string.Empty);
        // Only the first two fields are read; fewer than two, or non-numeric text, throws to the
        // caller.
        string[] strArr = str.Split(new string[] { "," }, StringSplitOptions.None);
        return new KeyValuePair<int, int>(int.Parse(strArr[0]), int.Parse(strArr[1]));
    }

    /// <summary>
    /// 获取VIP特权
    /// </summary>
    public bool GetVipPrivilegeBool(int vip, int functionId)
    {
        string str = GetVipPrivilege(vip, functionId);
        if (null == str)
        {
            return false;
        }

        // Missing privileges read as false; text that is not a boolean throws.
        return bool.Parse(str);
    }

    /// <summary>
    /// Missing privileges read as 0; text that is not an integer throws.
    /// </summary>
    public int GetVipPrivilegeInt(int vip, int functionId)
    {
        string str = GetVipPrivilege(vip, functionId);
        if (null == str)
        {
            return 0;
        }

        return int.Parse(str);
    }

    /// <summary>
    /// VIP特权是否开启
    /// </summary>
    public bool IsVipPrivilegeAvailable(int id)
    {
        return IsVipPrivilegeAvailable((int)PlayerManager.me.vip, id);
    }

    /// <summary>
    /// Walks the table in stored order and returns the level of the first entry for id whose parms
    /// parse as true; "false" entries are skipped, and any unparseable value ends the search with
    /// null.
    /// </summary>
    public int? GetVipPrivilegeAvailableLevel(int id)
    {
        foreach (var data in _data.data)
        {
            foreach (var privilege in data.privilege)
            {
                if (privilege.function == id)
                {
                    try
                    {
                        if (bool.Parse(privilege.parms))
                        {
                            return data.level;
                        }
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// VIP特权是否开启
    /// </summary>
    public bool IsVipPrivilegeAvailable(int vip, int id)
    {
        bool result = false;
        string str = GetVipPrivilege(vip, id);
        if (null != str)
        {
            try
            {
                // Unparseable text leaves the result false rather than throwing.
                result = bool.Parse(str);
            }
            catch (Exception)
            {
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the first table level above vip whose integer value for id beats the value at vip;
    /// e.g. 2 at vip 3, 2 at level 4 and 4 at level 5 give 5. Returns null when no level is higher.
    /// </summary>
    public int? GetNextPrivilegeIntValue(int vip, int id)
    {
        int desValue = GetVipPrivilegeInt(vip, id);
        foreach (var data in _data.data)
        {
            if (data.level <= vip)
                continue;

            var privilege = data.privilege.Find(e => e.function == id);
            if (privilege != null)
            {
                int value = int.Parse(privilege.parms);
                // Rows are visited in table order, so the first qualifying row wins.
                if (value > desValue)
                    return data.level;
            }
        }
        return null;
    }

    public int? GetNextDungeonResetVipLevel(int vip, int id, int dungeonId)
    {
        // The baseline count comes from the player's current VIP level, while the vip argument
        // only decides which table rows are skipped.
        string str = ManagerTemplate<VipManager>.instance.GetVipPrivilege((int)PlayerManager.me.vip, id);
        int desValue = ManagerTemplate<VipManager>.instance.GetVipFreeTimesByID(str, dungeonId);
        foreach (var data in _data.data)
        {
            if (data.level <= vip)
                continue;

            var privilege = data.privilege.Find(e => (e.function == id));
            if (privilege != null)
            {
                int dungeonCount = ManagerTemplate<VipManager>.instance.GetVipFreeTimesByID(privilege.parms, dungeonId);
                // A row qualifies only when its count for dungeonId is strictly greater than the
                // baseline.
                if (dungeonCount > desValue)
                    return data.level;
            }
        }

        return null;
    }

    public int GetDungeonBoosSweepVipLevel()
    {
        return GetPrivilegeVipMinLv(56);
    }

    /// <summary>
    /// Returns the level of the first table row that lists id, whatever its value, or 0.
    /// </summary>
    public int GetPrivilegeVipMinLv(int id)
    {
        int vipLv = 0;
        for (int i = 0; i < _data.data.Count; i++)
        {
            List<VipPrivilege> privilegeList = _data.data[i].privilege;
            for (int j = 0; j < privilegeList.Count; j++)
            {
                if (privilegeList[j].function == id)
                {
                    vipLv = _data.data[i].level;
                    break;
                }
            }
            // 0 means both "not found" and a level-0 match, so a level-0 match does not stop the
            // scan and a later row listing id replaces it.
            if (vipLv != 0) break;
        }
        return vipLv;
    }

    public bool HasVipExperience()
    {
        bool result = PlayerManager.me.vip == VIP_EXPERIENCE;
        return result;
    }

    public BuffData GetVipExperienceBuff()
    {
        List<BuffData> buffList = ManagerTemplate<PlayerManager>.instance.MyBuff();
        // Returns null when the player has no buff of that type.
        return buffList.Find(e => (e.infoCfg.dataType == BuffType.VipPrivilage));
    }

    /// <summary>
    /// True when any level from 1 to VIP_MAX_LV has a reward record in state 1; the loop checks
    /// every level.
    /// </summary>
    public bool CanGetVIPReward()
    {
        bool result = false;
        for (int vip = 1; vip <= VIP_MAX_LV; vip++)
        {
            VipRewardInfo info = ManagerTemplate<VipManager>.instance.GetAwardData(vip);
            if (info != null && info.state == 1)
            {
                result = true;
            }
        }

        return result;
    }
    public bool GetVipPrivilegeFreeTrumpet()
    {
        return lastFreeHornTimes > 0 ? true : false;
    }

    public int GetFreeTrumpetCount()
    {
        return lastFreeHornTimes;
    }

    #endregion
    protected override void OnDispose()
    {
        reset();
    }

    /// <summary>
    /// Also run before OnInit registers listeners, so handlers are always removed before they are
    /// added again.
    /// </summary>
    private void reset()
    {
        // The -1 values make GetVipFlag report a change on the next player-info update unless
        // OnGetHeroInfo resets the baseline first.
        lastVipExp = -1;
        lastVip = -1;

        ProtocolManager.RemoveListener(13071, OnRewardListResp);
        ProtocolManager.RemoveListener<PtAction<SynVipDailyRewardResp>>(13386, _OnUpdateDailyRewards);

        EventManager.instance.RemoveEventListener(EventManager.instance, "FIRST_ENTER_MAP", OnSceneEntered);
        EventManager.instance.RemoveEventListener(PlayerManager.instance, "UPDATE_PLAYER_INFO_VIP", OnUpdatePlayerInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", OnGetHeroInfo);

    }

    #endregion

    #region VIP和充值卡图片显示

    /// <summary>
    /// Shows VIP digit sprites and a card sprite for a player, then re-lays out the grid; nVipList
    /// needs three entries for levels at or above VIP_MAX_LV.
    /// </summary>
    public void GetPlayerVipAndCardInfo(int vip, byte card, UIGrid nGrid, UISprite[] nVipList, UISprite Card)
    {
        // Everything is hidden first, so a vip of 0 shows no VIP sprites.
        for (int i = 0; i < nVipList.Length; i++) nVipList[i].gameObject.SetActive(false);
        Card.gameObject.SetActive(false);

        if (vip > 0)
        {
            if (vip < VIP_MAX_LV)
            {
                nVipList[0].spriteName = "PH_TB_11";
                nVipList[0].gameObject.SetActive(true);
                // Below the max level, the second sprite's number is vip + 1; e.g. vip 4 shows
                // "PH_TB_11" and "PH_TB_5".
                nVipList[1].spriteName = "PH_TB_" + (vip + 1).ToString();
                nVipList[1].gameObject.SetActive(true);
            }
            else if (vip == VIP_MAX_LV)
            {
                nVipList[0].spriteName = "PH_TB_11";
                nVipList[0].gameObject.SetActive(true);
                nVipList[1].spriteName = "PH_TB_2";
                nVipList[1].gameObject.SetActive(true);
                nVipList[2].spriteName = "PH_TB_1";
                nVipList[2].gameObject.SetActive(true);
            }
            else
            {
                // Levels above VIP_MAX_LV, such as the two reserved levels, use a fixed
                // three-sprite set.
                nVipList[0].spriteName = "PH_TB_11";
                nVipList[0].gameObject.SetActive(true);
                nVipList[1].spriteName = "PH_TB_12";
                nVipList[1].gameObject.SetActive(true);
                nVipList[2].spriteName = "PH_TB_13";
                nVipList[2].gameObject.SetActive(true);
            }
        }

        // Card 2, card 1 and every other value each set a sprite, so the card sprite is always
        // shown.
        if (card == 2)
        {
            Card.spriteName = "ZJM_AN_91";
            Card.gameObject.SetActive(true);
        }
        else if (card == 1)
        {
            Card.spriteName = "ZJM_AN_90";
            Card.gameObject.SetActive(true);
        }
        else
        {
            Card.spriteName = "tiynu";
            Card.gameObject.SetActive(true);
        }

        // Run last, so the grid lays out only the sprites that were just activated.
        nGrid.Reposition();
    }
    #endregion

}
