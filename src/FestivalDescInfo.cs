/*
 * Fills a description panel for one operate activity and runs its go-to button. SetInfo stores the
 * config and writes the time, name and description. It then decides whether the button is visible.
 * It relies on GetValidTime running first, because that call sets isTram, which the button check
 * then reads. Clicking the button opens the configured panel with the configured function id and a
 * CloseParam that names the FestivalComPanel prefab.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers.Helper;
using PureMVC.Patterns;

public class FestivalDescInfo : MonoBehaviour
{
    public UILabel txtTime;
    public UILabel txtDesc;
    public UILabel txtTram;
    public UIButton btnGoto;
    public UILabel txtName;

    /// <summary>
    /// The panel path and function id are copied from buttonAddress in SetInfo and used by
    /// OnClickedGoto.
    /// </summary>
    private string curPanelPath;
    private string curFuncId;
    private int funxid;
    /// <summary>
    /// True while now is in the trailer window, before openTime; GetValidTime resets and sets it on
    /// each call.
    /// </summary>
    private bool isTram = false;


    private Config.OperateActivityData _configData;
    public Config.OperateActivityData configData { get { return _configData; } }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGoto).onClick = OnClickedGoto;
    }

    void OnClickedGoto(GameObject go)
    {
        CloseParam closeP = new CloseParam();
        closeP.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
        // The key index is computed from the name of this object's grandparent in the hierarchy.
        closeP.funEx = FestivalComPanel.getKeyIndex(this.gameObject.transform.parent.transform.parent.gameObject.name) + "";
        ManagerTemplate<UIManager>.instance.ShowUIPanel(curPanelPath, true, curFuncId, 0, closeP);
    }

    public void SetInfo(Config.OperateActivityData configData, int index)
    {
        _configData = configData;
        funxid = index;
        txtTime.text = GetValidTime(configData);
        txtDesc.text = configData.desc;
        curPanelPath = configData.buttonAddress.panel;
        txtName.text = configData.name;
        // A path holding the text "null" is treated the same as a missing one, and the button is
        // hidden.
        if(string.IsNullOrEmpty(curPanelPath) || curPanelPath == "null")
        {
            btnGoto.gameObject.SetActive(false);
        }
        else
        {
            // The button is shown only outside the trailer window and while closeTime has not
            // passed. For example, with closeTime 500, now 499 shows it and now 501 hides it.
            btnGoto.gameObject.SetActive(!isTram && configData.closeTime >= (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec());
        }
        curFuncId = configData.buttonAddress.func;
    }

    string GetValidTime(Config.OperateActivityData configData)
    {
        int now = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();

        isTram = false;
        string tipcolor = "[00ff00]";
        // The trailer window is trailerTime <= now < openTime. For example, with trailer 100 and
        // open 200, now 150 falls inside it.
        if (configData.openTime > now && now >= configData.trailerTime)
        {
            tipcolor = "[ff0000]";
            isTram = true;
        }
        btnGoto.gameObject.SetActive(!isTram);
        txtTram.gameObject.SetActive(isTram);

        //已经结束
        if (configData.closeTime < now)
        {
            tipcolor = "[7d7d7d]";
            btnGoto.gameObject.SetActive(false);
            return ManagerTemplate<TimeManager>.instance.GetDateByFormat(configData.openTime, "MM月dd日 HH:mm") + " - " + ManagerTemplate<TimeManager>.instance.GetDateByFormat(configData.closeTime, "MM月dd日 HH:mm")+"(已结束)";
        }

        return ManagerTemplate<TimeManager>.instance.GetDateByFormat(configData.openTime, "MM月dd日 HH:mm") + " - " + ManagerTemplate<TimeManager>.instance.GetDateByFormat(configData.closeTime, "MM月dd日 HH:mm");
    }
}
