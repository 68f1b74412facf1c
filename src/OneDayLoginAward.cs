/*
 * Shows one day's login reward card. setOneDayLoginPanelDeta fills item slots from a
 * LoginRewardData row, and SetState enables the claim button from the player's reward status. The
 * claim button and the award-list popup's callback both send the same TAKE_ITEM notification for
 * that row's id. setOneDayLoginPanelDeta must run before either click, since both read
 * currentLoginRewardData.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using Config;
using UnityEngine;
using PureMVC.Patterns;

public class OneDayLoginAward : MonoBehaviour
{

    public UILabel DayNumLabel;
    public GameObject item1;
    public UIButton btnTakeItem;
    public UIButton btnShowAwardList; //奖励领取按钮
    public GameObject tipPos;
    public UIGrid gridItemList; //显示奖励列表

    /// <summary>
    /// Row set by setOneDayLoginPanelDeta; both button handlers read its id and goods.
    /// </summary>
    private LoginRewardData currentLoginRewardData;
    private int mNumItem;

    /// <summary>
    /// Slot pool reused across calls; slots are added but never removed, only hidden.
    /// </summary>
    private List<CommonItemSlot> mItemSlotList = new List<CommonItemSlot>();


    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnTakeItem).onClick = OnClickBtnTakeItem;
        Pool.GetComponent<UIEventListener>(btnShowAwardList).onClick = OnClickBtnShowAwardList;
    }

    void OnClickBtnTakeItem(GameObject go)
    {
        PlayerLoginRewardReq req = new PlayerLoginRewardReq();
        // The request carries the row id narrowed to a byte.
        req.index = (byte)currentLoginRewardData.id;
        // Sent through the PureMVC facade as a DailyActivityCommand notification of type
        // TAKE_ITEM, after which the reward sound plays.
        Facade.Instance.SendNotification(DailyActivityCommand.NAME, req, "TAKE_ITEM");

        //点击立即领取按钮调用的声音
        MusicManager.instance.rewardMusic();
    }


    void OnClickBtnShowAwardList(GameObject obj)
    {
        GameObject showAwardsPanel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/DailyAwards/ShowAwardsPanel", false);
        ShowAwardsPanel award = showAwardsPanel.GetComponent<ShowAwardsPanel>();
        // The popup gets this row's goods and whether the manager says they can be claimed now;
        // its confirm action routes back to the same claim request.
        award.BuildLoginRewards(currentLoginRewardData.rewardGoods, CanGetRewards());
        award.getAwardsAction = OnGetAwardsClicked;
    }

    private void OnGetAwardsClicked()
    {
        OnClickBtnTakeItem(null);
    }

    /// <summary>
    /// 该接口是UpdateView,声明获取的数据
    /// </summary>
    /// <param name="loginRewardData"></param>
    public void setOneDayLoginPanelDeta(LoginRewardData loginRewardData)
    {
        currentLoginRewardData = loginRewardData;

        mNumItem = loginRewardData.rewardGoods.Count;
        var goodsList = loginRewardData.rewardGoods;

        int index = 0;
        // Hides every pooled slot first, so slots from an earlier row with more goods stay hidden.
        foreach (var item in mItemSlotList)
        {
            item.gameObject.SetActive(false);
        }

        // Without a grid only the first goods entry is considered; with one, all entries are.
        int loopCount = 1;
        if (gridItemList != null)
        {
            loopCount = goodsList.Count;
        }

        for (int i = 0; i < loopCount; i++)
        {
            Config.Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(goodsList[i].goodsId);
            if (goodsCfg == null)
            {
                continue;
            }
            // A goods entry is shown when its career matches the player and its sex matches or is
            // unlimited, or when its career is unlimited. For a player of career 2, an entry with
            // career 2 and unlimited sex is shown, but one with career 3 is not.
            if ((goodsCfg.career == PlayerManager.me.career && (goodsCfg.sex == PlayerManager.me.sex || goodsCfg.sex == ConfigGroup.SEX_UNLIMITED)) || goodsCfg.career == ConfigGroup.CAREER_UNLIMITED)
            {
                Vector3 pos = Vector3.zero;
                pos.x = index * 80;
                // A new slot is created under item1 only when the pool is short. It is offset by
                // index * 80 along x once, at creation, so the second shown item sits 80 units to
                // the right.
                if (mItemSlotList.Count <= index)
                {
                    CommonItemSlot item = ManagerTemplate<UIManager>.instance.createItemSlot(item1);
                    item.gameObject.transform.parent = item1.transform;
                    mItemSlotList.Add(item);
                    mItemSlotList[index].gameObject.transform.localPosition += pos;
                    mItemSlotList[index].border.gameObject.SetActive(true);
                }
                mItemSlotList[index].txtItemName.gameObject.SetActive(gridItemList != null);
                // Refills the slot at its current position with the goods id and count.
                mItemSlotList[index].UpdateSlotWithNum(goodsList[i].goodsId, mItemSlotList[index].transform.localPosition, goodsList[i].number);
                mItemSlotList[index].gameObject.SetActive(true);
                mItemSlotList[index].tipsPlace = tipPos;
                //显示物品名字时不高亮显示
                mItemSlotList[index].txtItemName.gameObject.SetActive(false);
                
            }
            else
            {
                continue;
            }
            // Advanced only for shown goods, so filtered-out goods leave no gap between slots.
            index++;
        }

        DayNumLabel.text = "登录 " + loginRewardData.id.ToString() + "[-] 天";
        if (gridItemList != null)
        {
            gridItemList.Reposition();
        }

    }

    public void SetState(PlayerLoginRewardDataInfo info)
    {
        int status = info.status;
        byte spress = info.spree;
        short day = info.day;
        // Only status 1 enables the claim button.
        btnTakeItem.isEnabled = status == 1;
    }

    private bool CanGetRewards()
    {
        return ManagerTemplate<LoginAwardManager>.instance.CanGetOnlineRewardByID(currentLoginRewardData.id);
    }
}
