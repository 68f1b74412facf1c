/*
 * One selectable entry in the armour list. Clicking stores this entry's config as the manager's
 * ChoiceRareWear and then broadcasts RARE_WEAR_CLICK_ITEM, so listeners read the new choice from
 * the manager.
 */
using UnityEngine;
using Config;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
public class RareWearListItem : MonoBehaviour 
{
    public UISprite nItemSp;
    public UISprite nGraySp;
    public UISprite nLockSp;

    public UISprite nShineSp;

    public UITexture nGrayBgTex;

    public UIButton nItemBt;
    
    public UILabel nNametxt;

    private Config.GodEquipData mCfgInfo;
    private NetProtocol.GodArmorInfo mRespInfo;
    
    void Start()
    {
        Pool.GetComponent<UIEventListener>(nItemBt).onClick = ClickBt;
    }
    
    void ClickBt(GameObject go)
    {
        ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear = mCfgInfo;
        Facade.Instance.SendNotification("RARE_WEAR_CLICK_ITEM");
    }
    
    public void SetInfo(Config.GodEquipData cfg, NetProtocol.GodArmorInfo resp, bool isOver)
    {
        mCfgInfo = cfg;
        mRespInfo = resp;
        nItemSp.spriteName = cfg.icoImage;
        nGraySp.spriteName = cfg.icoImage;
        nNametxt.text = cfg.name;
        // Gray icon, gray background and lock all show only for active_status 0.
        nGraySp.gameObject.SetActive(resp.active_status == 0);
        nGrayBgTex.gameObject.SetActive(resp.active_status == 0);
        nLockSp.gameObject.SetActive(resp.active_status == 0);
        // This only switches the toggle on when the entry matches the current choice; it never
        // switches it off.
        if (ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear != null)
        {
            if (ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear.id == cfg.id)
            {
                nItemBt.GetComponent<UIToggle>().value = true;
            }
        }
    }
    
    public void Shine()
    {
        // Does nothing until SetInfo has supplied both the config and the response.
        if (mRespInfo != null && mCfgInfo != null)
        {
            nShineSp.gameObject.SetActive(ManagerTemplate<CrossServiceBattleManager>.instance.ShowRedPointForLoard(mRespInfo, mCfgInfo));
        }
    }
}
