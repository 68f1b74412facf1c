/*
 * Asks the player to open the VIP panel, in one of two layouts. Show opens it with a hint message
 * and a single confirm button. ShowVipStroge also calls setBt, which moves confirm left and
 * reveals a second button that starts a path guide to an NPC in the main city. The close parameter
 * from the latest show call is held statically and handed to the VIP panel on confirm.
 */
using UnityEngine;

public class JumpVIPPanel : Panel
{
    public UIButton btnConfirm;
    public UIButton btnConfirm_2;
    public UIButton btnDeny;
    public UIButton btnClose;

    public UILabel txtHint;

    static CloseParam _closeParam = null;



    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick = OnClickbtnConfirm;
        Pool.GetComponent<UIEventListener>(btnConfirm_2).onClick = OnClickbtnConfirm_2;
        Pool.GetComponent<UIEventListener>(btnDeny).onClick = OnClickbtnDeny;
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnDeny;
        
    }

    void OnEnable()
    {
        // Resets to the single-button layout each time the panel becomes active: confirm is
        // centred at x 0 and the second button is hidden. Confirm is enabled only while the
        // player's VIP level is below VipManager.VIP_MAX_LV.
        Vector3 pos = new Vector3(0, btnConfirm.gameObject.transform.localPosition.y, btnConfirm.gameObject.transform.localPosition.z);
        GameObject backBuy = btnConfirm.gameObject;
        backBuy.transform.localPosition = pos;
        btnConfirm_2.gameObject.SetActive(false);
        btnConfirm.isEnabled = (PlayerManager.me.vip < VipManager.VIP_MAX_LV);
    }

    void OnClickbtnConfirm(GameObject go)
    {
        UIManager.instance.ShowUIPanel("UI/Prefab/Vip/VipPanel", true, string.Empty, 0, _closeParam);
    }

    void OnClickbtnConfirm_2(GameObject go)
    {
        PrireLin.Managers.EventManager.instance.DispatchEvent(PathGuideManager.instance, "MINI_MAP_PATH_GUIDE");
        NpcManager.instance.GuideToNPC(10004,(int)MapSceneManager.instance.MainCityId);
        // Closes through the deny handler, which also hides the second button.
        this.OnClickbtnDeny(null);
    }

    void OnClickbtnDeny(GameObject go)
    {

        btnConfirm_2.gameObject.SetActive(false);

        UIManager.instance.CloseUIPanel("UI/Prefab/Common4/Panel/JumpVIPPanel");
    }

    public static void Show(string msg ="", CloseParam closeParam = null)
    {
        _closeParam = closeParam;
        UIManager.instance.ShowUIPanel("UI/Prefab/Common4/Panel/JumpVIPPanel", false, msg, 0, closeParam);
    }

    public static void ShowVipStroge(string msg = "", CloseParam closeParam = null)
    {
        _closeParam = closeParam;
       GameObject go = UIManager.instance.ShowUIPanel("UI/Prefab/Common4/Panel/JumpVIPPanel", false, msg, 0, closeParam);

       // Called after ShowUIPanel returns, so that the two-button layout overrides the
       // single-button one OnEnable applies on activation.
       go.GetComponent<JumpVIPPanel>().setBt();
    }

    public void setBt()
    {
        Vector3 pos = new Vector3(-116, btnConfirm.gameObject.transform.localPosition.y, btnConfirm.gameObject.transform.localPosition.z);
        GameObject backBuy = btnConfirm.gameObject;
        backBuy.transform.localPosition = pos;
        btnConfirm.isEnabled = (PlayerManager.me.vip < VipManager.VIP_MAX_LV);
        btnConfirm_2.gameObject.SetActive(true);
    }

 

    public override void _FunPanel(string funType)
    {
       
        txtHint.text = funType;
    }



}
