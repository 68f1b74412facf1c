using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// Sends the god-weapon and god-armour requests (15562-15569); RareWeaponMediator and
/// RareWearMediator handle the replies.
/// </summary>
public class RareWeaponProxy : Proxy
{
    public new static string NAME = "RareWeaponProxy";

    public RareWeaponProxy() : base(NAME)
    {
    }

    public void RareWeaponInfoReQ()
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOD_WEAPON_INFO_REQ, new GodWeaponInfoReq());
    }

    public void RareWeaponPraticeReQ(GodWeaponUpReq req)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOD_WEAPON_UP_REQ, req);
    }

    public void RareWeaponActiveReQ(GodWeaponActReq req)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOD_WEAPON_ACT_REQ, req);
    }

    public void RareWeaponRefreshInfoReQ()
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOD_WEAPON_PRAC_INFO_REQ, new GodWeaponPracInfoReq());
    }

    public void RareWeaponRefreshReQ(GodWeaponPracReq req)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOD_WEAPON_PRAC_REQ, req);
    }

    public void RareWeaponKeepReQ(GodWeaponSaveReq req)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOD_WEAPON_SAVE_REQ, req);
    }

    /// <summary>God-armour info (GodArmorReq, answered on 15562).</summary>
    public void RareWeareInfoRale()
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOD_ARMOR_REQ, new GodArmorReq());
    }

    /// <summary>
    /// Trains the chosen god armour. The body is "mode#materialGoodsId": mode "1" is the one-key
    /// training, "0" one use of the material; the material is the first (1) or the second (2) cost
    /// of the armour's config.
    /// </summary>
    public void ParticeRareWear(string str)
    {
        GodEquipData armour = ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear;
        if (armour == null || string.IsNullOrEmpty(str)) return;
        string[] parts = str.Split('#');
        GodArmorUpLevelReq req = new GodArmorUpLevelReq();
        req.id = armour.id;
        req.type = (byte)(parts[0] == "1" ? 1 : 2);
        req.item = 1;
        if (parts.Length > 1 && armour.costCurrencys != null && armour.costCurrencys.Count > 1
            && parts[1] == CurrencyUtil.P2G(armour.costCurrencys[1].type).ToString())
        {
            req.item = 2;
        }
        ProtocolManager.instance.SendMessage(CommandCode.GOD_ARMOR_UP_LEVEL_REQ, req);
    }
}
