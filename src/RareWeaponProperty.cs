/*
 * SetInfo keeps the GodWeaponInfo it is given, and the two buttons bound in Awake send a
 * GodWeaponUpReq with that info's cfg_id to RareWeaponCommand, so clicks do nothing until SetInfo
 * has run.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// The attribute block of the god-weapon page: the weapon's current attributes, the cost of the
/// next level, and the practice buttons (GodWeaponUpReq: 2 uses the material once, 1 is the
/// one-key level-up).
/// </summary>
public class RareWeaponProperty : MonoBehaviour
{
    public List<UILabel> nPropertyLabels;
    public UILabel nCostLabel;
    public UILabel nNextPowerLabel;
    public UIButton nPraticeBt;
    public UIButton nOneKeyBt;

    private GodWeaponInfo mInfo;

    void Awake()
    {
        if (nPraticeBt != null) UIEventListener.Get(nPraticeBt.gameObject).onClick = go => SendPratice(2);
        if (nOneKeyBt != null) UIEventListener.Get(nOneKeyBt.gameObject).onClick = go => SendPratice(1);
    }

    public void SetInfo(GodWeaponInfo resp, ActiveGodWeaponDataCfg activeCfg, PraticeGodWeaponDataCfg praticeCfg, GodWeaponInfoResp allResp, int nextPower)
    {
        mInfo = resp;
        // Null attrs count as none, so every label is hidden.
        int count = resp.attrs == null ? 0 : resp.attrs.Length;
        // Labels beyond the attribute count are hidden; attributes beyond the label count are not
        // shown.
        for (int i = 0; nPropertyLabels != null && i < nPropertyLabels.Count; i++)
        {
            bool show = i < count;
            nPropertyLabels[i].gameObject.SetActive(show);
            if (!show) continue;
            // The index is cast to the enum; an index with no enum member gives its digits, so the
            // lookup key becomes something like "property_7".
            string name = ((PlayerProperty.IntPropertyUpdateType)resp.attrs[i].index).ToString();
            nPropertyLabels[i].text = OTManager.instance.GetOT("property_" + name) + " " + resp.attrs[i].data;
        }
        if (nCostLabel != null)
        {
            if (praticeCfg.costCurrencys != null && praticeCfg.costCurrencys.Count > 0)
            {
                // Only the first cost currency is shown.
                GodEquipCurrency cost = praticeCfg.costCurrencys[0];
                int own = ManagerTemplate<PlayerManager>.instance.GetCurrencyNum(cost.type);
                // Owning 3 against a cost of 5 gives "[ff4848]3[-][a3bed1]/5[-]"; the owned part
                // switches colour once own reaches the cost.
                nCostLabel.text = (own >= cost.num ? "[a3bed1]" : "[ff4848]") + own + "[-][a3bed1]/" + cost.num + "[-]";
            }
            else
            {
                nCostLabel.text = string.Empty;
            }
        }
        if (nNextPowerLabel != null) nNextPowerLabel.text = nextPower.ToString();
    }

    private void SendPratice(byte type)
    {
        if (mInfo == null) return;
        GodWeaponUpReq req = new GodWeaponUpReq();
        req.cfg_id = mInfo.cfg_id;
        req.type = type;
        Facade.Instance.SendNotification(RareWeaponCommand.NAME, req, RareWeaponNotes.RARE_WEAPON_PRATICE_REQ);
    }
}
