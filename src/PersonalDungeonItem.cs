/*
 * Shows one personal-dungeon entry: boss art, remaining entry count, lock conditions, rewards for
 * the player's career, and the item cost to enter. SetInfo must run before the challenge button is
 * usable, because it stores the template and works out whether the player has enough of the entry
 * cost item. The click handler then checks that flag and the entry count held by DungeonsManager
 * before it sends the enter request. Reward slots are kept in slotList and reused across SetInfo
 * calls.
 */
using Config;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;
using System.Collections.Generic;

public class PersonalDungeonItem : MonoBehaviour
{
	public UILabel txtBossName;
	public UITexture imgBoss;
	public UIButton btnChallenge;
	public GameObject rewardObj;

	public UISprite sprKilled;
	public GameObject UnlockMask;
	public UILabel txtUnlock;
	public TextureAssetLoader bossLoader;

	public UIGrid gridItemList;
	/// <summary>
	/// Reward slots created by initReward; later calls update these in place and only create new
	/// ones when more are needed.
	/// </summary>
	List<CommonItemSlot> slotList = new List<CommonItemSlot>();

	public GameObject EnterCost;    // 进入消耗
    public UILabel TxtEnterCostCount;   // 进入消耗物品数量
    public CommonItemSlot CostItemSlot; // 进入消耗物品
    public UILabel RemainTimes; // 剩余次数

	/// <summary>
	/// Set by SetInfo and read by the click handler, so the button should not be clicked before
	/// SetInfo has run.
	/// </summary>
	DungeonTemplate template;

	/// <summary>
	/// Set by SetInfo: true when there is no entry cost or when the backpack holds enough of the
	/// first cost item.
	/// </summary>
	bool _enterCostGoodsEnough = false;

	void Start ()
	{
		Pool.GetComponent<UIEventListener>(btnChallenge).onClick = OnClickedBtnChallenge;
		// Clicking the cost item opens the panel that shows where that material comes from, using
		// the config id of the item currently in the slot.
		CostItemSlot.OnClickCommonItemSlot = (GameObject go) =>
        {
            TipsManager.ShowMaterialOutPutPanel(CostItemSlot.Item.itemcfg.id, new CloseParam());
        };
	}

