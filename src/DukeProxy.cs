/*
 * Forwards each duke request body unchanged to ProtocolManager under its own message id, one each
 * for level up, reward claim and buff switch.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class DukeProxy : Proxy
{
    public static string NAME = "DukeProxy";
    public DukeProxy() : base(NAME)
    {
    }


    public override void OnRegister()
    {

    }

    public void LevelUp(object body)
    {
        ProtocolManager.instance.SendMessage(S_13334.id, body);
    }

    public void GetReward(object body)
    {
        ProtocolManager.instance.SendMessage(S_13333.id, body);
    }

    public void WearBuff(object body)
    {
        ProtocolManager.instance.SendMessage(S_13335.id, body);
    }
}
