/*
 * Item picker panel. Show builds 50 slots and fills them with the recovery items of the given
 * type. The close button sends SHOW_SELECT_PANEL with an empty type.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class SettingItemPanel : Panel
{
    public UIItemStorage ItemList;

    public UIButton BtnClose;

    #region Life cycle

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(BtnClose).onClick = OnClickClose;
    }

    void OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_SELECT_PANEL", string.Empty);
    }

    public void Show(string  type)
    {
        ItemList.Build(50);
        ItemList.Fill(ItemManager.instance.GetRecoveryItemlistByType(type), CommonItemSlot.ShowLevelType.strength);
    }
}
#endregion
