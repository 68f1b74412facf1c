/*
 * Daily activity panel. CreateVitalityBT redraws the activity total and slider, one VitalityBT row
 * per entry of RewardManager's liveness table, and the reward boxes with their claim button. Rows
 * are cloned once from a hidden template and reused on later refreshes; unfinished tasks fill the
 * top rows and finished ones follow. GetReward claims one ready box per click by sending
 * REWARD_VITALITY to RewardCommand.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;

public class VitalityPanel : Panel
{
    public GameObject tempVitalityObj;
    public UISlider nSlider;
    public UILabel nCurVitalityNum;
    public UIButton nRewardBt;
    private List<VitalityBT> nVitalityBtList = new List<VitalityBT>();
    public List<VitalityBoxBt> nVitalityBoxBt = new List<VitalityBoxBt>();

    //关闭活跃度
    public void ClosePlane()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Reward/NewVitalityRewardPanel", true);
    }

    protected override void _Init()
    {
        CreateVitalityBT();
    }

    //领取按钮
    public void GetReward()
    {
        // Box indexes in lookups and requests are 1-based. The first box with status 1 is claimed
        // and the method returns, so several ready boxes need several clicks.
        for (int i = 0; i < nVitalityBoxBt.Count;i++ )
        {
            NetProtocol.PlayerLivenessRewardInfo info =  ManagerTemplate<RewardManager>.instance.getLivenessRewarInfo(i + 1);
            if (info != null && info.status == 1)
            {
                NetProtocol.PlayerLivenessRewardReq req = new NetProtocol.PlayerLivenessRewardReq();
                req.index = (byte)(i + 1);
                PureMVC.Patterns.Facade.Instance.SendNotification(RewardCommand.NAME, req, "REWARD_VITALITY");
                return;
            }
        }
        TipsManager.ShowTip("未达到领取条件");
    }

    public void updateValue()
    {
        CreateVitalityBT();
    }

    public void CreateVitalityBT()
    {
        int curVal = ManagerTemplate<RewardManager>.instance._GetLivenessNum();
        nCurVitalityNum.text = "今日活跃度: "+curVal.ToString();
        tempVitalityObj.SetActive(false);
        // Activity out of 100 maps to the slider range; e.g. 45 gives 0.45.
        nSlider.value = curVal/100.0f;
        Dictionary<Config.LivenessData, NetProtocol.PlayerLivenessTaskInfo> invalid = new Dictionary<Config.LivenessData, NetProtocol.PlayerLivenessTaskInfo>();
        Dictionary<Config.LivenessData, NetProtocol.PlayerLivenessTaskInfo> vaild = new Dictionary<Config.LivenessData, NetProtocol.PlayerLivenessTaskInfo>();

        for (int i = 0; i < ManagerTemplate<RewardManager>.instance.nLivenessTbl.data.Count; i++)
        {
            GameObject obj = null;
            VitalityBT bt = null;
            Config.LivenessData ld = ManagerTemplate<RewardManager>.instance.nLivenessTbl.data[i];

            if (i >= nVitalityBtList.Count)
            {
                Vector3 pos = tempVitalityObj.transform.localPosition;
                // Each new row sits 110 units lower per index, measured from the template's
                // position.
                pos.y -= 110 * i;
                obj = GameObject.Instantiate(tempVitalityObj);
                bt = obj.GetComponent<VitalityBT>();
                obj.transform.parent = tempVitalityObj.transform.parent;
                obj.transform.localScale = tempVitalityObj.transform.localScale;
                obj.transform.localPosition = pos;
                nVitalityBtList.Add(bt);
            }
            else
            {
                obj = nVitalityBtList[i].gameObject ;
                bt = nVitalityBtList[i];
            }
            NetProtocol.PlayerLivenessTaskInfo rd = ManagerTemplate<RewardManager>.instance.getLivenessTaskInfo(ld.id);
            // Rows are split by completion so that incomplete ones can be listed first.
            if (rd.src >= rd.dest)
            {
                vaild[ld] = rd;
            }
            else
            {
                invalid[ld] = rd;
            }
            obj.SetActive(true);
        }
        int no = 0;
        foreach (KeyValuePair<Config.LivenessData, NetProtocol.PlayerLivenessTaskInfo> kvp in invalid)
        {
            // no counts rows across both loops, so together the loops fill one row per table
            // entry.
            nVitalityBtList[no++].setInfo(kvp.Key, kvp.Value);
		}
        foreach (KeyValuePair<Config.LivenessData, NetProtocol.PlayerLivenessTaskInfo> kvp in vaild)
        {
		    nVitalityBtList[no++].setInfo(kvp.Key, kvp.Value);
        }

        // The claim button starts disabled and is enabled if any box has status 1, the same status
        // GetReward looks for.
        nRewardBt.isEnabled = false;
        for (int i = 0; i < nVitalityBoxBt.Count; i++)
        {
            NetProtocol.PlayerLivenessRewardInfo rd = ManagerTemplate<RewardManager>.instance.getLivenessRewarInfo(i + 1);
            Config.LivenessData step = ManagerTemplate<RewardManager>.instance.GetLivenessData((byte)(i + 1));
            // Each box receives a reward record built from the liveness entry for its 1-based
            // step: that entry's liveness value as the threshold, plus its currency and goods
            // rewards.
            Config.LivenessRewardData ld = new Config.LivenessRewardData { liveness = step.liveness.value, rewardCurrency = step.rewardCurrency, rewardGoods = step.rewardGoods };
            if (rd.status == 1)
            {
                nRewardBt.isEnabled = true;
            }
            nVitalityBoxBt[i].setInfo(ld,rd);
        }
    }

}
