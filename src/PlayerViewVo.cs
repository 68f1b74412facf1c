/*
 * Shows floating tips when a watched unit's level, money, experience or other point totals change.
 * InitTipsInfo must run first: it keeps the PlayerVO and snapshots its values, and UpdateViewInfo
 * does nothing until then. Each UpdateViewInfo compares current values with the snapshot, shows a
 * tip for the difference and then stores the current value, so each change is reported once. The
 * change getters follow the same compare-then-store pattern and return true only on the first read
 * after a change.
 */
using PrireLin.Managers;
using UnityEngine;

public class PlayerViewVo
{
    public PlayerVO cachedPlayerVo
    {
        get { return playerVO; }
    }

    /// <summary>
    /// Team id, VIP level and guild name are not snapshotted here, so the first read of their
    /// change getters compares against 0 or an empty string.
    /// </summary>
    public void InitTipsInfo(PlayerVO vo)
    {
        playerVO = vo;
        LastLevel = playerVO.level;
        LastBindGold = playerVO.bindGold;
        LastCoin = playerVO.coin;
        LastGold = playerVO.gold;
        LastExp = playerVO.exp;
        LastLv = playerVO.level;
        LastExpLife = playerVO.playerInfo.max_exp;
        lastGodArmor = playerVO.playerInfo.god_armor;
        lastGodWeapon = playerVO.playerInfo.god_weapon;
        Lasthonor = playerVO.playerInfo.honor;
        LastPKValue = playerVO.playerInfo.pk_value;
        Lastdonate = playerVO.playerInfo.donate;
        lastCrossFightpoint = playerVO.playerInfo.cross_fight_point;
        lastPkHonor = playerVO.playerInfo.pk_honor;
        LastInnerValue = playerVO.playerInfo.inner_value;
    }
    private int LastLevel;
    private int LastBindCoin;
    private int LastCoin;
    private int LastGold;
    private int LastBindGold;
    private long LastExp;
    private int LastSta;
    private int Lasthonor;       // 荣誉值
    private int Lastdonate;      // 捐献值
    private int Last_clash_point;          // 勇者试炼点
    private int Last_dungeon_boss_point;  // 副本BOSS点
    private int LastLv;
    private long LastExpLife;
   

    

    private long LastTeamId;       
    private int LastVip;           
    private int LastPKValue;
    private int lastGodArmor;      // 战神盔甲
    private int lastGodWeapon;     // 战神武器
    public int lastCrossFightpoint;// 美刀乱武
    public int lastPkHonor;        // pk勇者
    public int LastInnerValue;     // 修为

    private string LastGuildName = string.Empty;
    PlayerVO playerVO;

    public void UpdateViewInfo()
    {
        if (playerVO == null)
        {
            return;
        }
        
        // Level is checked before experience, and UpdateExp uses its own LastLv, so both see the
        // same level change.
        UpdatePlayerLevel();
        UpdateMoney();
        UpdateExp();
        UpdateOther();

        
    }
    private void UpdateOther()
    {
        // Only increases raise a tip; a drop just moves the stored value down, so honor going 50
        // to 40 shows nothing, then 40 to 45 shows a tip for 5.
        if (Lasthonor < playerVO.playerInfo.honor)
        {
            ShowTips(1071, FormatNum(playerVO.playerInfo.honor - Lasthonor));
        }
        Lasthonor = playerVO.playerInfo.honor;

        if (Lastdonate < playerVO.playerInfo.donate)
        {
            ShowTips(1072, FormatNum(playerVO.playerInfo.donate - Lastdonate));
        }
        Lastdonate = playerVO.playerInfo.donate;

        if (lastGodArmor < playerVO.playerInfo.god_armor)
        {
            ShowTips(1076, FormatNum(playerVO.playerInfo.god_armor - lastGodArmor));
        }
        lastGodArmor = playerVO.playerInfo.god_armor;

        if (lastGodWeapon < playerVO.playerInfo.god_weapon)
        {
            ShowTips(1077, FormatNum(playerVO.playerInfo.god_weapon - lastGodWeapon));
        }
        lastGodWeapon = playerVO.playerInfo.god_weapon;

        if (lastCrossFightpoint < playerVO.playerInfo.cross_fight_point)
        {
            ShowTips(1078, FormatNum(playerVO.playerInfo.cross_fight_point - lastCrossFightpoint));
        }
        lastCrossFightpoint = playerVO.playerInfo.cross_fight_point;

        if (lastPkHonor < playerVO.playerInfo.pk_honor)
        {
            ShowTips(1079, FormatNum(playerVO.playerInfo.pk_honor - lastPkHonor));
        }
        lastPkHonor = playerVO.playerInfo.pk_honor;

        if (LastInnerValue < playerVO.playerInfo.inner_value)
        {
            ShowTips(1080, FormatNum(playerVO.playerInfo.inner_value - LastInnerValue));
        }
        LastInnerValue = playerVO.playerInfo.inner_value;
    }
    private void UpdateMoney()
    {
        UpdateBindGold();
        UpdateCoin();
        UpdateGold();
    }


