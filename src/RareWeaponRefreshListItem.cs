using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// One stage of the god-weapon refining list: its name and whether it is reached; a click makes
/// it the chosen stage and sends RARE_WEAPON_REFRESH_CLICK_ITEM.
/// </summary>
public class RareWeaponRefreshListItem : MonoBehaviour
{
    public UILabel nNameLabel;
    public GameObject nLockObj;

    private RefreshGodWeaponDataCfg mCfg;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }

    public void SetInfo(RefreshGodWeaponDataCfg cfg, GodWeaponPracInfo resp)
    {
        mCfg = cfg;
        if (nNameLabel != null) nNameLabel.text = cfg.name;
        if (nLockObj != null) nLockObj.SetActive(resp.state == 0);
    }

    private void OnClickItem(GameObject go)
    {
        if (mCfg == null) return;
        ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWeaponRefresh = mCfg;
        Facade.Instance.SendNotification(RareWeaponNotes.RARE_WEAPON_REFRESH_CLICK_ITEM);
    }
}
