/*
 * Shows the backpack through its cloned prefab and hides that backpack's VIP storage button each
 * time this panel is enabled.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;

public class BackPackViewPanel : Panel
{

    public ClonePrefab nBackPackClone;

    void OnEnable()
    {
        nBackPackClone.SetActive(true);
        (nBackPackClone.viewBase as BackPackPanel).btnVipStorage.gameObject.SetActive(false);
    }



}
