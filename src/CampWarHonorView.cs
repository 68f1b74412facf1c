/*
 * Shows the top-ranked camp-war players and the current join state, and lets the player join the
 * war or open the rules. Each time the view is enabled it registers a one-shot listener and
 * requests the lords list; the response handler removes the listener and fills the slots. A
 * manager state event and Start both call UpdateInfo, which reads CampWarManager to set the join
 * button, hint and time text.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;

using NetProtocol;
using PrireLin.Managers;

public class CampWarHonorView : MonoBehaviour {
    /// <summary>
    /// 第一排展示
    /// </summary>
    public List<RoleEquipView> PlayerShotView = new List<RoleEquipView>();

    public List<UILabel> PlayerShotList = new List<UILabel>();

    /// <summary>
    /// man显示的公会名字
    /// </summary>
    public UILabel TxtGuildName;

    public UILabel TxtTime;

    public UILabel TxtWarState;

    public UIButton BtnRule;
    public UIButton BtnState;

    public GameObject hint;

    private void Start()
    {
        // This listener is added in Start and removed in OnDestroy, so it only calls UpdateInfo
        // while this view exists.
        EventManager.instance.AddEventListener(ManagerTemplate<CampWarManager>.instance, "UPDATE_CAMP_WAR_STATE", OnUpdateCampWarState);
        
        Pool.GetComponent<UIEventListener>(this.BtnRule).onClick = this.OnClickBtnRule;
        Pool.GetComponent<UIEventListener>(this.BtnState).onClick = this.OnClickBtnState;

        UpdateInfo();
    }

    private void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<CampWarManager>.instance, "UPDATE_CAMP_WAR_STATE", OnUpdateCampWarState);
    }

    /// <summary>
    /// 入口界面刚显示,请求信息
    /// 监听服务器信息,展示
    /// </summary>
    private void OnEnable()
    {
        // The listener is added again on every enable; OnGetLordsInfo removes it after the first
        // response.
        ProtocolManager.instance.AddProtocolListent(CommandCode.CAMP_BATTLE_LORDS_RESP, OnGetLordsInfo);
        ProtocolManager.instance.SendMessage(CommandCode.CAMP_BATTLE_LORDS_REQ, null);
    }

    private void OnUpdateCampWarState(params object[] args)
    {
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        // When joining is closed, the label shows the next stage time from stageResp; before any
        // stage response it keeps its text until the state event brings one.
        if (ManagerTemplate<CampWarManager>.instance.CanJoinWar())
        {
            BtnState.isEnabled = true;//按钮的状态
            TxtWarState.text = "参与攻城";
            TxtTime.text = "攻城战已开始";
            hint.gameObject.SetActive(true);
        }
        else
        {
            hint.gameObject.SetActive(false);
            TxtWarState.text = "暂未开启";
            BtnState.isEnabled = false;
            if (ManagerTemplate<CampWarManager>.instance.stageResp != null)
                TxtTime.text = ManagerTemplate<TimeManager>.instance.GetDateByFormat(ManagerTemplate<CampWarManager>.instance.stageResp.next_time, "MM月dd日 HH:mm");
        }
    }

    private void OnClickBtnState(GameObject go)
    {
        Facade.Instance.SendNotification(CampWarCommand.NAME, null, "CAMPWAR_JOIN_REQ"); 
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarHonorPanel", true);
    }

    private void OnClickBtnRule(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarSaberRule", false, string.Empty, 0, null, 100, false);
    }

    private void OnGetLordsInfo(params object[] args)
    {
        // Removing the listener first makes it one-shot per request, so only the response to this
        // enable's request is handled.
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CAMP_BATTLE_LORDS_RESP, OnGetLordsInfo);
        // The response packet is carried in args[1].
        CampBattleLordsResp packet = args[1] as CampBattleLordsResp;
        SetData(packet.lords);
    }

    /// <summary>
    /// An empty array returns at once, so earlier names and models stay on screen. lord.pos is
    /// 1-based and must be within both lists: pos 3 writes index 2. Slots missing from the array
    /// fall back to the placeholder text with their model hidden.
    /// </summary>
    public void SetData(PosInfo[] lords)
    {
        if (lords.Length == 0) return;//排行信息

        PlayerShotList.ForEach(label => label.text = ColorConst.colorStringA + "虚位以待");
        PlayerShotView.ForEach(view => view.gameObject.SetActive(false));
        for (int i = 0; i < lords.Length; i++)
        {
            var lord = lords[i];
            PlayerShotList[lord.pos - 1].text = lord.info.nick_name;
            PlayerShotView[lord.pos - 1].gameObject.SetActive(true);
            PlayerShotView[lord.pos - 1].UpdateEquipView(lord.info);
            // The guild name is only rewritten when a rank-1 entry exists; otherwise the previous
            // text stays.
            if(lord.pos == 1)//如果是第一,那么就显示对应的公会名
            {
                TxtGuildName.text = ColorConst.colorStringC + lord.info.guild_name;
            }
        }
    }
}
