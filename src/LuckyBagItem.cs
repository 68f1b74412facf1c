/*
 * Shows one bag entry's icon. A click asks the lucky command to take that single entry out, unless
 * the backpack has no free cell.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;

public class LuckyBagItem : MonoBehaviour {

    public UISprite icon;
    private LuckyItemTypeNum _data;

    public void Init(LuckyItemTypeNum data)
    {
        _data = data;
        // A null entry clears both the click handler and the sprite, which leaves a blank slot.
        if (data == null)
        {
            Pool.GetComponent<UIEventListener>(icon).onClick = null;
            icon.spriteName = string.Empty;
        }
        else
        {
            Pool.GetComponent<UIEventListener>(icon).onClick = OnGetItem;
            icon.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsSpriteName(data.type);
        }
    }

    private void OnGetItem(GameObject go)
    {
        // 背包已满
        if (ItemManager.backpackInfo.max_cell - ItemManager.backpackInfo.use_cell < 1)
        {
            TipsManager.ShowTip(201);
            return;
        }
        // The command expects a list, so the one stored entry is wrapped before sending.
        List<LuckyItemTypeNum> l = new List<LuckyItemTypeNum> ();
        l.Add(_data);
        Facade.Instance.SendNotification(LuckyCommand.NAME, l, LuckyNotes.LUCKY_GET_ITEM);
    }
}
