/*
 * Shows one reward good as an icon and opens an item tip when it is clicked. The good id is stored
 * by SetGoodInfo, and it stays 0 until then.
 */
using UnityEngine;

public class RewardItem : MonoBehaviour
{
    public UILabel txtGoodsNum;
    public UISprite imgGoods;
    public UIButton iconBtn;

    private int _goodId;

    public RewardItem()
    {
    }

    private void Awake()
    {
        // Plain assignment replaces any earlier click handler, so this is the only one.
        Pool.GetComponent<UIEventListener>(this.iconBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickIconBtn);
    }

    private void OnClickIconBtn(GameObject go)
    {
        // An id of 0 means SetGoodInfo was never called, so an error is logged instead of a tip
        // being shown.
        if (this._goodId == 0)
        {
            JZLog.LogError("物品信息出错", string.Empty);
        }
        else
        {
            InvGameItem data = new InvGameItem(this._goodId, 0, 0);
            NewNormalTips newNormalTips = ManagerTemplate<UIManager>.instance.CreateTips();
            newNormalTips.ShowTips(data, null);
        }
    }

    public void SetGoodInfo(int goodId)
    {
        this._goodId = goodId;
        // The count label is optional, and when present it is blanked.
        if (this.txtGoodsNum != null)
        {
            this.txtGoodsNum.text = string.Empty;
        }
        this.imgGoods.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsSpriteName(goodId);
    }
}
