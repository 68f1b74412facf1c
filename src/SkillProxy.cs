/*
 * Wraps the skill network requests. Each method sends its command code through ProtocolManager,
 * and every method except getSkillList passes its body along unchanged.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using PrireLin.Managers.Helper;
using NetProtocol;




public class SkillProxy : Proxy
{
    public new static string NAME = "SkillProxy";

    public SkillProxy() : base(NAME)
    {

    }
    /// <summary>
    /// The register and remove hooks do nothing, so this proxy keeps no state.
    /// </summary>
    public override void OnRegister()
    {

    }

    public override void OnRemove()
    {
    }

    public void getSkillList(object body)
    {
        // The body argument is ignored, and the request is sent with no payload.
        ProtocolManager.instance.SendMessage(CommandCode.GET_SKILL_LIST_REQ, null);
    }

    public void upSkillLV(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.UPLV_SKILL_REQ, body);
    }

    public void upFuwenLV(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.FUWEN_UP_LEVEL_REQ, body);
    }

    public void wearFuwen(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.WEAR_FUWEN_REQ, body);
    }
    public void unWearFuwen(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.UNWEAR_FUWEN_REQ, body);

    }

    public void equipSkill(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.LOAD_UNLOAD_SKILL_REQ, body);
    }
}
