/*
 * Shows an in-battle camp war panel that switches between siege info and a guild damage ranking.
 * _Init draws the title, wires the title button to flip isDamage, and starts a loop. Once per
 * second the loop refreshes whichever view is visible. All data comes from CampWarManager fields;
 * UpdateRank consumes its rank response and the isRankChanged flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
using Config;

public class NewCampWarShowPanel : Panel {

	/// <summary>
	/// Most ranking rows shown in poolRank.
	/// </summary>
	const int SHOW_LENGTH = 3;

	//排行榜
	public GameObject damageRank;

	//攻城战
	public GameObject info;
	public UILabel title;


	//横幅
	public UIButton banner;

	//标题点击
	public UIButton titleButton;

    //血量百分比
    public UILabel percent;

    //血量条
    public UIProgressBar hpBar;

    //攻城战剩余时间

    public UILabel remainTime;


    //攻城战霸主
    public UILabel belong;

    //攻城战留守时间
    public UILabel stayTime;
    bool isDamage = false;

	public PoolViewItem poolRank;
	public PoolViewItem poolSelf;

    /// <summary>
    /// Boss HP fraction defaults to 1 when no HP response exists. For example, cur 250 and max 1000
    /// gives 0.25 and "25%". The cast truncates, so 0.999 shows "99%". With no stage response the
    /// remaining time is 0. Stay time is acc_time + (now − join_time): acc 120, join 1000 and now
    /// 1060 give 180.
    /// </summary>
    public void UpdateInfo()
    {
        float headResp = 1f;

        if (ManagerTemplate<CampWarManager>.instance.bossHpResp != null)
        {
            headResp = ManagerTemplate<CampWarManager>.instance.bossHpResp.cur * 1.0f / ManagerTemplate<CampWarManager>.instance.bossHpResp.max;
        }

        hpBar.value = headResp;

        percent.text = ((int)(headResp * 100)).ToString() + "%";

        long targetTime = TimeManager.instance.CurServerTimeSec();

        if (ManagerTemplate<CampWarManager>.instance.stageResp != null)
        {
            targetTime = ManagerTemplate<CampWarManager>.instance.stageResp.next_time;
        }

        remainTime.text = GuildHallPanel.GetTimeStr(targetTime - TimeManager.instance.CurServerTimeSec());

        var enterInfo = ManagerTemplate<CampWarManager>.instance.nCEIR;

        int acc_time = 0;
        
        int join_time = 0;

        if (enterInfo != null)
        {
            acc_time = enterInfo.acc_time;
            join_time = enterInfo.join_time;
        }

        stayTime.text = GuildHallPanel.GetTimeStr(acc_time + TimeManager.instance.CurServerTimeSec() - join_time);

        belong.text = ManagerTemplate<CampWarManager>.instance.masterResp.name;
    }

	protected override void _Init()
    {
        UpdateTitle();
		Pool.GetComponent<UIEventListener>(titleButton).onClick = (GameObject e)=>{
			isDamage = !isDamage;
			UpdateTitle();
		};

        Pool.GetComponent<UIEventListener>(banner).onClick = (GameObject e)=>{
        };

		StartCoroutine(Loop());
    }

	void UpdateTitle()
	{
		string st;
		if (isDamage)
		{
			st = "伤害排名";
		}
		else
		{
			st = "攻城战";
		}

		title.text = st;

		info.SetActive(!isDamage);
		damageRank.SetActive(isDamage);

	}

	/// <summary>
	/// Runs until the component stops its coroutines or is destroyed. Only the visible view is
	/// refreshed each second.
	/// </summary>
	IEnumerator Loop()
	{
		while(true)
		{
			if(!isDamage)
			{
				UpdateInfo();
			}
			else
			{
				UpdateRank();
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Runs only when CampWarManager has flagged a new response, and it clears the flag. The top
	/// min(count, 3) guilds fill poolRank; existing rows are reused, and a new row is added only at
	/// index ≥ ItemCount. The scan stops early once it is past the top rows and the player's own
	/// guild has been found.
	/// </summary>
	void UpdateRank()
	{
		if(!ManagerTemplate<CampWarManager>.instance.isRankChanged)
		{
			return;
		}

		if(ManagerTemplate<CampWarManager>.instance.guildRankResp == null)return;

		ManagerTemplate<CampWarManager>.instance.isRankChanged = false;
		CampBattleGuildInfo[] all = ManagerTemplate<CampWarManager>.instance.guildRankResp.guilds;

		int currentCount = poolRank.ItemCount;
		bool flag = false;
		int allLength = all.Length;

		if(allLength == 0)poolRank.Init();

		CampBattleGuildInfo selfData = null;
		long guild_id = PlayerManager.me.guild_id;
		int showLength = allLength<SHOW_LENGTH?allLength:SHOW_LENGTH;

        GuildAreaItem cell;

        for (int i = 0; i < allLength;i++ )
        {
            CampBattleGuildInfo guildResp = all[i];

			if(selfData == null)
            {
                var guild = guildResp;
                if(guild.id == guild_id)
                {
                    selfData = guild;
                }
            }

			if (i < showLength)
			{
				if(i >= currentCount)
				{
					cell = poolRank.Add<GuildAreaItem>();
					flag = true;
				}
				else
				{
					cell = poolRank.GetList<GuildAreaItem>()[i];
				}

                cell.SetData(guildResp, false);
			}
            else if(selfData != null)
			{
                break;
			}
        }
        
		// Repositions only when rows were added, because reused rows keep their layout.
		if(flag)
		{
			poolRank.Reposition(false);
		}

		bool firstShow = poolSelf.ItemCount == 0;

		// poolSelf is initialised when it has no row yet or when the ranking is empty.
		if(firstShow || allLength == 0)poolSelf.Init();

		// If the player's guild is not in the list, it returns before clearing guildRankResp.
		if(selfData == null)
		{
			return;
		}

		if(firstShow)
		{
            cell = poolSelf.Add<GuildAreaItem>();
		}
		else
		{
            cell = poolSelf.GetList<GuildAreaItem>()[0];
		}

		cell.SetData(selfData,true);

		if(firstShow)
		{
			poolSelf.Reposition(false);
		}

		// Drops the consumed response. The next update then waits for a new one as well as the
		// flag.
		ManagerTemplate<CampWarManager>.instance.guildRankResp = null;
	}
}
