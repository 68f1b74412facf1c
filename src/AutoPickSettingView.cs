/*
 * Auto-pickup settings for five loot categories. Awake finds the toggles by child name. OnEnable
 * loads their states from autoAtkData and only then subscribes the handlers. OnDisable removes
 * them. Each handler stores the toggle as 1 or 0 and adds or removes its category in
 * MapItemManager, so the stored flag and the active pickup set change together.
 */
using UnityEngine;

public class AutoPickSettingView : MonoBehaviour {
    UIToggle _togEquip;
    UIToggle _togItem;
    UIToggle _togCard;
    UIToggle _togMedicine;
    UIToggle _togCoin;

    void Awake() {
        _togEquip = UIUtil.GetChildByName<UIToggle>(this.gameObject, "btnEquip");
        _togItem = UIUtil.GetChildByName<UIToggle>(this.gameObject, "btnItem");
        _togCard = UIUtil.GetChildByName<UIToggle>(this.gameObject, "btnCard");
        _togMedicine = UIUtil.GetChildByName<UIToggle>(this.gameObject, "btnMedicine");
        _togCoin = UIUtil.GetChildByName<UIToggle>(this.gameObject, "btnCoin");
    }

    void OnEnable() {
        // Values are set before the handlers are added, so loading the stored state does not fire
        // them or touch MapItemManager.
        _togEquip.value = SettingManager.instance.autoAtkData.IsPickEquip == 1 ? true : false;
        _togItem.value = SettingManager.instance.autoAtkData.IsPickItem == 1 ? true : false;
        _togCard.value = SettingManager.instance.autoAtkData.IsPickCard == 1 ? true : false;
        _togMedicine.value = SettingManager.instance.autoAtkData.IsPickMedic == 1 ? true : false;
        _togCoin.value = SettingManager.instance.autoAtkData.IsPickCoin == 1 ? true : false;

        _togEquip.onChange.Add(new EventDelegate(OnClickEquip));
        _togItem.onChange.Add(new EventDelegate(OnClickItem));
        _togCard.onChange.Add(new EventDelegate(OnClickCard));
        _togMedicine.onChange.Add(new EventDelegate(OnClickMedicine));
        _togCoin.onChange.Add(new EventDelegate(OnClickCoin));
    }

    void OnDisable() {
        // Clearing every onChange list means the next OnEnable does not add a second copy of each
        // handler.
        _togEquip.onChange.Clear();
        _togItem.onChange.Clear();
        _togCard.onChange.Clear();
        _togMedicine.onChange.Clear();
        _togCoin.onChange.Clear();
    }

    #region Event handle

    void OnClickCoin() {
        SettingManager.instance.autoAtkData.IsPickCoin = _togCoin.value == true ? 1 : 0;
        PickStateUpdate(MapItemPickUpGoodsType.Coin, _togCoin.value);
    }

    void OnClickMedicine() {
        SettingManager.instance.autoAtkData.IsPickMedic = _togMedicine.value == true ? 1 : 0;
        PickStateUpdate(MapItemPickUpGoodsType.Medicine, _togMedicine.value);
    }

    void OnClickCard() {
        SettingManager.instance.autoAtkData.IsPickCard = _togCard.value == true ? 1 : 0;
        PickStateUpdate(MapItemPickUpGoodsType.Card, _togCard.value);
    }

    void OnClickItem() {
        SettingManager.instance.autoAtkData.IsPickItem = _togItem.value == true ? 1 : 0;
        PickStateUpdate(MapItemPickUpGoodsType.Item, _togItem.value);
    }

    void OnClickEquip() {
        SettingManager.instance.autoAtkData.IsPickEquip = _togEquip.value == true ? 1 : 0;
        PickStateUpdate(MapItemPickUpGoodsType.Equip, _togEquip.value);
    }

    /// <summary>
    /// true adds the category to the pickup set, and false removes it.
    /// </summary>
    private void PickStateUpdate(MapItemPickUpGoodsType type, bool status) {
        if (status) {
            MapItemManager.instance.SetMapItemPickUpEnum(type);
        } else {
            MapItemManager.instance.DelMapItemPickUpEnum(type);
        }
    }
    #endregion
}
