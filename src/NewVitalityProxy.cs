/*
 * Sends liveness data and reward requests to the server. For each PLAYER_LIVENESS_DATA_RESP with
 * result code 0, it stores the response in TaskManager, sets DailyTaskNum from task_infos, then
 * calls RewardManager._DailyTaskReds and TaskRedPointLogic.UpdateLivenessTask.
 */
using PureMVC.Patterns;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class NewVitalityProxy : Proxy
{
	public static new string NAME = "NewVitalityProxy";

	public NewVitalityProxy()
		: base(NAME) { }

	public override void OnRegister()
	{
		ProtocolManager.AddListener(CommandCode.PLAYER_LIVENESS_DATA_RESP, openvitalityResp);
	}

	protected void openvitalityResp(params object[] args)
	{
        // args[0] is the result code and args[1] the response; any nonzero code leaves the cached
        // response unchanged.
        if ((int)args[0] == 0)
        {

			TaskManager.instance.playerLivenessDataResp = args[1] as PlayerLivenessDataResp;
			TaskManager.instance.DailyTaskNum = TaskManager.instance.playerLivenessDataResp.task_infos.Length;
			RewardManager.instance._DailyTaskReds();

			TaskRedPointLogic.UpdateLivenessTask();
			
		}
	}

	public void openvitality(PlayerLivenessDataReq res)
	{
		PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.PLAYER_LIVENESS_DATA_REQ, res);
	}

	public void VitalityReward(PlayerLivenessRewardReq req)
	{
		PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.PLAYER_LIVENESS_REWARD_REQ, req);
	}
}
