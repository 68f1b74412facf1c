/*
 * Popup for the item whose id is ItemManager.ClearPkValueId. On enable it creates or reuses an
 * item slot, fills the item name and description, then checks the stock to label the confirm
 * button "use" or "buy". Confirm uses the item and closes when stock exists, or otherwise opens
 * the shop panel with argument "1" and closes. Every step does nothing while the id is 0.
 */
using UnityEngine;
using Config;
using PrireLin.Managers;

public class RedPosionPanel : Panel {

    public GameObject nico;
    public UIButton nConfirmBt;
    public UIButton nCloseBt;
    public UILabel nItemName;
    public UILabel nButtonName;
    public UILabel nInfo;

    /// <summary>
    /// Created on the first enable with a non-zero id, then reused on later enables.
    /// </summary>
    CommonItemSlot mItem = null;
    /// <summary>
    /// Set by SwitchMode and read by nConfirm; _OnEnable runs SwitchMode before the player can
    /// click.
    /// </summary>
    bool isRedHas;

    protected override void _Start()
    {
        Pool.GetComponent<UIEventListener>(nConfirmBt).onClick = nConfirm;
        Pool.GetComponent<UIEventListener>(nCloseBt).onClick = nClose;
    }

    void nConfirm(GameObject go)
    {
        if (ManagerTemplate<ItemManager>.instance.ClearPkValueId != 0)
        {
            if (isRedHas)
            {
                ManagerTemplate<ItemManager>.instance.UseBackPackGoodsInOtherPanel(ManagerTemplate<ItemManager>.instance.ClearPkValueId);
                nClose(null);
            }
            else
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Npc/ShopComPanel", true, "1", 0);
                ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
            }
        }
    }
    void nClose(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
    }
    protected override void _OnEnable()
    {
        SetInfo();
        SwitchMode();
    }
    /// <summary>
    /// 设置信息
    /// </summary>
    private void SetInfo() {
        if (ManagerTemplate<ItemManager>.instance.ClearPkValueId != 0)
        {
            if (mItem == null)
            {
                // The slot is created once and placed at nico's local position and scale under
                // nico's parent.
                mItem = ManagerTemplate<UIManager>.instance.createItemSlot(nico,UIManager.ObjectType.OT_ITEM);
                mItem.gameObject.transform.localPosition = nico.transform.localPosition;
                mItem.gameObject.transform.localScale = nico.transform.localScale;
                mItem.gameObject.transform.parent = nico.transform.parent;
            }
            mItem.UpdateSlotWithNum(ManagerTemplate<ItemManager>.instance.ClearPkValueId,Vector3.zero,-1);

            // A missing goods config leaves the name and description text unchanged.
            Config.Goodscfg _goodscfg= ManagerTemplate<ItemManager>.instance.GetGoodsCfg(ManagerTemplate<ItemManager>.instance.ClearPkValueId);
            if (_goodscfg!=null)
            {
                nItemName.text = _goodscfg.goodsName;
                nInfo.text = "[6bcfff]消红药水";
            }
        }
    }
    /// <summary>
    /// 检测是否有红药，然后显示指定文字
    /// </summary>
    private void SwitchMode()
    {
        if (ManagerTemplate<ItemManager>.instance.ClearPkValueId != 0)
        {
            if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(ManagerTemplate<ItemManager>.instance.ClearPkValueId)>0)
            {
                nButtonName.text = "立即使用";
                isRedHas = true;
            }
            else
            {
                nButtonName.text = "立即购买";
                isRedHas = false;
            }
        }
    }
}
