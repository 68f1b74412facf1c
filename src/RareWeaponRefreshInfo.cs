using System.Collections.Generic;
using UnityEngine;
using NetProtocol;
using Config;

/// <summary>
/// The right side of the god-weapon refining page: the stage's name and power, one row per
/// attribute (current value, pending change, cap) and the refine/keep buttons
/// (RareWeaponRefreshMode); keeping is offered while a pending change exists.
/// </summary>
public class RareWeaponRefreshInfo : MonoBehaviour
{
    public UILabel nNameLabel;
    public UILabel nPowerLabel;
    public List<RareWeaponRefreshPropertyItem> nPropertyItems;
    public RareWeaponRefreshMode nRefreshMode;

    public void SetInfo(RefreshGodWeaponDataCfg cfg, GodWeaponPracInfo resp)
    {
        if (nNameLabel != null) nNameLabel.text = cfg.name;
        if (nPowerLabel != null) nPowerLabel.text = resp.power.ToString();

        bool hasPending = false;
        if (resp.last_attrs != null)
        {
            for (int i = 0; i < resp.last_attrs.Length; i++)
            {
                if (resp.last_attrs[i].data != 0) hasPending = true;
            }
        }
        else
        {
            resp.last_attrs = new PlayerChangeInt64[0];
        }

        int count = resp.cur_attrs == null ? 0 : resp.cur_attrs.Length;
        for (int i = 0; nPropertyItems != null && i < nPropertyItems.Count; i++)
        {
            bool show = i < count;
            nPropertyItems[i].gameObject.SetActive(show);
            if (show) nPropertyItems[i].SetInfo(resp, i, cfg, hasPending);
        }
        if (nRefreshMode != null) nRefreshMode.SetInfo(cfg, hasPending);
    }
}
