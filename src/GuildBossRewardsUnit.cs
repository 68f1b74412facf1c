/*
 * A single reward row inside the boss rewards panel. The first UpdateContent overload shows the
 * dungeon clear reward, and the second shows one rank-band reward. Each overload fills the labels
 * and item slot and records whether claiming is allowed, the reward type and the dungeon cfg id.
 * OnClickGetRewardsBtn uses those three values to send GuildRewardReq and marks GuildProxy as
 * waiting for the reply. The click handler is added on enable and removed on disable, so
 * re-enabling does not stack handlers.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class GuildBossRewardsUnit : MonoBehaviour
{
    public UILabel progressTxt;
    public UILabel itemNameTxt;
    public UILabel titleTxt;
    public UIButton getRewardsBtn;
    public ClonePrefab itemPrefab;
    public GameObject rewardedTips;

    private bool _canGetRewards = false;
    private byte _rewardsType;
    private int _cfgId;
		
	void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(getRewardsBtn).onClick += OnClickGetRewardsBtn;
    }

	void OnDisable()
	{
		Pool.GetComponent<UIEventListener>(getRewardsBtn).onClick -= OnClickGetRewardsBtn;
	}
	
    public void OnClickGetRewardsBtn(GameObject go)
    {
        // This guard lets the panel's claim-all loop call every row; rows with nothing to claim
        // send nothing.
        if (!_canGetRewards)
            return;
        
        // The button is disabled before sending, so repeated clicks produce no second request.
        getRewardsBtn.isEnabled = false;
		NetProtocol.GuildRewardReq req = new NetProtocol.GuildRewardReq();
        // The cfg id is narrowed to a byte to fit the request field.
        req.cfg_id = (byte)_cfgId;
		req.type = _rewardsType;
        (PureMVC.Patterns.Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy).isWaitingBossRewardResp = true;
		ProtocolManager.instance.SendMessage(CommandCode.GUILD_REWARD_REQ, req);
    }

    public void UpdateContent(int id, Config.GuildDungeonRewardItem item, bool isFinished)
    {
        progressTxt.gameObject.SetActive(false);
        Config.Goodscfg template = ItemManager.instance.GetGoodsCfg(item.itemId);
        if (null == template)
            return;
	

        itemNameTxt.text = template.goodsName + "x" + item.num;
        titleTxt.text = "通关奖励";
        CommonItem goods = new CommonItem(template.id, 1);
        itemPrefab.instance.GetComponent<CommonItemSlot>().UpdateCommonItemSlot(goods, CommonItemSlot.ShowLevelType.strength);

        getRewardsBtn.isEnabled = isFinished;

		// A false flag hides the button and shows the rewarded tip in its place.
		if( false == isFinished )
		{
			getRewardsBtn.gameObject.SetActive(false);
			rewardedTips.SetActive(true);
		}
	
        _canGetRewards = isFinished;
        _rewardsType = (byte)GuildManager.REWARDS_TYPE.First;
        _cfgId = id;
    }

    public void UpdateContent(int id, int lastRank, Config.RankGuildDungeonRewardItem item, bool canRewards, byte myRank)
    {
        progressTxt.gameObject.SetActive(false);

        if (item.guildDungeonRewardItem.Count <= 0)
        {
            return;
        }

        Config.Goodscfg template = ItemManager.instance.GetGoodsCfg(item.guildDungeonRewardItem[0].itemId);
        if (null == template)
            return;

        itemNameTxt.text = template.goodsName + "x" + item.guildDungeonRewardItem[0].num;
        // When a band covers one rank, the title names that rank. Otherwise it names the range,
        // e.g. lastRank 3 and rank 10 give "第4~10名". The first band is passed its own rank as
        // lastRank, so its title is always the single-rank form.
        if (item.rank - lastRank <= 1)
        {
            titleTxt.text = "参与奖励-输出达到第" + item.rank + "名";
        }
        else
        {
            titleTxt.text = "参与奖励-输出达到第" + (lastRank+1) + "~" + item.rank + "名";
        }
        CommonItem goods = new CommonItem(template.id, 1);

        itemPrefab.instance.GetComponent<CommonItemSlot>().UpdateCommonItemSlot(goods, CommonItemSlot.ShowLevelType.strength);
        getRewardsBtn.gameObject.SetActive(canRewards);
        // For a single-rank band, the tip shows when claiming is not allowed and myRank equals the
        // band's rank. For a range band, it shows when lastRank < myRank <= rank, e.g. 3 < 5 <=
        // 10.
        if (item.rank - lastRank <= 1)
        {
            bool isRanked = myRank == item.rank;
            rewardedTips.SetActive(canRewards ? false : isRanked);
        }
        else
        {
            rewardedTips.SetActive(!canRewards && (lastRank < myRank && (!(item.rank < myRank))));
        }

        _canGetRewards = canRewards;
        _rewardsType = (byte)GuildManager.REWARDS_TYPE.Rank;
        _cfgId = id;
    }
}
