using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using PrireLin.Managers.Helper;
using NetProtocol;




/// <summary>
/// Sends skill requests to the server; each method maps to one fixed protocol id.
/// </summary>
public class SkillProxy : Proxy
{
    public new static string NAME = "SkillProxy";

    public SkillProxy() : base(NAME)
    {

    }
    public override void OnRegister()
    {

    }

    public override void OnRemove()
    {
    }

    /// <summary>
    /// The request is sent with no body, so the argument is ignored.
    /// </summary>
    public void getSkillList(object body)
    {
        ProtocolManager.instance.SendMessage(14000, null);
    }

    /// <summary>
    /// The body is passed through unchanged; the caller builds the request object for the protocol
    /// id.
    /// </summary>
    public void upSkillLV(object body)
    {
        ProtocolManager.instance.SendMessage(14003, body);
    }

    public void upFuwenLV(object body)
    {
        ProtocolManager.instance.SendMessage(14009, body);
    }

    public void wearFuwen(object body)
    {
        ProtocolManager.instance.SendMessage(14010, body);
    }
    public void unWearFuwen(object body)
    {
        ProtocolManager.instance.SendMessage(14012, body);

    }

    public void equipSkill(object body)
    {
        ProtocolManager.instance.SendMessage(14004, body);
    }
}
