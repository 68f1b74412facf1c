/*
 * Shows one of the player's own auction listings as a row and lets the player withdraw it. SetData
 * fills the name, unit price and item slot from an AuctionItemInfo. Given null, it hides those and
 * shows the empty placeholder instead. Clicking the tips button opens an item tip with one button
 * keyed "xj". That button's handler closes the tip and sends a put-off-shelves request with the
 * row's auction_item_id.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class AuctionItemView : MonoBehaviour
{
    public GameObject itemPlace;
    public UILabel txtItemName;
    public UILabel txtSoldGold;
    public UIButton btnShowTips;

    public GameObject spNullTips;

    public GameObject spBg;

    public GameObject bg;
    public GameObject bg1;

    private CommonItemSlot itemSlot;

    /// <summary>
    /// Listing shown by this row; null marks an empty placeholder, and the tip button then does
    /// nothing.
    /// </summary>
    private AuctionItemInfo curInfo;


    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnShowTips).onClick = OnClickShowTips;
    }

    private void OnClickShowTips(GameObject go)
    {
        if (curInfo == null)
        {
            return;
        }

        InvGameItem tipdata = new InvGameItem(ClientGoodsInfo.fromGoodsInfoList(curInfo.info));
        NewNormalTips newtip = ManagerTemplate<UIManager>.instance.CreateTips();
        newtip.CreateBtList(new string[] { "下  架" }, new string[] { "xj" }, clickbt);
        newtip.ShowTips(tipdata, null);
    }
    private void clickbt(string key, NewNormalTips nnt)
    {
        if (key == "xj")
        {
            ManagerTemplate<UIManager>.instance.CloseTips();
            AuctionPutOffShelvesReq reqobj = new AuctionPutOffShelvesReq();
            reqobj.auction_item_id = curInfo.auction_item_id;

            ProtocolManager.instance.SendMessage(CommandCode.AUCTION_PUT_OFF_SHELVES_REQ, reqobj);
        }
    }

    public void SetData(AuctionItemInfo info = null)
    {
        curInfo = info;

        if (curInfo != null)
        {
            // show_column1 is parsed as the goods config id; long.Parse throws if it is not a
            // number.
            Goodscfg goodCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(long.Parse(info.show_column1));

            // The slot is created once under itemPlace and reused on every later SetData call.
            if (itemSlot == null)
            {
                itemSlot = ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, itemPlace.gameObject) as CommonItemSlot;
                itemSlot.border.gameObject.SetActive(true);
            }
            
            InvGameItem item = new InvGameItem(ClientGoodsInfo.fromGoodsInfoList(info.info));
            itemSlot.ResetSlotStyle();
            itemSlot.UpdateCommonItemSlot(item,true,CommonItemSlot.ShowLevelType.strength);

            txtItemName.text = goodCfg.goodsName;
            txtSoldGold.text = info.unit_price.ToString();

            SetViewStyle(true);
        }
        else
        {
            SetViewStyle(false);
        }
    }

    private void SetViewStyle(bool isShow)
    {
        txtItemName.gameObject.SetActive(isShow);
        txtSoldGold.gameObject.SetActive(isShow);

        bg.SetActive(isShow);
        bg1.SetActive(isShow);

        itemPlace.SetActive(isShow);

        spNullTips.gameObject.SetActive(!isShow);
    }
}
