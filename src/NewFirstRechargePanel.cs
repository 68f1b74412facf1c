/*
 * Shows the gift with id 1 from GiftManager. On each panel refresh it sets the action button from
 * the gift's claim state and refills a pooled grid with the gift's goods. The button label is
 * rewritten on every refresh. The claimable and recharge states replace the click handler, while
 * the claimed state only disables the button.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using NetProtocol;

public class NewFirstRechargePanel : NewActivityChild
{
    const int MAX_ITEM_COUNT = 6;
    public PoolViewItem poolItmes;
    public UIButton button;
    UILabel buttonText;
    public UITexture pic;
    TextureAssetLoader picLoader;
    /// <summary>
    /// Looks up the TextureAssetLoader on pic on every access and adds one to pic's GameObject if
    /// none is found, so a loader is returned in every case.
    /// </summary>
    TextureAssetLoader PicAssetLoader { get { picLoader = pic.GetComponent<TextureAssetLoader>(); if (picLoader == null) { picLoader = pic.gameObject.AddComponent<TextureAssetLoader>(); } return picLoader; } }

    void Awake()
    {
        // Cached once because UpdateButton writes the caption through this label, so the button
        // needs a UILabel child.
        buttonText = button.GetComponentInChildren<UILabel>();
    }

    protected override void OnUpdatePanel()
    {
        UpdateButton();
        UpdateItems();
        UpdateWing();
    }

    void UpdateWing() 
	{
    }

    void UpdateButton()
    {
        switch (ManagerTemplate<GiftManager>.instance.GetGiftState(1))
        {
            case GiftManager.GiftState.CAN_GET:
                buttonText.text = "领  取";
                // In the claimable state a click sends the get_gift_req notification for gift 1
                // through the PureMVC facade.
                Pool.GetComponent<UIEventListener>(button).onClick = (e) =>
                {
                    Facade.Instance.SendNotification(GiftCommand.NAME, 1, "get_gift_req");
                };
                button.isEnabled = true;
                break;
            case GiftManager.GiftState.CANT_GET:
                buttonText.text = "充  值";
                Pool.GetComponent<UIEventListener>(button).onClick = (e) =>
                {
                };
                button.isEnabled = true;
                break;
            case GiftManager.GiftState.HAS_GET:
                buttonText.text = "已领取";
                button.isEnabled = false;
                break;
        }
    }

    void UpdateItems()
    {
        Config.GiftData giftData = ManagerTemplate<GiftManager>.instance.GetData(1);
        poolItmes.Init();
        int itemCount = 0;
        giftData.goods.ForEach((e) =>
        {
            // Only goods that ItemManager accepts count toward MAX_ITEM_COUNT, so a rejected entry
            // does not use up one of the six slots.
            if (itemCount >= MAX_ITEM_COUNT)
            {
                return;
            }
            if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(e.gid))
            {
                return;
            }
            itemCount += 1;
            ClonePrefab cp = poolItmes.Add<ClonePrefab>();
            CommonItemSlot item = cp.GetObject<CommonItemSlot>(true);
            CommonItem commonItem = new CommonItem(e.gid, e.number);
            item.UpdateCommonItemSlot(commonItem);
            item.border.gameObject.SetActive(true);
        });
        poolItmes.Reposition(false);
    }
}
