/*
 * Fills one VIP dungeon card from a DungeonTemplate and sends the enter request when its challenge
 * button is pressed. SetInfo is the entry point. It stores the template and writes the remaining
 * entries. It then chooses between a hidden button, an enabled one, or a lock mask with unlock
 * text. It also writes the level requirement, loads the boss art and hint sprite from the
 * background list, and refreshes the reward slots. The click handler rereads the kill-count record
 * rather than relying on the displayed count.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class VipDungeonItem : MonoBehaviour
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
    public UILabel RemainTimes;
    public UISprite ImgVipHint;
    public UILabel txtLv;
    /// <summary>
    /// Reward slots are reused by later SetInfo calls and only ever grow, so refreshing does not
    /// add duplicate children.
    /// </summary>
    List<CommonItemSlot> slotList = new List<CommonItemSlot>();

    private DungeonTemplate template = null;

    // Use this for initialization
    void Start ()
    {
        btnChallenge.GetComponent<UIEventListener>().onClick = OnClickedBtnChallenge;
	}

    private void OnClickedBtnChallenge(GameObject go)
    {
        IdTimesKill killTime = DungeonsManager.instance.GetVipDungeonTimes(template.dungeonId);
        // A missing record counts as no entries used.
        if (null != killTime && killTime.times >= template.enterCount)
        {
            TipsManager.ShowTip("已无进入次数");
            return;
        }
        DungeonEnterReq dibv = new DungeonEnterReq();
        dibv.dungeon_id = this.template.dungeonId;
        dibv.dungeon_layer = (short)this.template.dungeonLayer;
        ProtocolManager.instance.SendMessage(32001, dibv);
    }

    public void SetInfo(DungeonTemplate template)
    {
        this.template = template;
        txtBossName.text = template.passCondition;
        
        IdTimesKill killTime = DungeonsManager.instance.GetVipDungeonTimes(template.dungeonId);
        if (null != killTime)
        {
            // With 1 of 3 used this prints 2/3 in the first colour tag; once the used count
            // reaches 3 the second tag is used.
            RemainTimes.text = (killTime.times < template.enterCount ? "[6bcfff]" : "[ff4848]")  + "剩余次数：" + (template.enterCount - killTime.times) + "/" + template.enterCount;
        }
        else
        {
            RemainTimes.text = "[6bcfff]剩余次数：" + template.enterCount + "/" + template.enterCount;
        }

        // An exhausted dungeon hides both the mask and the button, whatever its unlock state.
        if (null != killTime && killTime.times >= template.enterCount)
        {
            UnlockMask.SetActive(false);
            btnChallenge.gameObject.SetActive(false);
        }
        else if (DungeonsManager.instance.CheckDungeonActive(template, 115))
        {
            // Unlocked: the mask is hidden and the button is shown and enabled.
            UnlockMask.SetActive(false);
            btnChallenge.gameObject.SetActive(null != killTime && killTime.times >= template.enterCount ? false : true);
            btnChallenge.isEnabled = true;
        }
        else
        {
            // Locked: the mask shows, unlock text is built, and the button is disabled.
            UnlockMask.SetActive(true);
            initDungeonCond(template);
            btnChallenge.isEnabled = false;
        }
        initEnterLv(template);

        // background[0] names the boss texture asset and background[1] the hint sprite; each is
        // hidden when its entry is absent.
        if (null != template.background && template.background.Count > 0)
        {
            bossLoader.gameObject.SetActive(true);
            bossLoader.SetAsset(template.background[0], MakeBossImgSnap);
        }
        else
        {
            bossLoader.gameObject.SetActive(false);
        }
        if (null != template.background && template.background.Count > 1)
        {
            ImgVipHint.gameObject.SetActive(true);
            ImgVipHint.spriteName = template.background[1];
        }
        else
        {
            ImgVipHint.gameObject.SetActive(false);
        }
        initReward(template);
    }
    void MakeBossImgSnap()
    {
        // Once the boss asset has loaded, a delayed call resizes the texture to its pixel size.
        DelayCallManager.Instance().AddDelay(
            (args) =>
            {
                imgBoss.MakePixelPerfect();
            }
            , null, 1, true, false, true);
    }
    /// <summary>
    /// 显示解锁条件
    /// </summary>
    /// <param name="template"></param>
    public void initDungeonCond(DungeonTemplate template)
    {
        // Only condition type 3 adds text: a VIP requirement above the player's VIP level appends
        // VIP plus that level. For example, VIP 5 required at VIP 3 gives VIP5 followed by the
        // unlock suffix. When nothing is appended, the mask is hidden and the label is set empty.
        List<Cond> conds = template.conds;
        string desc = string.Empty;
        for (int i = 0; i < conds.Count; i++)
        {
            int type = conds[i].type;
            switch (type)
            {
                case 3:
                    desc += PlayerManager.me.vip < conds[i].value ? ("VIP" + conds[i].value) : string.Empty;
                    break;
            }
        }
        if (desc != string.Empty)
        {
            desc += "解锁";
        }
        else
        {
            UnlockMask.gameObject.SetActive(false);
        }
        txtUnlock.text = desc;
    }
    /// <summary>
    /// 显示进入等级要求
    /// </summary>
    /// <param name="template"></param>
    public void initEnterLv(DungeonTemplate template)
    {
        // Type 1 is compared with the player's level and type 9 with inner_lv. Each overwrites the
        // label, so the last matching condition wins. colorString07 marks a shortfall and
        // colorString06 a met requirement.
        List<Cond> conds = template.conds;
        for (int i = 0; i < conds.Count; i++)
        {
            int type = conds[i].type;
            switch (type)
            {
                case 1:
                    txtLv.text = PlayerManager.me.lv < conds[i].value ? ColorConst.colorString07 : ColorConst.colorString06;
                    txtLv.text += "进入等级：LV" + conds[i].value;
                    break;
                case 9:
                    txtLv.text = PlayerManager.me.inner_lv < conds[i].value ? ColorConst.colorString07 : ColorConst.colorString06;
                    txtLv.text += "进入等级：" + conds[i].value + "转";
                    break;
            }
        }
    }
    //初始化奖励
    private void initReward(DungeonTemplate template)
    {
        // Picks the output entry whose id equals the player's career; its nums are goods ids.
        IdNums mainOutput = template.mainOutput.Find(
            delegate(IdNums h) 
            { 
                return h.id == PlayerManager.me.career; 
            }
            );
        int slotIndex = 0;
        for (int i = 0; i < mainOutput.nums.Count; i++)
        {
            Goodscfg gcfg = ItemManager.instance.GetGoodsCfg(mainOutput.nums[i]);
            // Ids with no goods config are skipped without using a slot, so slotIndex counts only
            // shown items.
            if (gcfg == null)
            {
                continue;
            }

            if ( slotList.Count > slotIndex )
            {
	            slotList[slotIndex].UpdateSlotWithLocalNameLabel(mainOutput.nums[i], 1, base.gameObject);
            }
            else
            {
	            // New slots are created under the grid, given a border and scaled to 0.8.
	            CommonItemSlot slot = (CommonItemSlot)UIManager.instance.CreateUIView(UIManager.ObjectType.OT_ITEM , 
		            gridItemList.gameObject , string.Empty );
	            slot.UpdateSlotWithLocalNameLabel(mainOutput.nums[i], 1, base.gameObject); 
	            slot.border.gameObject.SetActive(true);
	            slot.gameObject.transform.localScale = new Vector3( 0.8f , 0.8f , 0.8f );
	            slotList.Add( slot );
            }
            slotList[slotIndex].txtItemNum.color = Color.white;
            // The count label is hidden for goods of type 1.
            slotList[slotIndex].txtItemNum.gameObject.SetActive( gcfg.type != 1 );
            slotIndex++;
        }
        // Lays out the grid again after slots are added or updated.
        gridItemList.Reposition();
    }
}
