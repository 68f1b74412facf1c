/*
 * Runs the gold mine entry card. Start shows the remaining collects from
 * DungeonsManager.timesResp, fills the drop description labels from the first config row, and
 * wires the go button. OnEnable swaps between the live and grey buttons depending on whether UI 85
 * is open. Entering sends a GoldenMineEnterReq as a PureMVC notification to DungeonsCommand and
 * clears the active task.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class GoldDigger : MonoBehaviour
{
    public UILabel collectNum;
    public UIButton goButton;
    public UIButton GoButtonGrey;

    void Start()
    {
        // Shows the remaining collects over the max. For example, max 5 with 2 used shows "3/5".
        // With no response yet, the label keeps its prefab text.
        if (ManagerTemplate<DungeonsManager>.instance.timesResp != null)
        {
            collectNum.text =
                (ManagerTemplate<DungeonsManager>.instance.timesResp.max_times - ManagerTemplate<DungeonsManager>.instance.timesResp.times)
                .ToString() + "/" + ManagerTemplate<DungeonsManager>.instance.timesResp.max_times.ToString();
        }

        Pool.GetComponent<UIEventListener>(goButton).onClick = EnterGoldMineScene;

        //显示掉落
        Config.DataGoldenGetDescTbl CONFIG = ConfigDataManage.getInstance().DataGoldenGetDescTbl ;

        string str = CONFIG.data[0];
        setGetLabel(str);
    }


    public List<UILabel> allDes = new List<UILabel>();

    /// <summary>
    /// Splits on '|' and writes one piece per label. Pieces beyond the label count are dropped, and
    /// labels beyond the piece count keep their old text.
    /// </summary>
    private void setGetLabel(string str)
    {
        string[] temp = str.Split('|');
        for (int i = 0; i <temp.Length; ++i)
        { 
            if (allDes.Count > i)
            {
                allDes[i].text = temp[i];
            }
        }
       
    }

    void OnEnable()
    {
        SetBtn();
    }

    void EnterGoldMineScene(GameObject go)
    {
        // Shows tip 594 when there is no state response or its state is not 1. The enter request
        // and task reset below follow in every case.
        if ( ManagerTemplate<DungeonsManager>.instance.stateResp == null ||ManagerTemplate<DungeonsManager>.instance.stateResp.state != 1)
        {
            TipsManager.ShowTip(594);
        }
        SendEnterMsg();
        ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
    }

    private void SendEnterMsg()
    {
        NetProtocol.GoldenMineEnterReq req = new NetProtocol.GoldenMineEnterReq();
        Facade.Instance.SendNotification(DungeonsCommand.NAME, req, "ENTER_GOLDEN_MINE");
    }

    //按钮灰度
    private void SetBtn()
    {
        // Exactly one of the two buttons is visible at a time, chosen by whether UI 85 is open for
        // the player.
        bool isOpen = ManagerTemplate<PlayerManager>.instance.isOpenUI(85) ;
        goButton.gameObject.SetActive(isOpen);
        GoButtonGrey.gameObject.SetActive(!isOpen);
    }
}
