/*
 * Renders one guild boss dungeon card from a server progress record: attempts left, boss name and
 * model, a finished or not-open badge, the killer, and either a fight button, a reward button or
 * neither. SetData stores the record, resolves its config by cfg_id and drives every widget from
 * the two. The reward item list is built only on the first SetData. Greying depends on the stored
 * record, so both OnEnable and SetData call PlayGray. Clicking the reward button checks killer or
 * level rules and then opens GuildBossRewardsView with the same config and progress.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class GuildBossItem : MonoBehaviour
{
    public UIButton btnGetReward;
    public UIButton btnStartFight;
    public UIButton btnStartFightGrey;
    public UILabel txtTitle;
    public UILabel txtKiller;
    public UILabel txtGetTips;
    public UITexture txtBossView;
    public TextureAssetLoader bossLoader;
    public UIGrid gridItemList;
    public GameObject itemTemplate;
    public UISprite spTipsIcon;
    public UILabel TimesLabel;
    public UIScrollView scrollView;
    public Color timesEnoughColor;
    public Color timesNotEnoughColor;

    private NetProtocol.GuildDungeonProgress curData;
    private Config.GuildDungeon configData;
    private bool isItemListInited;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGetReward).onClick = OnClickedGetReward;
        Pool.GetComponent<UIEventListener>(btnStartFight).onClick = OnStartFight;	
	}

    public void SetData(NetProtocol.GuildDungeonProgress data)
    {

        // A total of 0 shows no counter. Otherwise the label is remaining/total, e.g. total 3 with
        // 1 entered gives "2/3".
        if (data.total_times == 0)
        {
            TimesLabel.text = string.Empty;
        }
        else
        {
            TimesLabel.text = (data.total_times - data.enter_times) + "/" + data.total_times;
        }

        // With total 0 and nothing entered, the remaining count is 0, so the not-enough color is
        // used even though the label is empty.
        if (data.total_times - data.enter_times > 0)
        {
            TimesLabel.color = timesEnoughColor;
        }
        else
        {
            TimesLabel.color = timesNotEnoughColor;
        }

        curData = data;
        configData = GuildManager.instance.GetBossDungeonCfgById(curData.cfg_id);

        txtTitle.text = configData.bossName;
        bossLoader.SetAsset(configData.bossStr);

        // The badge shows when the boss is finished or not yet open. If both apply, the finished
        // sprite wins.
        spTipsIcon.gameObject.SetActive(curData.is_finish == 1 || curData.is_open == 0);
        if (curData.is_finish == 1 || curData.is_open == 0)
        {
            spTipsIcon.spriteName = curData.is_finish == 1 ? "GH_boss_yjs" : "GH_boss_wkq";
        }
        
        // An empty killer name is shown as "???".
        string killerStr = curData.killer == string.Empty ? "???" : curData.killer;
        txtKiller.text = "击杀者：" + killerStr;

		PlayGray();

        if (curData.is_finish == 0 && curData.is_open == 1)
        {
            btnStartFight.gameObject.SetActive(true);
            btnGetReward.gameObject.SetActive(false);
            // For an open, unfinished boss, the fight button is re-enabled on each SetData. It is
            // disabled only when a nonzero total has been used up, e.g. 3 entered of 3.
            btnStartFight.isEnabled = true;

            if (curData.total_times != 0 && curData.enter_times >= curData.total_times && curData.is_open == 1)
            {
                btnStartFight.isEnabled = false;
            }
        }
        else if (curData.is_finish == 1 && curData.is_rewarded.Length < 2)
        {
            // A finished boss with fewer than two is_rewarded entries shows the reward button. Its
            // enabled state changes only when there is exactly one entry and that entry is not 2.
            // In every other case it keeps its previous state.
            btnStartFight.gameObject.SetActive(false);
            btnGetReward.gameObject.SetActive(true);
            if( data.is_rewarded.Length == 1 && data.is_rewarded[0] != 2)
            {
                if (GuildManager.GetMyRewardsRank(configData, curData) == 0)
                {
                    //根本没排名，领不了任何奖励
                    btnGetReward.isEnabled = false;
                }
                else
                {
                    btnGetReward.isEnabled = true;
                }
            }
        }
        else
        {
            btnStartFight.gameObject.SetActive(false);
            btnGetReward.gameObject.SetActive(false);
        }

        // The tip shows only for a finished boss with two or more rewarded entries, which is the
        // case where both buttons are hidden.
        txtGetTips.gameObject.SetActive(curData.is_finish == 1 && !(curData.is_rewarded.Length < 2));

        UpdateItemList();
    }

    void OnEnable()
    {
        PlayGray();
    }

    private void UpdateItemList()
    {
        // The guard makes this run once per component, so later SetData calls keep the slots built
        // from the first config's finishRewards.
        if (isItemListInited)
        {
            return;
        }
        isItemListInited = true;

        foreach (var item in configData.finishRewards)
        {
            CommonItemSlot itemSlot = (CommonItemSlot)UIManager.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, gridItemList.gameObject);
            itemSlot.UpdateSlotWithLocalNameLabel(item.itemId, item.num, gameObject);
			itemSlot.border.gameObject.SetActive(true);
        }

        gridItemList.Reposition();
        // The template is hidden after the real slots are created and the grid is laid out.
        itemTemplate.SetActive(false);
    }

    private Texture GetTexture(string name)
    {
        Texture texture = Pool.GetPrefab("UI/Texture/Login/" + name) as Texture;
        return texture;
    }

	private void PlayGray()
	{
		if (null != curData)
		{
			// Greys the card only when the boss is neither open nor finished. A GrayItem component
			// must be on the same object.
			gameObject.GetComponent<GrayItem>().playGray(curData.is_open == 0 && curData.is_finish == 0);
		}
	}

    private void OnStartFight(GameObject go)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GUILD_DUNGEON_ENTER_REQ, null);
    }

    private void OnStartFightGrey(GameObject go)
    {
        TipsManager.ShowTip("今日挑战已达上限");
    }

    private void OnClickedGetReward(GameObject go)
    {
        // Access is allowed for the killer, when the required level is 0, or when the player's
        // level meets it. Otherwise a tip shows the required level.
        if (PlayerManager.me.id == curData.killer_id
            || configData.finishRewardsNeedLv == 0
            || PlayerManager.me.lv >= configData.finishRewardsNeedLv)
        {
            GameObject panelObject = UIManager.instance.ShowUIPanel("UI/Prefab/Guild/Page/Boss/GuildBossRewardsView");
            GuildBossRewardsView panel = panelObject.GetComponent<GuildBossRewardsView>();

            if (null != panel)
                panel.UpdateContent(configData, curData);
        }
        else
        {
            TipsManager.ShowTip("需要达到 " + configData.finishRewardsNeedLv + " 等级才能领取奖励");
        }
    }
	
	private void CheckSuccess()
    {

        // Enables the reward button only for a finished boss with fewer than two rewarded entries.
        btnGetReward.isEnabled = curData.is_finish == 1 && curData.is_rewarded.Length < 2;
    }
}
