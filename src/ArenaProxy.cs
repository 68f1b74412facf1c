/*
 * Registered as a PureMVC proxy under NAME, it links arena requests to server responses.
 * OnRegister hooks three protocol responses, OnRemove unhooks the same three, and the public
 * methods send the matching requests. Each response handler reads a status code from args[0], acts
 * only when it is 0, and takes the payload from args[1]. Results are stored on ArenaManager or in
 * tempFightResult. A successful reward claim is re-broadcast as ARENA_RANK_REWARD_TIME_UPDATE.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;

public class ArenaProxy : Proxy {
    public static string NAME = "ArenaProxy";
    /// <summary>
    /// These constants copy ArenaNotes, so a notification sent under either name carries the same
    /// string.
    /// </summary>
    public const string ARENA_REF_PANEL = ArenaNotes.ARENA_REF_PANEL;
    public const string ARENA_REF_REWARD_PANEL = ArenaNotes.ARENA_REF_REWARD_PANEL;
    public const string ARENA_START_CHALLENGE = ArenaNotes.ARENA_START_CHALLENGE;
    public const string ARENA_SKIP_CHALLENGE = ArenaNotes.ARENA_SKIP_CHALLENGE;
    public const string ARENA_GET_CHALLENGE_REWARD = ArenaNotes.ARENA_GET_CHALLENGE_REWARD;
    public const string ARENA_NEED_BUY_VIP = ArenaNotes.ARENA_NEED_BUY_VIP;
    public const string ARENA_NEED_BUY_CHANCE = ArenaNotes.ARENA_NEED_BUY_CHANCE;
    public const string ARENA_NEED_UP_VIP = ArenaNotes.ARENA_NEED_UP_VIP;
    public const string ARENA_RANK_REWARD_TIME_UPDATE = ArenaNotes.ARENA_RANK_REWARD_TIME_UPDATE;
    public const string ARENA_REQ_CHALLENGE = ArenaNotes.ARENA_REQ_CHALLENGE;
    public const string ARENA_REQ_BUY_CHALLENGE_CHANCE = ArenaNotes.ARENA_REQ_BUY_CHALLENGE_CHANCE;
    public const string ARENA_GET_RANK_REWARD = ArenaNotes.ARENA_GET_RANK_REWARD;
    public const string GET_HISTORY_TOP_AWARD = ArenaNotes.GET_HISTORY_TOP_AWARD;

	public ImageFightInitResp tempFightResult;

    public ArenaProxy()
        : base(NAME)
    {
    }

	public override void OnRegister()
	{
		ProtocolManager.instance.AddProtocolListent (CommandCode.IMAGE_FIGHT_INIT_RESP, _OnImageFightInitResp);
		ProtocolManager.instance.AddProtocolListent (CommandCode.CLASH_GET_REWARD_RESP, _OnGetRewardResp);
		ProtocolManager.instance.AddProtocolListent (CommandCode.CLASH_MAX_RANK_REWARD_RESP, _OnGetMaxRankAwardResp);
	}

	public override void OnRemove()
	{
		ProtocolManager.instance.RemoveProtocolListent (CommandCode.IMAGE_FIGHT_INIT_RESP, _OnImageFightInitResp);
		ProtocolManager.instance.RemoveProtocolListent (CommandCode.CLASH_GET_REWARD_RESP, _OnGetRewardResp);
		ProtocolManager.instance.RemoveProtocolListent (CommandCode.CLASH_MAX_RANK_REWARD_RESP, _OnGetMaxRankAwardResp);
	}

	private void _OnGetMaxRankAwardResp(params object[] args) {
		int result = (int)args[0];
		if(result == 0) {
			ManagerTemplate<ArenaManager>.instance.maxRankRewardResp = args[1] as ClashMaxRankRewardResp;
			
		}

	}

	private void _OnGetRewardResp(params object[] args) {
		int result = (int)args [0];
		if (result == 0) {
			ClashGetRewardResp resp = args[1] as ClashGetRewardResp;
			// The payload has its own result code, so both this code and the outer one must be 0
			// before the reward time is updated and broadcast with the time as body.
			if(resp.result == 0) {
				ManagerTemplate<ArenaManager>.instance.UpdateTakeArenaRewardTime(resp.rank_reward_time);
				SendNotification(ArenaNotes.ARENA_RANK_REWARD_TIME_UPDATE, resp.rank_reward_time);
			}
		}
	}

	private void _OnImageFightInitResp(params object[] args)
	{
		int result = (int)args [0];
		if (result == 0) {
			ImageFightInitResp resp = args[1] as ImageFightInitResp;

			// Stored for later use, and then the defender's player info is requested by its
			// defenseid.
			tempFightResult = resp;

			ManagerTemplate<ArenaManager>.instance.ReqOtherPlayerInfo(resp.defenseid);
		}
	}

	public void OnReqChallenge(object body)
	{
		ProtocolManager.instance.SendMessage (CommandCode.ARENA_FIGHT_REQ, body);

		// Set to false on every challenge request, whatever the server answers.
		ManagerTemplate<ArenaManager>.instance.isFirstShine = false;

	}

	public void OnReqBuyChallengeChance(object body)
	{
		ProtocolManager.instance.SendMessage (CommandCode.CLASH_BUY_COUNT_REQ, body);
	}

	public void OnReqRankReward() 
	{
		// The rank reward request and the history top award request both go out without a body.
		// Their answers arrive in _OnGetRewardResp and _OnGetMaxRankAwardResp.
		ProtocolManager.instance.SendMessage (CommandCode.CLASH_GET_REWARD_REQ, null);
	}

	public void GetHistoryTopAward()
	{
		ProtocolManager.instance.SendMessage (CommandCode.CLASH_MAX_RANK_REWARD_REQ, null);
	}
}