 	/// <summary>
 	/// Runs three checks in order: the entry cost item, then the entry count, and only then sends
 	/// DUNGEON_ENTER_REQ with the template's dungeon id and layer.
 	/// </summary>
 	void OnClickedBtnChallenge(GameObject go)
 	{
 		if (!_enterCostGoodsEnough)
        {
            TipsManager.ShowTip("材料不足");
            return;
        }
 		NetProtocol.IdTimesKill singleDungeon = DungeonsManager.instance.GetSingleDungeonTimes(template.dungeonId);
        // A null record means the dungeon has not been entered yet, so the count check is skipped
        // and entry is allowed.
        if (singleDungeon != null)
        {
            if (singleDungeon.times >= template.enterCount)
            {
                TipsManager.ShowTip("已无进入次数");
                return;
            }
        }
 		NetProtocol.DungeonEnterReq msg = new NetProtocol.DungeonEnterReq();
        msg.dungeon_id = template.dungeonId;
        msg.dungeon_layer = (short)template.dungeonLayer;
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_ENTER_REQ, msg);

 	}

 	/// <summary>
 	/// Fills the entry from a template and works out whether the dungeon can be entered;
 	/// PersonalDungeonPanel calls it again on every info change.
 	/// </summary>
 	public void SetInfo(DungeonTemplate template)
 	{
 		this.template = template;
 		txtBossName.text = template.passCondition;

        // 剩余次数
        NetProtocol.IdTimesKill singleDungeon = DungeonsManager.instance.GetSingleDungeonTimes(template.dungeonId);
        if (singleDungeon != null)
        {
            // Example: enterCount 3 and times 1 gives 2/3 in the first colour; times 3 gives 0/3
            // in the second colour.
            RemainTimes.text = (singleDungeon.times < template.enterCount ? "[6bcfff]" : "[ff4848]") + "剩余次数：" + (template.enterCount - singleDungeon.times) + "/" + template.enterCount;
        }
        else
        {
            RemainTimes.text = "[6bcfff]剩余次数：" + template.enterCount  + "/" + template.enterCount;
        }
 		// With no entries left, both the lock mask and the challenge button are hidden.
 		if (singleDungeon != null && singleDungeon.times >= template.enterCount)
 		{
			UnlockMask.SetActive(false);
        	btnChallenge.gameObject.SetActive(false);
 		}
 		else
 		{
	 		// DungeonsManager decides whether the dungeon is unlocked. If it is locked, the mask
	 		// is shown with the unmet conditions and the button stays visible but disabled.
	 		bool isUnlock = DungeonsManager.instance.CheckDungeonActive(template, CondType.R9_player_level);
	 		if (isUnlock)
	 		{
	 			UnlockMask.SetActive(false);
	 			btnChallenge.isEnabled = true;
	           	btnChallenge.gameObject.SetActive(singleDungeon == null || singleDungeon.times < template.enterCount);
	        }
	        else
	        {
	        	UnlockMask.SetActive(true);
	        	initDungeonCond(template);
		        btnChallenge.isEnabled = false;
	        }
        }

        if (template.background != null && template.background.Count > 0)
        {
            bossLoader.gameObject.SetActive(true);
            // Only the first background entry is loaded; MakeBossImgSnap runs as the load
            // callback.
            bossLoader.SetAsset(template.background[0], MakeBossImgSnap);
        }
        else
        {
            bossLoader.gameObject.SetActive(false);
        }



        initReward(template);


        // Reset on every call so a template without an entry cost leaves no stale value behind
        // from an earlier template.
        _enterCostGoodsEnough = true;
        EnterCost.SetActive(this.template.enterCost.Count > 0);
        if (EnterCost.activeSelf == false)
        {
            return;
        }

        // Only the first cost entry is checked. Example: costParam 2 with 1 in the backpack makes
        // the flag false and colours the count with colorString07.
        int goodsId = this.template.enterCost[0].costType;
        int needGoodsCount = this.template.enterCost[0].costParam;
        int haveGoodsCount = ItemManager.instance.SpecifyItemCount(goodsId);
        _enterCostGoodsEnough = haveGoodsCount >= needGoodsCount;
        CostItemSlot.UpdateSlot(goodsId);
        TxtEnterCostCount.text = (_enterCostGoodsEnough ? ColorConst.colorStringA : ColorConst.colorString07) + "x" + this.template.enterCost[0].costParam;
    }

    /// <summary>
    /// Defers MakePixelPerfect through DelayCallManager, so it runs after the texture has been
    /// assigned and not inside the load callback itself.
    /// </summary>
    void MakeBossImgSnap()
    {
        DelayCallManager.Instance().AddDelay((object args) =>
        {
            imgBoss.MakePixelPerfect(); //根据加载出来的图片调整
        });
    }

 	/// <summary>
 	/// Builds the unlock text by adding a phrase for each unmet condition: type 1 level, 2 power, 3
 	/// VIP, 9 inner level. Met conditions and other types add nothing. The phrases are joined with
 	/// no separator.
 	/// </summary>
 	public void initDungeonCond(DungeonTemplate template)
    {
        List<Cond> conds = template.conds;
        string label = string.Empty;
        for (int i = 0; i < conds.Count; i++)
        {
            switch (conds[i].type)
            {
                case 1:
                    label += PlayerManager.me.lv >= conds[i].value ? "" : "Lv." + conds[i].value + "解锁";
                    break;
                case 2:
                    label += PlayerManager.me.power >= conds[i].value ? "" : "战力" + conds[i].value + "解锁";
                    break;
                case 3:
                    label += PlayerManager.me.vip >= conds[i].value ? "" : "VIP" + conds[i].value + "解锁";
                    break;
                case 9:
                    label += PlayerManager.me.inner_lv >= conds[i].value ? "" : conds[i].value + "转解锁";
                    break;
                default:
                    break;
            }
        }
        txtUnlock.text = label;
    }

    private void initReward(DungeonTemplate template)
    {

		// Picks the mainOutput entry whose id equals the player's career; its nums are goods ids.
		IdNums idNums = template.mainOutput.Find(h => h.id == PlayerManager.me.career);
        for (int i = 0; i < idNums.nums.Count; i++)
        {
        	Goodscfg goodsCfg = ItemManager.instance.GetGoodsCfg(idNums.nums[i]);
			// Goods with no config are skipped, so the slot index and i can drift apart.
			if (goodsCfg == null)	continue;

        	if (slotList.Count > i)
				slotList[i].UpdateSlotWithLocalNameLabel(idNums.nums[i], 1, gameObject);
			else
			{
				CommonItemSlot slot = UIManager.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, gridItemList.gameObject) as CommonItemSlot;
				slot.UpdateSlotWithLocalNameLabel(idNums.nums[i], 1, gameObject);
				slot.border.gameObject.SetActive(true);
				slot.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				slotList.Add(slot);
			}
			// Mathf.Min keeps the index inside slotList.
			slotList[Mathf.Min(i, slotList.Count - 1)].txtItemNum.color = Color.white;
			// The count label is hidden for goods whose config type is 1.
			slotList[Mathf.Min(i, slotList.Count - 1)].txtItemNum.gameObject.SetActive(goodsCfg.type != 1);
        }
        gridItemList.Reposition();
        
    }
}