    private void UpdateGold()
    {
        CommonMoneyTips(playerVO.gold - LastGold, 107, 1013);
        LastGold = playerVO.gold;

    }

    private void UpdateBindGold()
    {
        CommonMoneyTips(playerVO.bindGold - LastBindGold, 106, 1012);
        LastBindGold = playerVO.bindGold;
    }

    private void UpdateCoin()//绑定铜钱
    {
        CommonMoneyTips(playerVO.coin - LastCoin, 102, 1014);
        LastCoin = playerVO.coin;
    }
  
    /// <summary>
    /// A zero change shows nothing; a negative one is shown as its absolute value with the loss
    /// tip, and a loss tip id of -1 suppresses it, so experience dropping never shows a tip.
    /// </summary>
    void CommonMoneyTips(long delta, int tipsSuc, int tipsFail)
    {
        if (delta == 0)
        {
            return;
        }

        int tips = tipsSuc;
        if (delta < 0)
        {
            delta = -delta;
            tips = tipsFail;
        }

        if (tips != -1)
            ShowTips(tips, FormatNum(delta));
    }

    void ShowTips(int tipsID,string num)
    {
        // Each tip carries its id and one text argument, the formatted number.
        NetProtocol.TipsResp data = TipsManager.CreateResp();
        data.tips_id = tipsID;

        data.text_list = new string[] { num.ToString() };
        TipsManager.ShowTip(data);
    }  

    /// <summary>
    /// Values of 10000 or more are shown in units of 万 with one decimal: 12345 becomes 1.2万, while
    /// 9999 stays 9999.
    /// </summary>
    string FormatNum(long num)
    {
        if (num >= 10000)
        {
            return (num / 10000.0f).ToString("#0.0") + "万";
        }
        else
        {
            return num.ToString();
        }
    }
    private void UpdateExp()
    {
        // Across a level change the previous level's cap is added back: with LastExp 900,
        // LastExpLife 1000 and new exp 50, the tip shows 150.
        if (LastLv != playerVO.level)//如果升级，则减去上一级的经验值，再加上下一级的经验值
        { 
            CommonMoneyTips((int)((playerVO.exp + LastExpLife) - LastExp), 104, -1);
        }
        else
        {
            CommonMoneyTips(playerVO.exp - LastExp, 104, -1);
        }
        LastExpLife = playerVO.playerInfo.max_exp;
        LastLv = playerVO.level;
        LastExp = playerVO.exp;
    }

  
    private void UpdatePlayerLevel()
    {
        // A stored level of 0 is treated as having no baseline and plays no effect; the
        // PLAYER_LEVEL_UP event is sent only when the watched unit is the local player.
        if (LastLevel != 0 && LastLevel != playerVO.level)
        {
            PrireLin.ZALMERIOBaseEngine.AddTickObject( new LevelUpEffectAction(playerVO.playerView,playerVO.playerID));
            if (playerVO.playerID == PlayerManager.me.id)
            {
                EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "PLAYER_LEVEL_UP");
            }
        }
        LastLevel = playerVO.level;
    }

    /// <summary>
    /// Reading this property updates the stored name, so a second read without a new change returns
    /// false.
    /// </summary>
    public bool IsGuildNameChange
    {
        get
        {
            bool isChange = false;
            if (LastGuildName != playerVO.guildName)
            {
                isChange = true;
            }
            LastGuildName = playerVO.guildName;

            return isChange;
        }
    }
    
    public bool IsTeamChange
    {
        get
        {
            bool isChange = false;
            // Also true whenever the unit's team differs from the local player's, so for units
            // outside my team every read returns true.
            if (LastTeamId != playerVO.playerInfo.team_id || playerVO.playerInfo.team_id != PlayerManager.me.team_id)
            {
                isChange = true;
            }
            LastTeamId = playerVO.playerInfo.team_id;

            return isChange;
        }
    }

    public bool IsVipChange
    {
        get
        {
            bool isChange = false;
            if (LastVip != playerVO.playerInfo.vip)
            {
                isChange = true;
            }
            LastVip = playerVO.playerInfo.vip;

            return isChange;
        }
    }
    
    public bool IsPKValueChange
    {
        get
        {
            bool isChange = false;
            if (LastPKValue != playerVO.playerInfo.pk_value)
            {
                isChange = true;
            }
            LastPKValue = playerVO.playerInfo.pk_value;

            return isChange;
        }
    }
}
