/*
 * One row of the daily login list. setOneDayLoginPanelDeta shows the goods of a config day that
 * fit the player's career and sex, and SetState enables the claim button and picks the background.
 * The claim button sends a TAKE_ITEM command carrying the day id.
 */
using System.Collections.Generic;
using System.Linq;
using Config;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class OneDayLoginGift : MonoBehaviour
{
    public UITexture BG3;
    public UILabel DayNumLabel;
    public GameObject item1;

    public UIButton btnTakeItem;
    public GameObject tipPos;
    Config.LoginRewardData currentLoginRewardData;

    int mNumItem = 0;

    List<CommonItemSlot> mItemSlotList = new List<CommonItemSlot>();
    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnTakeItem).onClick = OnClickBtnTakeItem;
    }

    void OnClickBtnTakeItem(GameObject go)
    {
        PlayerLoginRewardReq sendInfo = new PlayerLoginRewardReq();
        // The config id is narrowed to a byte, and setOneDayLoginPanelDeta has to have run before
        // a click.
        sendInfo.index = (byte)currentLoginRewardData.id;
        Facade.Instance.SendNotification(DailyLoginGiftCommand.NAME, sendInfo, DailyLoginGiftNotes.TAKE_ITEM);
    }

    public void setOneDayLoginPanelDeta(Config.LoginRewardData loginRewardData)
    {
        this.currentLoginRewardData = loginRewardData;
        mNumItem = loginRewardData.rewardGoods.Count;
        List<RewardGoods> goodslist = loginRewardData.rewardGoods;
        int index = 0;
        // All slots are hidden first, so slots left over from a day with more goods stay hidden.
        foreach (CommonItemSlot item in mItemSlotList)
        {
            item.gameObject.SetActive(false);
        }
        for (int goodsIndex = 0; goodsIndex < goodslist.Count; goodsIndex++)
        {
            Goodscfg gc = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(goodslist[goodsIndex].goodsId);
            if (gc == null)
            {
                continue;
            }
            // Because && binds tighter than ||, this reads as (career matches and sex matches or
            // is unlimited) or career is unlimited, so a career-unlimited item is shown whatever
            // its sex.
            if (gc.career == PlayerManager.me.career && (gc.sex == PlayerManager.me.sex || gc.sex == ConfigGroup.SEX_UNLIMITED)  || gc.career == ConfigGroup.CAREER_UNLIMITED)
            {
                Vector3 vec = Vector3.zero;
                // index counts only the goods that are shown, so visible slots pack from the left,
                // 135 units apart; the offset is added once, when a slot is created.
                vec.x = index * 135;
                if (mItemSlotList.Count <= index)
                {
                    mItemSlotList.Add(ManagerTemplate<UIManager>.instance.createItemSlot(item1, UIManager.ObjectType.OT_ITEM));
                    mItemSlotList[index].gameObject.transform.localPosition += vec;
                }
                mItemSlotList[index].txtItemName.gameObject.SetActive(true);
                mItemSlotList[index].UpdateSlotWithNum(goodslist[goodsIndex].goodsId, Vector3.zero, goodslist[goodsIndex].number, mItemSlotList[index].txtItemName);
                mItemSlotList[index].gameObject.SetActive(true);
                mItemSlotList[index].tipsPlace = tipPos;
            }
            else
            {
                continue;
            }
            index++;
        }

        this.DayNumLabel.text = loginRewardData.id.ToString();
    }

    public void SetState(NetProtocol.PlayerLoginRewardDataInfo info)
    {
        int status = info.status;
        byte spree = info.spree;
        short day = info.day;

        //		1：表示可领取；0：错过（过天登录后，已经不能在领取）；2：已经领取;

        this.btnTakeItem.isEnabled = status == 1;

        // A spree value of 1 picks the special background texture; any other value picks the plain
        // one.
        if (spree == 1)
        {
            this.BG3.mainTexture = Pool.GetPrefab("UI/Texture/BGTexture/S_BJ_02") as Texture2D;
        }
        else
        {
            this.BG3.mainTexture = Pool.GetPrefab("UI/Texture/BGTexture/S_BJ_01") as Texture2D;
        }
    }
}
