/*
 * Panel child whose button gets a click listener with an empty body and whose refresh hook changes
 * nothing.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using NetProtocol;

public class NewRechargePanel : NewActivityChild
{
    public UIButton btn;

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(btn).onClick = (e) =>
        {
        };
    }

    protected override void OnUpdatePanel()
    {
    }
}
