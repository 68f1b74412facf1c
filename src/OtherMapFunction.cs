/*
 * Shows a camp war banner refreshed once per second by a coroutine started in Start. During stage
 * 1 it shows the time to the next stage. When a master with id above 0 exists and time remains, it
 * shows the master's name and the time left. Otherwise the banner is hidden. Clicking the button
 * calls CampWarManager.GoToFlag.
 */
using UnityEngine;
using System.Collections;
using NetProtocol;
//传送到别的地图
public class OtherMapFunction : MonoBehaviour {

    public UIButton btnOtherMap;

    public GameObject plane;
    public UILabel txtLabel;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnOtherMap.gameObject).onClick = OnClickbtnOtherMap;
        StartCoroutine(Loop());
    }

    /// <summary>
    /// 沙城倒计时显示
    /// </summary>
    IEnumerator Loop() {
        while (true) {
            long remain = 0;
            // With no stage response or stage 0, the banner is hidden even if a master is known.
            if (ManagerTemplate<CampWarManager>.instance.stageResp == null || ManagerTemplate<CampWarManager>.instance.stageResp.stage == 0)
            {
                plane.SetActive(false);
            }
            else if (ManagerTemplate<CampWarManager>.instance.stageResp != null
                && ManagerTemplate<CampWarManager>.instance.stageResp.stage == 1)
            {
                plane.SetActive(true);
                remain = GetStageRemain();
                txtLabel.text = "[00ff00]" + GuildHallPanel.GetTimeStr(remain) + "[-][f9d5a1]" + PrireLin.Managers.OTManager.Get("CAMPWAR_HEADER") + "[-]";
            }
            else if (ManagerTemplate<CampWarManager>.instance.masterResp != null && ManagerTemplate<CampWarManager>.instance.masterResp.id > 0)
            {
                remain = GetWinRemain();
                // Once the master's time has passed (0 or less), the banner is hidden.
                if(remain > 0){
                    plane.SetActive(true);
                    txtLabel.text = "[00ff00]" + ManagerTemplate<CampWarManager>.instance.masterResp.name
                    + "将在[-][ff0000]" + GuildHallPanel.GetTimeStr(remain) + "[-][00ff00]后夺得沙城[-]";
                }else{
                    plane.SetActive(false);
                }
            }
            else
            {
                plane.SetActive(false);
            }
            // Unity stops this coroutine when the object is deactivated, and Start does not run
            // again to restart it.
            yield return new WaitForSeconds(1);
        }
    }

    long GetWinRemain() {
        // Seconds until masterResp.time, measured against current server time; negative once that
        // time has passed.
        return ManagerTemplate<CampWarManager>.instance.masterResp.time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
    }

    long GetStageRemain() {
        // Seconds until the stage response's next_time.
        return ManagerTemplate<CampWarManager>.instance.stageResp.next_time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
    }

    void OnClickbtnOtherMap(GameObject go)
    {
        ManagerTemplate<CampWarManager>.instance.GoToFlag();
    }


}
