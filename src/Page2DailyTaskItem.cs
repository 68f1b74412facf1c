/*
 * One row of the daily liveness task list. setInfo fills the reward amounts for the player's level
 * band, the task text and progress, the icon, the go-to button and the grey state. updateBt
 * chooses which of the go-to button, the claim button or the taken mark is shown, based on the
 * reward status. getRewarding requests the reward and switches to the taken mark immediately. For
 * locked tasks setInfo reads mRewardinfo, which only updateBt assigns, so updateBt must run before
 * setInfo.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PureMVC.Patterns;

public class Page2DailyTaskItem : MonoBehaviour
{
    public UILabel taskInfo;
    public UISprite taskIco;
    public UIButton taskBT_1;
    public UIButton taskBT_2;
    public UILabel nSta;
    public UISlider slider;
    public UISprite takeItemed;

    PlayerLivenessTaskInfo mInfo;
    PlayerLivenessRewardInfo mRewardinfo;

    LivenessData mLd;

    public UILabel nLabel_0;
    public UILabel nLabel_1;
    public UILabel nLabel_2;

    public UILabel nLv;

    public CommonItemSlot exp;
    public CommonItemSlot gold;

    int mlv;


    public void setInfo(LivenessData ld, PlayerLivenessTaskInfo sta)
    {
        mLd = ld;
        mInfo = sta;

        mlv = PlayerManager.me.lv;

        for (int nVi = 0; nVi < ld.rewardCurrency.Count; ++nVi)
        {
            // conditionParm is a bracketed level pair such as "[30,49]": the first and last
            // characters are stripped, the rest is split on the comma, and both bounds are
            // inclusive.
            string str =ld.rewardCurrency[nVi].conditionParm.Substring(1, ld.rewardCurrency[nVi].conditionParm.Length - 2);
           
            string[] data_id = str.Split(',');
             
            if ( mlv >= int.Parse(data_id[0]) && mlv <= int.Parse(data_id[1]))
            {
                // The first matching band wins; its first currency goes to nLabel_1 and its second
                // to nLabel_2, so each band needs at least two entries.
                nLabel_1.text = "x" + ld.rewardCurrency[nVi].currency[0].value.ToString();
                nLabel_2.text = "x" + ld.rewardCurrency[nVi].currency[1].value.ToString();
                break;
            }
        }

        // With no progress info, only the reward labels are updated.
        if (sta == null)
        {
            return;
        }

        nLabel_0.text = ld.name;

        string _color = "[ff0000]";
        // The progress text turns green only when src equals dest.
        if (sta.src == sta.dest)
        {
            _color = "[00ff00]";
        }
        taskInfo.text = ld.desc + _color + " ( " + sta.src + "/" + sta.dest + " )[-]";
        ManagerTemplate<AniResManager>.instance.SetFunctionIcon(taskIco, ld.iconName);


        CloseParam bInfo = new CloseParam();
        bInfo.name = "UI/Prefab/DailyActivity/DailyActivityPanel";
        bInfo.funEx = "1";

        taskBT_1.gameObject.GetComponent<NewFunBT>().setFun(ld.id, ld.specialUi.uiName, ld.specialUi.funName, bInfo);

        exp.UpdateSlotWithNum(299994L, Vector3.zero);
        gold.UpdateSlotWithNum(299991L, Vector3.zero);

        // Progress is a fraction, so 3 of 5 gives 0.6, while src at or above dest fills the slider
        // completely.
        if (sta.src < sta.dest)
        {
            if (sta.dest == 0)
            {
            }
            else
            {
                slider.value = (float)sta.src / (float)sta.dest;
            }
        }
        else
        {
            slider.value = 1;
        }

        // A locked task is greyed out, shows its description, and keeps the go-to button visible
        // but disabled; the claim button is also hidden when the status is 1.
        if (!ManagerTemplate<PlayerManager>.instance.isOpenUI(ld.lv))
        {
            nSta.text = ld.decStr;
            gameObject.GetComponent<GrayItem>().playGray(true);

            taskBT_1.gameObject.SetActive(true);
            taskBT_1.isEnabled = false;

            if (mRewardinfo.status == 1)
            {
                taskBT_2.gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.GetComponent<GrayItem>().playGray(false);
            nSta.text = "立即前往";
        }
    }

    public void updateBt(PlayerLivenessRewardInfo info,LivenessData ld)
    {
        mRewardinfo = info;

        taskBT_1.gameObject.SetActive(false);
        taskBT_2.gameObject.SetActive(false);
        takeItemed.gameObject.SetActive(false);
        // Status 2 shows the taken mark, status 1 on an unlocked task shows the claim button, and
        // anything else shows an enabled go-to button.
        if (info.status == 2)
        {
            //take reward

            takeItemed.gameObject.SetActive(true);
        }
        else if (info.status == 1 && ManagerTemplate<PlayerManager>.instance.isOpenUI(ld.lv))
        {
            taskBT_2.gameObject.SetActive(true);
        }
        else
        {
            taskBT_1.gameObject.SetActive(true);
           
            taskBT_1.isEnabled = true;
        }
    }

    public void getRewarding()
    {
        PlayerLivenessRewardReq nPLRReq = new PlayerLivenessRewardReq();
        // The task id is narrowed to a byte for the request.
        nPLRReq.index = (byte)mLd.id;

        Facade.Instance.SendNotification(NewVitalityCommand.NAME, nPLRReq, "NEW_VITALITY_REWARD");
        // The buttons switch to the taken state immediately after sending, without waiting for a
        // server reply.
        taskBT_2.gameObject.SetActive(false);
        takeItemed.gameObject.SetActive(true);
    }
}
