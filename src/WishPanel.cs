/*
 * Runs the guild wish screen. OnEnable requests the player's wishes, redraws from the cached
 * SocialManager response and polls the wish button once per second. Events from GuildManager and
 * SocialManager redraw the blessing list and the frame when new data arrives. UpdateFrame shows
 * either a grid of WishItem choices or, when exactly one wish exists, the chosen wish with its
 * blessing progress. Choosing an item opens the shared TiShiView dialog, whose nDataEx tag tells
 * EnterTiShi which request to send. The wish button's state comes from reward_status and the seek
 * cooldown, and it is kept in wishButtonStatus for the click handler.
 */
using Config;
using PrireLin;
using PrireLin.Managers;
using NetProtocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class WishPanel : MonoBehaviour
{
    /// <summary>
    /// Chosen by _UpdateWishButtonStatus and read by OnClickBtnWantWish to pick the request to
    /// send.
    /// </summary>
    private enum WishButtonStaus
    {
        CAN_GET_WISH,
        CAN_WANT_WISH,
        DISABLED
    }

    private int needGold = 10;

    /// <summary>
    /// Shown as the denominator of the free refresh count.
    /// </summary>
    private int MAX_TIMES = 3;

    private Color32 grayColor = new Color32(193, 193, 193, 255);

    private Color32 blueColor = new Color32(190, 247, 254, 255);

    public Social_NewPanel nParent;

    public WishItem nTempItem;

    public GameObject wishItemListObj;

    public ClonePrefab nClonePrefab;

    private TiShiView nTiShiPlane;

    public GameObject nOtherPlane;

    public UISlider nSlide;

    public GameObject nOneItempos;
    public UILabel nOneItemName;
   


    private CommonItemSlot nOneItemSlot;

 
    /// <summary>
    /// The choice made through ClickWishBT, read when the dialog confirms with the ClickWish tag.
    /// </summary>
    private BlessingData mCurBlessData = null;

    private List<WishItem> mShopBTList = new List<WishItem>();

    public UILabel nSlideLab;
    public UILabel wishText;
    public UIButton wishBtn;
    /// <summary>
    /// Set by _showOtherPlane; while it is null the button status is left alone.
    /// </summary>
    private WishingInfo mCurWishingInfo = null;

    public UILabel wishDesc;
    public UILabel TimeLabel;
    public UILabel txtRefreshTimes;
    public UIButton btnRule;
    public UIButton btnRefresh;
    private WishPanel.WishButtonStaus wishButtonStatus;
    private void Start()
    {
        Pool.GetComponent<UIEventListener>(this.wishBtn).onClick =
            new UIEventListener.VoidDelegate(this.OnClickBtnWantWish);
        Pool.GetComponent<UIEventListener>(this.btnRule).onClick =
            new UIEventListener.VoidDelegate(this.OnClickBtnRule);
        Pool.GetComponent<UIEventListener>(this.btnRefresh).onClick =
            new UIEventListener.VoidDelegate(this.OnClickRefresh);
        // Dispose removes these two listeners with matching targets and names when the object is
        // destroyed.
        EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance,
            "GUILD_REFRESH_BLESS_LIST", new EventListener(_OnGuildBlessListUpdated), false, false);
        EventManager.instance.AddEventListener(ManagerTemplate<SocialManager>.instance,
            "GUILD_WISHING_UPDATED", new EventListener(_OnGuildWishUpdated), false, false);
    }

    private void Dispose()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance,
            "GUILD_REFRESH_BLESS_LIST", new EventListener(this._OnGuildBlessListUpdated));
        EventManager.instance.RemoveEventListener(ManagerTemplate<SocialManager>.instance,
            "GUILD_WISHING_UPDATED", new EventListener(this._OnGuildWishUpdated));
    }

    private void OnDestroy()
    {
        this.Dispose();
    }

    private void OnClickRefresh(GameObject go)
    {
        WishingListResp wishInfo = ManagerTemplate<SocialManager>.instance.nWishListResp;
        // Stops only when the response is known and has no free refreshes left; with no cached
        // response the request is still sent.
        if (wishInfo != null && wishInfo.refresh_free_times <= 0)
        {
            return;
        }
        this._UpdateRefreshTimes(wishInfo);
        BlessingRefreshReq blessingRefreshReq = new BlessingRefreshReq();
        ProtocolManager.instance.SendMessage(ProtocolManager.TYPE.C2G_BLESSING_REFRESH_REQ, blessingRefreshReq);
    }

    private void OnClickBtnRule(GameObject go)
    {
        TextTip.show(TextTip.Scenario.BLESS_RULE);
    }

    private void OnClickBtnWantWish(GameObject go)
    {
        // Claims the reward or asks for blessings, depending on the last status set by
        // _SetWishButtonStatus; DISABLED sends nothing.
        switch (this.wishButtonStatus)
        {
            case WishPanel.WishButtonStaus.CAN_GET_WISH:
                {
                    WishingRewardReq wishingRewardReq = new WishingRewardReq();
                    ProtocolManager.instance.SendMessage(ProtocolManager.TYPE.C2G_WISHING_REWARD_REQ, wishingRewardReq);
                    break;
                }
            case WishPanel.WishButtonStaus.CAN_WANT_WISH:
                {
                    SeekingBlessingsReq seekingBlessingsReq = new SeekingBlessingsReq();
                    ProtocolManager.instance.SendMessage(ProtocolManager.TYPE.C2G_SEEKING_BLESSINGS_REQ, seekingBlessingsReq);
                    break;
                }
            case WishPanel.WishButtonStaus.DISABLED:
                break;
            default:
                break;
        }
    }

    public string _getTimeStr(long timeTemp)
    {
        // Negative input gives a fixed zero string. Otherwise hours are not capped and minutes
        // wrap at 60, so 3725 seconds gives 01 and 02, placed before the hour and minute labels.
        if (timeTemp < 0L)
        {
            return "00:00:00";
        }
        long seconds = timeTemp % 60L;
        long minutes = timeTemp / 60L % 60L;
        long hours = timeTemp / 3600L;
        string secondsText = string.Empty;
        string minutesText = string.Empty;
        string hoursText = string.Empty;
        if (seconds < 10L)
        {
            secondsText = "0";
        }
        secondsText += seconds.ToString();
        if (minutes < 10L)
        {
            minutesText = "0";
        }
        minutesText += minutes.ToString();
        if (hours < 10L)
        {
            hoursText = "0";
        }
        hoursText += hours.ToString();
        string result = hoursText + "小时" + minutesText + "分";
        return result;
    }

    public void GetWish()
    {
        WishingRewardReq wishingRewardReq = new WishingRewardReq();
        ProtocolManager.instance.SendMessage(ProtocolManager.TYPE.C2G_WISHING_REWARD_REQ, wishingRewardReq);
    }

    private void _OnGuildBlessListUpdated(params object[] args)
    {
        this.UpdateBlessList();
    }

    public UIGrid uiGrid;

    public GameObject tempBlessItem;

    private List<GameObject> _blessItemList = new List<GameObject>();

    public void UpdateBlessList()
    {
        BlessingListResp blessingListResp = ManagerTemplate<GuildManager>.instance.blessingListResp;
        // The entries are reordered in place before display, so the response's own array changes.
        this._UpperSelf(blessingListResp.blessing_info);
        GameObject gameObject = null;
        // Row objects are pooled by index. Existing rows are reused, missing ones are cloned from
        // tempBlessItem under the grid, and surplus ones are hidden. For example, 5 entries over 7
        // pooled rows shows rows 0 to 4 and hides rows 5 and 6.
        for (int i = 0; i < blessingListResp.blessing_info.Length; i++)
        {
            if (i < this._blessItemList.Count)
            {
                gameObject = this._blessItemList[i];
                gameObject.SetActive(true);
            }
            else
            {
                gameObject = NGUITools.AddChild(this.uiGrid.gameObject, this.tempBlessItem);
                this._blessItemList.Add(gameObject);
                gameObject.SetActive(true);
            }
            BlessItem component = gameObject.GetComponent<BlessItem>();
            component.SetInfo(blessingListResp.blessing_info[i]);
        }
        for (int j = blessingListResp.blessing_info.Length; j < this._blessItemList.Count; j++)
        {
            this._blessItemList[j].SetActive(false);
        }
        // The template is hidden so it does not show as an extra row, and the grid is asked to lay
        // out again.
        this.tempBlessItem.SetActive(false);
        this.uiGrid.repositionNow = true;
    }

    private void _UpperSelf(BlessingInfo[] infos)
    {
        // Moves the current player's entry to the front and shifts the entries before it down one,
        // keeping their order, so [A, B, me, C] becomes [me, A, B, C]. An index of 0, or -1 when
        // the player is not found, leaves the array unchanged.
        int num = Array.FindIndex<BlessingInfo>(infos, (BlessingInfo e) => e.player_id == PlayerManager.me.id);
        if (num > 0)
        {
            BlessingInfo blessingInfo = infos[num];
            for (int i = num; i > 0; i--)
            {
                infos[i] = infos[i - 1];
            }
            infos[0] = blessingInfo;
        }
    }

    private void ShowTiShi(bool isShow)
    {
        // Hiding a dialog that was never created does nothing. The first show takes the TiShiView
        // from nClonePrefab and wires Quit and EnterTiShi once.
        if (!isShow && this.nTiShiPlane == null)
        {
            return;
        }
        if (this.nTiShiPlane == null)
        {
            this.nTiShiPlane = (TiShiView)this.nClonePrefab.instance;
            this.nTiShiPlane.setEvent(new UIEventListener.VoidDelegate(this.Quit), new UIEventListener.VoidDelegate(this.EnterTiShi));
        }
        this.nClonePrefab.SetActive(isShow);
    }

    private void _showOtherPlane(WishingInfo winfo)
    {
        int num = 0;
        this.mCurWishingInfo = winfo;
        // The red point value is 1 only for reward_status 1, and 0 for every other status.
        if (winfo.reward_status == 0)
        {
        }
        else if (winfo.reward_status == 1)
        {
            num = 1;
        }
        else if (winfo.reward_status == 2)
        {
            num = 0;
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("Social1", num);
        this.ShowTiShi(false);
        // The blessing config for the wish id supplies the item shown in the slot, and the slot is
        // created on first use.
        BlessingData blessingData = ManagerTemplate<SocialManager>.instance.getBlessingData(winfo.wishing_id);
        this.nOtherPlane.SetActive(true);
        if (this.nOneItemSlot == null)
        {
            this.nOneItemSlot = ManagerTemplate<UIManager>.instance.createItemSlot(this.nOneItempos, UIManager.ObjectType.OT_ITEM);
        }


        CommonItem item = new CommonItem(
            blessingData.goods.gid,
            (short)blessingData.goods.number);
        item.itemNameLabel = nOneItemName;
        item.hasBorder = false;

        nOneItemSlot.UpdateCommonItemSlot(item,CommonItemSlot.ShowLevelType.strength);
        nOneItemName.gameObject.SetActive(true);


        // Progress is blessing_times over max_times, so 3 of 5 shows "3/5" and a slider value of
        // 0.6. Float division by a max_times of 0 does not throw.
        this.nSlideLab.text = winfo.blessing_times.ToString() + "/" + winfo.max_times.ToString();
        this.nSlide.value = (float)winfo.blessing_times / (float)winfo.max_times;
        this.wishDesc.text = string.Empty;
        this._UpdateWishButtonStatus();
    }

    public void EnterTiShi(GameObject go)
    {
        // The nDataEx tag picks the action. OK sends a seek request, and NotEnough opens the
        // charge panel with the social panel named to close. ClickWish, set by ClickWishBT, sends
        // the chosen item's id narrowed to short. Any other tag does nothing.
        if (this.nTiShiPlane.nDataEx == "OK")
        {
            this.ShowTiShi(false);
            SeekingBlessingsReq seekingBlessingsReq = new SeekingBlessingsReq();
            ProtocolManager.instance.SendMessage(ProtocolManager.TYPE.C2G_SEEKING_BLESSINGS_REQ, seekingBlessingsReq);
        }
        else if (this.nTiShiPlane.nDataEx == "NotEnough")
        {
            this.ShowTiShi(false);
            CloseParam closeParam = new CloseParam();
            closeParam.name = "UI/Prefab/Social/SocialPanel";
            JumpChargePanel.Show(closeParam);
        }
        else if (this.nTiShiPlane.nDataEx == "ClickWish")
        {
            WishingReq wishingReq = new WishingReq();
            wishingReq.wishing_id = (short)this.mCurBlessData.id;
            ProtocolManager.instance.SendMessage(ProtocolManager.TYPE.C2G_WISHING_REQ, wishingReq);
        }
    }

    public void Quit(GameObject go)
    {
        // Closes through the TiShiView component on the cloned instance rather than through
        // ShowTiShi.
        this.nClonePrefab.instance.GetComponent<TiShiView>().closeMySelf();
    }

    public void ClearBt()
    {
        for (int i = 0; i < this.mShopBTList.Count; i++)
        {
            this.mShopBTList[i].gameObject.SetActive(false);
        }
    }

    private void _OnGuildWishUpdated(params object[] args)
    {
        this.UpdateFrame();
    }

    public void UpdateFrame()
    {
        // The chosen-wish plane is hidden first and shown again only by _showOtherPlane when
        // exactly one wish exists.
        this.nOtherPlane.SetActive(false);
        this._UpdateRefreshTimes(null);
        WishingListResp wishListResp = ManagerTemplate<SocialManager>.instance.nWishListResp;
        WishingInfo[] wishing_info = wishListResp == null ? null : wishListResp.wishing_info;
        // With no cached response or no wish array, nothing else is drawn. Otherwise a fresh
        // blessing list is requested. One wish means it has been chosen, and any other count,
        // including 0, shows the choice grid with the red point set.
        if (wishing_info != null)
        {
            BlessingListReq gblr = new BlessingListReq();
            ProtocolManager.instance.SendMessage(ProtocolManager.TYPE.C2G_BLESSING_LIST_REQ, gblr);
            if (wishing_info.Length == 1)
            {
                this.wishItemListObj.gameObject.SetActive(false);
                this._showOtherPlane(wishing_info[0]);
            }
            else
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("Social1", 1);
                this.wishItemListObj.gameObject.SetActive(true);
                this.CreateShopBT(wishing_info);
            }
        }
    }

    private void OnEnable()
    {
        ProtocolManager.instance.SendMessage(ProtocolManager.TYPE.C2G_WISHING_GET_WIHES_REQ, null);
        this.UpdateFrame();
        // UpdateTime runs at once and then every second to keep the cooldown and the button
        // current.
        base.InvokeRepeating("UpdateTime", 0f, 1f);
    }

    private void UpdateTime()
    {
        this._UpdateWishButtonStatus();
    }

    private void _UpdateWishButtonStatus()
    {
        if (this.mCurWishingInfo != null)
        {
            if (this.mCurWishingInfo.reward_status == 1)
            {
                this._SetWishButtonStatus("可领取", true, WishPanel.WishButtonStaus.CAN_GET_WISH);
            }
            else if (this.mCurWishingInfo.reward_status == 0)
            {
                WishingListResp nWishListResp = ManagerTemplate<SocialManager>.instance.nWishListResp;
                BlessingData blessingData = ManagerTemplate<SocialManager>.instance.getBlessingData(this.mCurWishingInfo.wishing_id);
                // Without a cached response or blessing config, the button keeps its previous
                // status.
                if (nWishListResp != null && blessingData != null)
                {
                    int seekBlessingCd = blessingData.seekBlessingCd;
                    int last_seek_blessing_time = nWishListResp.last_seek_blessing_time;
                    // The remaining cooldown is the cooldown minus the time since the last seek. A
                    // cooldown of 3600 with the last seek 1000 seconds ago leaves 2600, so the
                    // button stays disabled and the countdown shows. At 0 or below, the label is
                    // cleared and the button is enabled.
                    long remainingCd = seekBlessingCd - 
                        (ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - last_seek_blessing_time);
                    if (remainingCd > 0L)
                    {
                        this._SetWishButtonStatus("求祝福", false, WishPanel.WishButtonStaus.DISABLED);
                        this._UpdateWantWishCountDown(remainingCd);
                    }
                    else
                    {
                        this._UpdateWantWishCountDown(remainingCd);
                        this._SetWishButtonStatus("求祝福", true, WishPanel.WishButtonStaus.CAN_WANT_WISH);
                    }
                }
            }
            else if (this.mCurWishingInfo.reward_status == 2)
            {
                this._SetWishButtonStatus("已领取", false, WishPanel.WishButtonStaus.DISABLED);
            }
        }
    }

    private void _SetWishButtonStatus(string show, bool isEnable, WishPanel.WishButtonStaus status)
    {
        this.wishButtonStatus = status;
        this.wishBtn.isEnabled = isEnable;
        this.wishText.text = show;
    }

    private void _UpdateWantWishCountDown(long restTime)
    {
        // A rest time of zero or below blanks the label.
        if (restTime > 0L)
        {
            this.TimeLabel.text = TimeManager.FormatTime(restTime, false);
        }
        else
        {
            this.TimeLabel.text = string.Empty;
        }
    }

    private void _UpdateRefreshTimes(WishingListResp nWishResp = null)
    {
        // A null argument falls back to the cached response. The refresh button is disabled only
        // when a known response has no free refreshes left, and it is enabled when no response is
        // cached.
        if (nWishResp == null)
        {
            nWishResp = ManagerTemplate<SocialManager>.instance.nWishListResp;
        }
        if (nWishResp != null)
        {
            this.txtRefreshTimes.text = nWishResp.refresh_free_times + "/" + this.MAX_TIMES;
        }
        if (nWishResp != null && nWishResp.refresh_free_times <= 0)
        {
            this.btnRefresh.isEnabled = false;
        }
        else
        {
            this.btnRefresh.isEnabled = true;
        }
    }

    public void ClickWishBT(BlessingData bd)
    {
        // The selection is kept for EnterTiShi, and the ClickWish tag routes the confirm button to
        // the wish request.
        this.mCurBlessData = bd;
        this.ShowTiShi(true);
        this.nTiShiPlane.setBtName("取  消", "确  定", 0, 0, 1, string.Empty, string.Empty);
        this.nTiShiPlane.nDataEx = "ClickWish";
        string text = "[a3bed1]您许愿的物品需要[00ff00]" + bd.blessingCount.ToString() + "[-][a3bed1]次公会会员的祝福才能获得，\n是否确定选择该物品？";
        this.nTiShiPlane.setDec(text, 0, 0);
    }

    public void CreateShopBT(WishingInfo[] wiInfos)
    {
        this.nTempItem.gameObject.SetActive(false);
        // ClearBt hides all pooled items first, so items past the new count stay hidden.
        this.ClearBt();
        // Items are laid out three per row from the template's position, 326 apart across and 164
        // down per row, so index 4 lands at column 1, row 1. Only newly cloned items get a
        // position; reused ones keep the position set at creation, which is the same for that
        // index.
        for (int i = 0; i < wiInfos.Length; i++)
        {
            Vector3 localPosition = this.nTempItem.gameObject.transform.localPosition;
            localPosition.x += i % 3 * 326;
            localPosition.y -= i / 3 * 164;
            if (this.mShopBTList.Count <= i)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate(this.nTempItem.gameObject);
                gameObject.transform.parent = this.wishItemListObj.transform;
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject.transform.localPosition = localPosition;
                this.mShopBTList.Add(gameObject.GetComponent<WishItem>());
            }
            this.mShopBTList[i].setInfo(this,ManagerTemplate<SocialManager>.instance.getBlessingData(wiInfos[i].wishing_id));
            this.mShopBTList[i].gameObject.SetActive(true);
        }
    }
}
