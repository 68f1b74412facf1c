/*
 * Runs the guild shop window: five level tabs and a paged 3-by-3 grid of items bought with the
 * player's donate currency. Init runs on every enable; it builds or reuses the tab buttons and
 * picks the tab that matches the guild level. ClickBt then fills page 1 of that level through
 * createYeShop, which UpShop and DownShop also call to change pages. Buttons are cloned from
 * hidden templates once and kept in the two lists for reuse. Buying goes through ClickBuyBt, which
 * opens a quantity dialog and sends the request.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;

public class GuildShop : MonoBehaviour {
	public GameObject nTempBt;
    public GuildShopBt nTempShopBt;
    public UILabel nMyMoney;
    public UILabel nCurYe;
    public ChangeTog nChangeTog;
    public UIScrollView scrollView;
    public float itemWidth = 320;
    public float itemHeight = 150;

    private List<GuildShopSelectBt> mSelectBtList = new List<GuildShopSelectBt>();
    private List<GuildShopBt> mShopBtList = new List<GuildShopBt>();
    private int mCurYeNum = 1;
    private int mCurLeve = 1;

    private string[] mDecList = {"零","一","二","三","四","五","六","七"};

    /// <summary>
    /// Opens the dialog only when at least one unit is affordable. The maximum is how many whole
    /// units the current donate covers, e.g. 350 donate at a price of 100 allows 3. On confirm, a
    /// backpack too full for that quantity gets a tip instead; otherwise the request is sent and
    /// playTime refreshes the balance label.
    /// </summary>
    public void ClickBuyBt(Config.GuildShopItem gsi) {
        if(PlayerManager.me.donate >= gsi.donate) {
            var dialogParam = ShopItemDialogParams.Create();
            ShopItemDialog.Show(
                dialogParam.SetGoodsID(gsi.item.id)
                .SetNum(1)
                .SetMinNum(1)
                .SetMaxNum(PlayerManager.me.donate / gsi.donate)
                .SetShowCurrencyList(new[] { Config.ConfigGroup.PLAYER_CURRENCY_DONATE })
                .SetEnableCurrencyList(new[] {
                            ShopItemCurrency.Create(Config.ConfigGroup.PLAYER_CURRENCY_DONATE,gsi.donate,null,1)
                })
                .SetOnBuy(ShopItemEvent => {
                    if (ManagerTemplate<ItemManager>.instance.isBackpackFullEx(ShopItemEvent.num))
                    {
                        TipsManager.ShowTip(201);
                    }
                    else
                    {
                        NetProtocol.GuildShopBuyReq p = new NetProtocol.GuildShopBuyReq();
                        p.id = gsi.id;
                        p.num = (short)ShopItemEvent.num;

                        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_SHOP_BUY_REQ, p);

                        StartCoroutine(playTime());
                    }
                }));
        }
        else {
            TipsManager.ShowTip(2321,new string[]{"帮贡"});
        }
    }

    /// <summary>
    /// Refreshes the donate label 1 second and again 3 seconds after the buy request is sent.
    /// </summary>
    private System.Collections.IEnumerator playTime() {
        yield return new WaitForSeconds(1);
        UpdateMoney();
        yield return new WaitForSeconds(2);
        UpdateMoney();
    }

    public void ClickBt(GuildShopSelectBt gssb) {
		StartCoroutine(PlayFun(gssb));
        createYeShop(gssb.mTable + 1);
    }

    /// <summary>
    /// Each yield of 0 waits one frame, so the tab's UIToggle is switched on three frames after the
    /// click rather than at once.
    /// </summary>
    System.Collections.IEnumerator PlayFun(GuildShopSelectBt gsb)
    {
        yield return 0;
        yield return 0;
        yield return 0;
        gsb.gameObject.GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    /// Stops at page 1. DownShop has no upper check of its own because createYeShop clamps the page
    /// to the last one.
    /// </summary>
    public void UpShop() {
        if(mCurYeNum > 1) {
            mCurYeNum--;
        } else {
            return;
        }
        createYeShop(mCurLeve, mCurYeNum);
    }

    public void DownShop() {
        mCurYeNum++;
        createYeShop(mCurLeve, mCurYeNum);
    }

    void OnEnable() {
        Init();
    }

    void Start() {
        scrollView.onDragFinished_St = OnDragFinished;
    }

    void OnDragFinished(float m) {
        JZLog.LogError("OnDragFinished: " + m,string.Empty);
    }

    /// <summary>
    /// Shop level is the tab index plus one. The page count is (Count - 1) / 9 + 1, so 10 items
    /// give 2 pages, and an empty list still gives 1 because -1 / 9 truncates to 0. The requested
    /// page is clamped into 1..page count and stored in mCurYeNum.
    /// </summary>
    void createYeShop(int leve,int ye = 1) {
        mCurLeve = leve;
        List<Config.GuildShopItem> gsiList = ManagerTemplate<GuildManager>.instance.GetShopItemList(leve);
        int tempPage = (gsiList.Count - 1) / 9 + 1;

        if (tempPage < ye)
        {
            mCurYeNum = tempPage;
        }
        else if (ye < 1)
        {
            mCurYeNum = 1;
        }
        else {
            mCurYeNum = ye;
        }

        int tempCount = 0;

        nCurYe.text = mCurYeNum.ToString() + "/" + tempPage.ToString();

        // Every pooled button is hidden first, so slots beyond the items on a short last page stay
        // hidden.
        for (int i = 0; i < mShopBtList.Count; i++) {
            mShopBtList[i].gameObject.SetActive(false);
        }

        for (int n = (mCurYeNum - 1) * 9; n < gsiList.Count && n < mCurYeNum * 9; n++) {
            // The remainder by 3 moves a new button right by itemWidth and the quotient moves it
            // down by itemHeight. The fifth item (tempCount 4) therefore sits 320 right and 150
            // down from the template. Position is set only when a button is first created; reused
            // buttons keep theirs.
            int row = tempCount % 3;
            int col = tempCount / 3;

            GameObject go = null;
            GuildShopBt gsb = null;
            if (mShopBtList.Count <= tempCount)
            {
                Vector3 pos = nTempShopBt.gameObject.transform.localPosition;

                pos.x += row * itemWidth;
                pos.y -= col * itemHeight;

                go = (GameObject)Instantiate(nTempShopBt.gameObject);
                go.transform.parent = nTempShopBt.gameObject.transform.parent;
                go.transform.localPosition = pos;
                go.transform.localScale = nTempShopBt.gameObject.transform.localScale;
                gsb = go.GetComponent<GuildShopBt>();
                mShopBtList.Add(gsb);
                
            }
            else {
                go = mShopBtList[tempCount].gameObject;
                gsb = mShopBtList[tempCount];
            }
            go.SetActive(true);
            gsb.SetInfo(gsiList[n], this);
            tempCount++; 
        }
    }

    void UpdateMoney() {
        nMyMoney.text = PlayerManager.me.donate.ToString();
    }

    /// <summary>
    /// Hides both templates, then creates or reuses five tab buttons spaced 160 apart and labels
    /// each by its index. A guild level from 1 to the tab count opens that level's tab (level 3
    /// opens index 2); any other level opens the first tab.
    /// </summary>
    public void Init()
    {
        UpdateMoney();
        nTempBt.gameObject.SetActive(false);
        nTempShopBt.gameObject.SetActive(false);

        for (int i = 0; i < 5; i++) {
            GameObject go = null;
            GuildShopSelectBt gssb = null;
            if (mSelectBtList.Count <= i)
            {
                Vector3 pos = nTempBt.gameObject.transform.localPosition;
                pos.x += i * 160;

                go = (GameObject)Instantiate(nTempBt.gameObject);
                go.transform.parent = nTempBt.gameObject.transform.parent;
                go.transform.localPosition = pos;
                go.transform.localScale = nTempBt.gameObject.transform.localScale;
                gssb = go.GetComponent<GuildShopSelectBt>();
                mSelectBtList.Add(gssb);
            }
            else {
                go = mSelectBtList[i].gameObject;
                gssb = mSelectBtList[i];
            }

            go.SetActive(true);
			gssb.SetInfo (i, this);
          }
        int guildLevel = ManagerTemplate<GuildManager>.instance.guildInfo.level;
        if (guildLevel > 0 && mSelectBtList.Count >= guildLevel)
        {
            ClickBt(mSelectBtList[guildLevel - 1]);
        }
        else
        {
            ClickBt(mSelectBtList[0]);
        }
    }
}
