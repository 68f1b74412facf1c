using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Config;

/// <summary>
/// The head of the god-weapon page: name, stage/level and power of the shown weapon; a weapon
/// not yet active (state 0) offers the activate button (GodWeaponActReq).
/// </summary>
public class RareWeaponInfo : MonoBehaviour
{
    public UILabel nNameLabel;
    public UILabel nLevelLabel;
    public UILabel nPowerLabel;
    public UIButton nActiveBt;

    private GodWeaponInfo mInfo;

    void Awake()
    {
        if (nActiveBt != null) UIEventListener.Get(nActiveBt.gameObject).onClick = OnClickActive;
    }

    public void SetInfo(GodWeaponInfo resp, ActiveGodWeaponDataCfg activeCfg, PraticeGodWeaponDataCfg praticeCfg)
    {
        mInfo = resp;
        if (nNameLabel != null) nNameLabel.text = activeCfg.name;
        if (nLevelLabel != null) nLevelLabel.text = praticeCfg.name;
        if (nPowerLabel != null) nPowerLabel.text = resp.power.ToString();
        if (nActiveBt != null) nActiveBt.gameObject.SetActive(resp.state == 0);
    }

    private void OnClickActive(GameObject go)
    {
        if (mInfo == null) return;
        GodWeaponActReq req = new GodWeaponActReq();
        req.cfg_id = mInfo.cfg_id;
        Facade.Instance.SendNotification(RareWeaponCommand.NAME, req, RareWeaponNotes.RARE_WEAPON_ACTIVE_REQ);
    }
}
