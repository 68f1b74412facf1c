/*
 * Panel that activates its clone prefab each time the panel is enabled.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;
using Config;
using NetProtocol;

public class QuickShopViewPanel : Panel
{
    public ClonePrefab nClone;

    void OnEnable()
    {
        nClone.SetActive(true);
    }
}
