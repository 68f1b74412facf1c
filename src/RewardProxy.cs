/*
 * Turns reward actions into server requests: each method sends one message through ProtocolManager
 * with its own protocol id. Callers build the request objects, except for sign-in, which builds an
 * empty PlayerSignReq itself, and eat-food, which sends no body.
 */
using UnityEngine;
using PrireLin.Managers;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

/// <summary>
/// 发送协议数据
/// </summary>
public class RewardProxy : Proxy
{
    public RewardProxy()
        : base(NAME)
    {
    }
    public static string NAME = "RewardProxy";
    public override void OnRegister()
    {

    }
    public void sentQianDao()
    {
        PlayerSignReq req = new PlayerSignReq();
        ProtocolManager.instance.SendMessage <PlayerSignReq>((short)PROTOCOL.CS_PLAYER_SIGN_REQ, req);
    }
    public void sentBuQian(PlayerSignPastReq req)
    {
        ProtocolManager.instance.SendMessage<PlayerSignPastReq>((short)PROTOCOL.CS_PLAYER_SIGN_PAST_REQ, req);
    }
    public void VitalityReward(PlayerLivenessRewardReq req)
    {
        ProtocolManager.instance.SendMessage<PlayerLivenessRewardReq>((short)PROTOCOL.CS_PLAYER_LIVENESS_REWARD_REQ, req);
    }
    /// <summary>
    /// The parameter is the sign-award request itself, forwarded unchanged.
    /// </summary>
    public void LinQuJiangLi(PlayerSignAwardReq days)
    {
        ProtocolManager.instance.SendMessage<PlayerSignAwardReq>((short)PROTOCOL.CS_PLAYER_SIGN_REWARD_REQ, days);
    }
    public void SentCDK(PlayerCdkeyReq req)
    {
        ProtocolManager.instance.SendMessage<PlayerCdkeyReq>((short)PROTOCOL.CS_PLAYER_CDKEY_REQ, req);
    }
    public void SentEatFood()
    {
        // Sent with a null body, so the protocol id alone identifies the request.
        ProtocolManager.instance.SendMessage((short)PROTOCOL.CS_PLAYER_EAT_FOOD, null);
    }

}
