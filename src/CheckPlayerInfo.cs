/*
 * Runs the info area of the check-player panel. Two buttons switch between a head-image view and a
 * role-info view. A pair of buttons opens and closes a strengthening-suit popup. UpdateSuitInfo
 * fills that popup from the target player's info and item list, then sizes and colours it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckPlayerInfo : MonoBehaviour
{
    public HeadImageView HeadImageView;
    public GameObject RoleInfoView;

    public UIButton btnShowHeadImageView;
    public UIButton btnShowRoleInfoView;

    public UIButton btnStrSuit;

    public UIButton btnCloseStrSuitTips;
    public GameObject StrSuitProperty;
    public UILabel txtSuitPorperty;
    public GameObject SuitTitle;
    public UISprite StrSuitPropertyBG;
    public UISprite spStrSuitColor;

    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnStrSuit).onClick = OnClickbtnStrSuit;
        Pool.GetComponent<UIEventListener>(btnCloseStrSuitTips).onClick = OnClickbtnStrSuit;
        Pool.GetComponent<UIEventListener>(btnShowHeadImageView).onClick = OnClickShowImageView;
        Pool.GetComponent<UIEventListener>(btnShowRoleInfoView).onClick = OnClickShowRoleView;
    }

    void OnClickShowImageView(GameObject go)
    {
        RoleInfoView.SetActive(false);
        HeadImageView.ShowOtherHeadImageView(true);
    }

    void OnClickShowRoleView(GameObject go)
    {
        RoleInfoView.SetActive(true);
        HeadImageView.ShowOtherHeadImageView(false);
    }

    void OnClickbtnStrSuit(GameObject go)
    {
        // Both the open and the close button call this, so each click flips the popup. The
        // head-image view is also hidden every time the popup is toggled.
        StrSuitProperty.SetActive(!StrSuitProperty.activeInHierarchy);
        HeadImageView.ShowOtherHeadImageView(false);
    }

    public void UpdateSuitInfo(NetProtocol.PlayerAllInfo info, List<InvGameItem> itemlist)
    {
        HeadImageView.SetTargetPlayerInfo(info);
        //  StrenSuit
        txtSuitPorperty.text = ItemManager.instance.CalStrSuitProperty(info.career, itemlist);
        // The background grows with the wrapped text plus 40 of padding. For example, a printed
        // height of 120.4 rounds to 120, giving 160.
        StrSuitPropertyBG.height = Mathf.RoundToInt(txtSuitPorperty.printedSize.y)+ 40;
        // Places the title relative to the new height using integer maths, and keeps its x. With a
        // height of 160, y is 160 / 2 - 35 = 45.
        SuitTitle.transform.localPosition = new Vector3(SuitTitle.transform.localPosition.x, StrSuitPropertyBG.height / 2 - 35, 0);
        spStrSuitColor.spriteName = ItemManager.instance.CalStrSuitColor(itemlist);
    }
}
