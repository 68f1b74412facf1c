/*
 * One row of the daily activity list. setInfo fills it from a liveness config entry and the
 * player's task progress: it first resets every visual to the default 'go' state, then overrides
 * it for locked or finished tasks.
 */
using UnityEngine;

public class VitalityBT : MonoBehaviour
{
    public UILabel nLabDec;
    public UILabel nVal;
    public UILabel nSta;
    public UISprite nIcon;
    public UIButton nBt;


    public void setInfo(Config.LivenessData ld,NetProtocol.PlayerLivenessTaskInfo sta)
    {
        // A null progress record leaves the row exactly as it was.
        if (sta == null)
        {
            return;
        }
        nLabDec.text = ld.desc+"("+sta.src.ToString()+"/"+sta.dest.ToString()+")";
        nIcon.spriteName = ld.iconName;
        nVal.text = "+"+ld.liveness.value.ToString();
        nVal.color = new Color(1,0,0);
        nBt.gameObject.SetActive(true);
        nBt.transform.gameObject.GetComponent<FunBT>().setFun(ld.specialUi.uiName, ld.specialUi.funName, null);
        nSta.text = "前往";
        nSta.color = new Color(1, 1, 0);
        nBt.isEnabled = true;
        // A locked task takes priority over completion: completion is only checked when isOpenUI
        // passes for ld.lv.
        if (ManagerTemplate<PlayerManager>.instance.isOpenUI(ld.lv) == false)
        {
            nSta.text = ld.decStr ;
            nSta.color = new Color(0.8f, 0.8f, 0.8f);
            nBt.isEnabled = false;
        }
        else
        {
            // The task is complete when progress reaches the target, e.g. 3/3 or 4/3; this hides
            // the go button and turns the value green.
            if (sta.src >= sta.dest)
            {
                nSta.text = "完成";
                nBt.gameObject.SetActive(false);
                nVal.color = new Color(0, 1, 0);
            }
        }
    }

}
