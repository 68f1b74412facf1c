/*
 * Panel listing a guild boss dungeon's clear reward and each rank-band reward, with a claim-all
 * button. UpdateContent(cfg, progress) sizes the list, fills each GuildBossRewardsUnit, and
 * enables claim-all if any reward is still claimable. While the panel is enabled, the
 * progress-updated event calls the no-argument overload, which re-fetches this dungeon's progress
 * from GuildManager by cfg_id.
 */
using UnityEngine;
using PrireLin.Managers;

public class GuildBossRewardsView : Panel
{
    public PhalanxBox rewardsList;
    public UIButton btnGetAllRewards;
    
    private Config.GuildDungeon _cfgData;
    private NetProtocol.GuildDungeonProgress _progressData;
    private bool _hasAnyRewards = false;

    protected override void _OnEnable()
    {
        base._OnEnable();
        Pool.GetComponent<UIEventListener>(btnGetAllRewards).onClick += _OnClickGetAllRewards;
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_DUNGEON_PROGRESS_UPDATED", _OnGuildDungeonUpdated);
    }

    protected override void _OnDisable()
    {
        base._OnDisable();
		Pool.GetComponent<UIEventListener>(btnGetAllRewards).onClick -= _OnClickGetAllRewards;
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_DUNGEON_PROGRESS_UPDATED", _OnGuildDungeonUpdated);
    }

    public void UpdateContent(Config.GuildDungeon cfgData, NetProtocol.GuildDungeonProgress progress)
    {
        _cfgData = cfgData;
        _progressData = progress;
        _hasAnyRewards = false;

        // The row count is one personal row if there are any personal rewards, plus one row per
        // rank band. For example, 2 personal rewards and 3 bands give 4 rows, because only
        // personalRewards[0] is displayed.
        int resetCount = cfgData.personalRewards.Count <= 0 ? 0 : 1;//可能没有个人奖励
        resetCount += cfgData.rankRewards.Count;//加上排名奖励
        rewardsList.Reset(resetCount, 1, cfgData.personalRewards.Count + cfgData.rankRewards.Count);

        // The personal reward is claimable when the dungeon is finished and is_rewarded holds no
        // Normal marker.
        bool hasRewarded = System.Array.Exists(progress.is_rewarded, (e) => e == (byte)GuildManager.REWARDED.Normal);
        if (progress.is_finish == 1 && !hasRewarded)
            _hasAnyRewards = true;

        if (cfgData.personalRewards.Count > 0)
            rewardsList.items[0].GetComponent<GuildBossRewardsUnit>().UpdateContent(cfgData.id, cfgData.personalRewards[0], progress.is_finish == 1 && !hasRewarded);

        int curRank = GuildManager.GetMyRewardsRank(cfgData, progress);
        // hasRewarded is reused here to check for the Rank marker instead.
        hasRewarded = System.Array.Exists(progress.is_rewarded, (e) => e == (byte)GuildManager.REWARDED.Rank);
        if (curRank > 0 && !hasRewarded)
            _hasAnyRewards = true;

        int i = cfgData.personalRewards.Count <= 0 ? 0 : 1;//可能没有个人奖励，所以需要0或者1
        // Seeding lastRank with the first band's rank makes the first band render as a single-rank
        // row.
        int lastRank = cfgData.rankRewards[0].rank;
        int j = 0;
        // i walks the rows after the optional personal row, and j walks the rank bands in order.
        // Only the band whose rank equals the player's reward rank is marked claimable.
        while (i < rewardsList.items.Count)
        {
            rewardsList.items[i].GetComponent<GuildBossRewardsUnit>().UpdateContent(cfgData.id, lastRank, cfgData.rankRewards[j], curRank == cfgData.rankRewards[j].rank && !hasRewarded, progress.rank);
            lastRank = cfgData.rankRewards[j].rank;
            i++;j++;
        }
        
        btnGetAllRewards.isEnabled = _hasAnyRewards;
    }

    public void UpdateContent()
    {
        if (null != _cfgData && null != _progressData)
        {
            // Finds this dungeon's progress in the latest boss list. If there is no match, the
            // panel keeps its current contents.
            var newProgress = System.Array.Find(GuildManager.instance.bossDungeonResp.boss_list, (e) => e.cfg_id == _progressData.cfg_id);
            if (null != newProgress)
                UpdateContent(_cfgData, newProgress);
        }  
    }

    private void _OnGuildDungeonUpdated(params object[] args)
    {
        UpdateContent();
    }
	
    private void _OnClickGetAllRewards(GameObject go)
    {
        // Clicks every row. Rows that cannot claim ignore the click, so only claimable rewards
        // send requests.
        for (int i = 0; i < rewardsList.items.Count; i++)
        {
            rewardsList.items[i].GetComponent<GuildBossRewardsUnit>().OnClickGetRewardsBtn(null);
        }
    }
	
}
