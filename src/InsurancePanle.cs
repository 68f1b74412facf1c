/*
 * Shows the ten equipment insurance rows. On enable it registers for the insurance info response,
 * takes the equipment list from ItemManager and requests the info. When a response with args[0] of
 * 0 and type 0 arrives, it is stored and ShowPanel fills every row. For each row, ShowPanel finds
 * the equipped item by slot and looks up its insurance config from a pair of numbers, which also
 * yields the slot type. It then gets the insured count for that type from the stored response
 * through SearchLoc.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class InsurancePanle : UIViewBase
{
    //武器
    public InsuranceItem Weapon;
    //衣服
    public InsuranceItem Body;
    //特殊戒指
    public InsuranceItem SpecialRing;
    //勋章
    public InsuranceItem Medal;
    //帽子
    public InsuranceItem Helmet;
    //项链
    public InsuranceItem Necklace;
    //手镯L
    public InsuranceItem BraceletLeft;
    //手镯R
    public InsuranceItem BraceletRight;
    //戒指L
    public InsuranceItem RingLeft;
    //戒指R
    public InsuranceItem RingRight;

    ///投保信息反馈
    GetPlayerEquipInsureInfoResp insResp;
    ///装备
    List<InvGameItem> EquipList = new List<InvGameItem>();

    void Start()
    {

    }

    void OnEnable()
    {
        //投保信息反馈
        ProtocolManager.instance.AddProtocolListent(CommandCode.GET_PLAYER_EQUIP_INSURE_INFO_RESP, InsureInfo);
        // The equipment list is in place before the request goes out, so ShowPanel can use it when
        // the response arrives.
        EquipList = ManagerTemplate<ItemManager>.instance.EquipList;
        ManagerTemplate<ItemManager>.instance.GetInsureInfo();
    }

    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GET_PLAYER_EQUIP_INSURE_INFO_RESP, InsureInfo);
    }
    /// <summary>
    /// 投保结果回调后刷新
    /// </summary>
    /// <param name="args"></param>
    void InsureInfo(params object[] args)
    {
        // Only args[0] == 0 is handled, and responses whose type is not 0 are ignored, so insResp
        // holds only type 0 info.
        if ((int)args[0] == 0)
        {
            GetPlayerEquipInsureInfoResp resp = args[1] as GetPlayerEquipInsureInfoResp;
            if (resp.type == 0)
            {
                insResp = resp;
                ShowPanel();
            }
        } 
    }
    /// <summary>
    /// 刷新面板
    /// </summary>
    void ShowPanel()
    {
        //武器
        byte typex;
        // Find returns null when nothing is in the slot; SetInfo then removes the row's item slot
        // if one was shown.
        InvGameItem weapon = EquipList.Find(e => e.slot == InvGameItem.Slot.Weapon);
        // typex is overwritten by each lookup and passed to both SearchLoc and the row, so every
        // row gets the type from its own lookup.
        Config.EquipInsureConfig weaponinfo = ManagerTemplate<ItemManager>.instance.GetEquipInsureCfg(8, 1, out typex);
        Weapon.SetInfo(weapon, weaponinfo, ManagerTemplate<ItemManager>.instance.SearchLoc(typex, insResp), typex); 

        //帽子
        InvGameItem helmet = EquipList.Find(e => e.slot == InvGameItem.Slot.Helmet);
        Config.EquipInsureConfig helmetinfo = ManagerTemplate<ItemManager>.instance.GetEquipInsureCfg(6, 1, out typex);
        Helmet.SetInfo(helmet, helmetinfo, ManagerTemplate<ItemManager>.instance.SearchLoc(typex, insResp), typex); 

        //衣服
        InvGameItem body = EquipList.Find(e => e.slot == InvGameItem.Slot.Body);
        Config.EquipInsureConfig bodyinfo = ManagerTemplate<ItemManager>.instance.GetEquipInsureCfg(7, 1, out typex); 
        Body.SetInfo(body, bodyinfo, ManagerTemplate<ItemManager>.instance.SearchLoc(typex, insResp), typex);

        //勋章
        InvGameItem medal  = EquipList.Find(e => e.slot == InvGameItem.Slot.Medal);
        Config.EquipInsureConfig medalinfo = ManagerTemplate<ItemManager>.instance.GetEquipInsureCfg(9, 1, out typex);
        Medal.SetInfo(medal, medalinfo, ManagerTemplate<ItemManager>.instance.SearchLoc(typex, insResp), typex); 

        //项链
        InvGameItem necklace = EquipList.Find(e => e.slot == InvGameItem.Slot.Necklace);
        Config.EquipInsureConfig necklaceinfo = ManagerTemplate<ItemManager>.instance.GetEquipInsureCfg(5, 1, out typex);
        Necklace.SetInfo(necklace, necklaceinfo, ManagerTemplate<ItemManager>.instance.SearchLoc(typex, insResp), typex);

        //戒指L
        InvGameItem rL = EquipList.Find(e => e.slot == InvGameItem.Slot.Ring1);
        // Both rings use first argument 3, with second argument 1 for the left and 2 for the
        // right; the bracelets follow the same pattern with 4.
        Config.EquipInsureConfig ringinfo = ManagerTemplate<ItemManager>.instance.GetEquipInsureCfg(3, 1, out typex);
        RingLeft.SetInfo(rL, ringinfo, ManagerTemplate<ItemManager>.instance.SearchLoc(typex, insResp), typex);

        //戒指R
        InvGameItem rR = EquipList.Find(e => e.slot == InvGameItem.Slot.Ring2);
        Config.EquipInsureConfig ringinfo2 = ManagerTemplate<ItemManager>.instance.GetEquipInsureCfg(3, 2, out typex);
        RingRight.SetInfo(rR, ringinfo2, ManagerTemplate<ItemManager>.instance.SearchLoc(typex, insResp), typex);

        //手镯Left
        InvGameItem bL = EquipList.Find(e => e.slot == InvGameItem.Slot.Bracelet1);
        Config.EquipInsureConfig bralinfo = ManagerTemplate<ItemManager>.instance.GetEquipInsureCfg(4, 1, out typex);
        BraceletLeft.SetInfo(bL, bralinfo, ManagerTemplate<ItemManager>.instance.SearchLoc(typex, insResp), typex);

        //手镯Right
        InvGameItem bR = EquipList.Find(e => e.slot == InvGameItem.Slot.Bracelet2);
        Config.EquipInsureConfig bralinfo2 = ManagerTemplate<ItemManager>.instance.GetEquipInsureCfg(4, 2, out typex);
        BraceletRight.SetInfo(bR, bralinfo2, ManagerTemplate<ItemManager>.instance.SearchLoc(typex, insResp), typex);

        // 特殊戒指
        InvGameItem specialRing = EquipList.Find(e => e.slot == InvGameItem.Slot.SpecialRing);
        Config.EquipInsureConfig specialRingizz = ManagerTemplate<ItemManager>.instance.GetEquipInsureCfg(10, 1, out typex);
        SpecialRing.SetInfo(specialRing, specialRingizz, ManagerTemplate<ItemManager>.instance.SearchLoc(typex, insResp), typex);
    }
}
