/*
 * Fills one scroll row: the reward info's index selects its liveness config, the config's id
 * selects the task info, and both are passed to mNewVitalityBT.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class NewVitalityScrollView : MonoBehaviour
{
	public NewVitalityBT mNewVitalityBT;

	public void SetData(PlayerLivenessRewardInfo info)
	{
		InitItem(info);
	}

	public void InitItem(PlayerLivenessRewardInfo info)
	{
		// A null info leaves the row as it was.
		if (info == null)
		{
			return;
		}
				
		Config.LivenessData cfg = RewardManager.instance.GetLivenessData(info.index);

		PlayerLivenessTaskInfo taskInfo = RewardManager.instance.getLivenessTaskInfo(cfg.id);

		mNewVitalityBT.UpdateBt(info, cfg);

		// update name
		mNewVitalityBT.setInfo(cfg, taskInfo);

	}
}
