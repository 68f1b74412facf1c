/*
 * Lists the player's auction log. SellLogView draws the cached response when enabled, and any
 * response passed to UpdateData, reusing one SellLogItem row per entry cloned from a template. An
 * unread response then triggers a read request. Each SellLogItem fills an item slot, name, buyer,
 * signed price and month/day date.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class SellLogItem : MonoBehaviour
{

    public GameObject itemContainer;
    public UILabel txtItemName;
    public UILabel txtPrice;
    public UILabel txtBuyer;
    public UILabel txtTime;
    public UISprite spIcon;

    private AuctionLog curInfo;
    private CommonItemSlot itemSlot;

    public void SetData(AuctionLog info)
    {
        curInfo = info;

        Goodscfg goodCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(info.item_type);

        if (itemSlot == null)
        {
            itemSlot = ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, itemContainer.gameObject) as CommonItemSlot;
            itemSlot.border.gameObject.SetActive(true);
            // The slot is created once, shrunk to 0.8 scale, and reused for later entries.
            itemSlot.transform.localScale = new Vector3(0.8f, 0.8f, 0);
        }

        itemSlot.UpdateSlotWithLocalNameLabel(goodCfg.id , info.num, gameObject,true);

        txtItemName.text = goodCfg.goodsName;
        txtBuyer.text = info.player_name;

        // op_type 1 shows the price in red with a minus sign; any other value shows it in green
        // with a plus, using NGUI colour tags.
        txtPrice.text = info.op_type != 1 ? "[44fd6c]+" + info.price : "[ff4444]-" + info.price;

        DateTime thisTime = TimeManager.GetTime(info.op_time.ToString());
        // Only month and day are shown, passed as the two arguments of the COMMON_DATE_1 text
        // format.
        string strTime = OTManager.instance.GetOT("COMMON_DATE_1",thisTime.Month.ToString(),thisTime.Day.ToString()); ;
        txtTime.text =  strTime;
    }
}
public class SellLogView : UIViewBase ,IViewDataUpdate
{
    public UIGrid gridLogItemList;
    public UIScrollView scrollView;
    public GameObject itemTemplate;

    List<SellLogItem> logItemList = new List<SellLogItem>();

    void OnEnable()
    {
        this.setInfo(ManagerTemplate<AuctionManager>.instance.logResp);
    }

    public bool UpdateData(params object[] args)
    {
        // Anything that is not an AuctionSelfLogResp becomes null here, and setInfo then does
        // nothing.
        AuctionSelfLogResp logResp = args[0] as AuctionSelfLogResp;
        this.setInfo(logResp);
        return true;
    }

    //设置日志信息
    private void setInfo(AuctionSelfLogResp data)
    {
        if (data == null)
        {
            return;
        }
        //所有设置不可见
        foreach (SellLogItem item in logItemList)
        {
            // Rows left over from a longer earlier log stay hidden.
            item.gameObject.SetActive(false);
        }
        //顺序设置items信息
        for (int i = 0; data.auction_self_logs != null && i < data.auction_self_logs.Length; i++)
        {
            AuctionLog log = data.auction_self_logs[i];
            SellLogItem curItem = null;
            if (logItemList.Count <= i)
            {
                GameObject temp = NGUITools.AddChild(itemTemplate.gameObject.transform.parent.gameObject, itemTemplate);
                curItem = temp.GetComponent<SellLogItem>();
                logItemList.Add(curItem);
            }
            else
            {
                curItem = logItemList[i];
            }
            curItem.SetData(log);
            curItem.gameObject.SetActive(true);
        }
        //grid重置
        gridLogItemList.Reposition();
        scrollView.ResetPosition();

        // This runs even when auction_self_logs is null, after the grid and scroll view are reset.
        this._SetRead(data);
    }

    private void _SetRead(AuctionSelfLogResp resp)
    {
        // A non-zero is_read means the log is already marked read, so no request is sent.
        if (resp.is_read != 0)
        {
            return;
        }

        AuctionSelfLogReadReq req = new AuctionSelfLogReadReq();
        ProtocolManager.instance.SendMessage(CommandCode.AUCTION_SELF_LOG_READ_REQ,req);
    }

}
