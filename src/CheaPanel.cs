/*
 * Panel for the two discount shop lists. _FunPanel maps "1" or "2" to shop type 5 or 6, sets the
 * title and description, and asks ShopCommand to request that list. The list response handler
 * accepts only responses for the current type and lays out reusable CheaBt entries in two rows.
 * Protocol 46002 re-requests the current list. Disabling clears the data and type and hides the
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using PrireLin.Managers;

/// <summary>
/// 优惠购买
/// </summary>
public class CheaPanel : Panel
{
    //点击购买物品的按钮
    public GameObject tempCheaOb;
    /// <summary>
    /// 一排
    /// </summary>
    public UIScrollView nDraggablePanel;

    //标题
    public UILabel nTitle;

    //这个优惠显示什么
    public UILabel nShowLab;

    private MallShoplistResp mMallShopInfo;

    private int mCurIndex = 0;


    /// <summary>
    /// mTitle, mShow and mIndex are indexed in parallel by the same key.
    /// </summary>
    private string[] mTitle = new string[] {"每日特惠","限时特惠" };
    private string[] mShow = new string[] {
        "开服特惠,仅此一次，预购从速哦！仅限当天购买",
        "节假日限时优惠,真正的跳楼价！" 
    };

    /// <summary>
    /// Shop type sent for each key: the first key requests type 5, the second type 6.
    /// </summary>
    private int[] mIndex = new int[] { 5, 6 };

    /// <summary>
    /// 存储用的
    /// </summary>
    private List<CheaBt> nCheaBtList = new List<CheaBt>();

    private string mKeyDay = "n";

    protected override void _FirstInit()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.MALL_SHOPLIST_RESP, MailShopLise);
        ProtocolManager.instance.AddProtocolListent(46002, MailChangeRes);
    }

    /// <summary>
    /// Re-requests the list for the current shop type whenever message 46002 arrives.
    /// </summary>
    private void MailChangeRes(params object[] args)
    {
        Facade.Instance.SendNotification(ShopCommand.NAME, mCurIndex, "SHOP_BUY_CHEA");
    }

    /// <summary>
    /// 打开显示
    /// </summary>
    /// <param name="funType"></param>
    public override void _FunPanel(string funType)
    {
        // funType "1" gives key 0, so type 5 with the first title. Any other value than "1" or "2"
        // is outside the arrays and throws.
        int key = int.Parse(funType) -1;
        this.mCurIndex = this.mIndex[key];
        this.nTitle.text = this.mTitle[key];
        this.nShowLab.text = this.mShow[key];
        Facade.Instance.SendNotification(ShopCommand.NAME, mCurIndex, "SHOP_BUY_CHEA");
    }

    protected override void _Init()
    {
        this.nTitle.text=string.Empty;
        this.nShowLab.text = string.Empty;
        this.tempCheaOb.SetActive(false);
    }

    private void MailShopLise(params object[] args)
    {
        MallShoplistResp msr = (args[1] as MallShoplistResp);

        // Responses for other shop types are dropped. After _OnDisable sets mCurIndex to 0, only a
        // type 0 response would be accepted.
        if(msr.type!=this.mCurIndex)
        {
            return;
        }

        this.mMallShopInfo = msr;
        CreateBt();
    }

    private void CreateBt()
    {
        // Every existing entry is hidden first, so a shorter list leaves no leftover entries
        // visible.
        for(int i=0;i<nCheaBtList.Count;i++)
        {
            this.nCheaBtList[i].gameObject.SetActive(false);
        }

        if (this.mMallShopInfo == null)
            return;
        int len = this.mMallShopInfo.list.Length;
        // ll is the size of the first row, which is the larger half. For len 5, ll is 3: items 0–2
        // sit in the top row and items 3–4 sit 280 lower, 540 apart.
        int ll = (len + 1) / 2;
        for (int i = 0; i < len; i++)
        {
            MallShopInfo msi = this.mMallShopInfo.list[i];
            Vector3 moPos = this.tempCheaOb.transform.localPosition;

            if (i < ll)
            {
                moPos.x = moPos.x + i * 540;
            }
            else
            {
                moPos.x = moPos.x + (i - ll) * 540;
                moPos.y = moPos.y - 280;
            }

            GameObject ob = null;
            CheaBt cheaBt = null;

            // Entries are instantiated only when the list is longer than the pool, and existing
            // ones are reused.
            if (nCheaBtList.Count <= i)
            {
                ob = GameObject.Instantiate(tempCheaOb);
                cheaBt = ob.GetComponent<CheaBt>();
                nCheaBtList.Add(cheaBt);
            }

            ob = nCheaBtList[i].gameObject;
            cheaBt = nCheaBtList[i];

            ob.SetActive(true);
            // Clones take the template's parent and scale so they sit in the same scroll view.
            ob.transform.parent = tempCheaOb.transform.parent;
            ob.transform.localScale = tempCheaOb.transform.localScale;
            ob.transform.localPosition = moPos;

            cheaBt.setInfo(msi);
        }

        // Scroll position is reset after layout.
        this.nDraggablePanel.ResetPosition();
    }

    public void CloseMy()
    {
        UIManager.instance.CloseUIPanel("UI/Prefab/Npc/CheaPanel", true);
    }

    public void congZhi()
    {
        Facade.Instance.SendNotification("recharge_show_panel");
    }

    /// <summary>
    /// With mMallShopInfo null, CreateBt only hides all entries and returns.
    /// </summary>
    protected override void _OnDisable()
    {
        this.mMallShopInfo = null;
        this.mCurIndex = 0;
        this.CreateBt();
    }
}
