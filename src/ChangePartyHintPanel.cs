/*
 * Confirms a switch to another party. The target team id arrives as a string through _FunPanel.
 * The confirm button leaves any current party, then after a delay accepts the invite to that team
 * and closes the panel; cancel only closes it.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class ChangePartyHintPanel : Panel 
{
    private UIButton _checkButton;
    private UIButton _cancelButton;
    private int _targetTeamId = -1;

    protected override void _Awake()
    {
        _checkButton = UIUtil.GetChildByName<UIButton>(this.gameObject, "btnCheck");
        _cancelButton = UIUtil.GetChildByName<UIButton>(this.gameObject, "btnCancel");

        UIEventListener.Get(_checkButton.gameObject).onClick = OnClickCheck;
        UIEventListener.Get(_cancelButton.gameObject).onClick = OnClickCancel;
    }

    private void OnClickCancel(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
    }

    private void OnClickCheck(GameObject go)
    {
        // -1 is what _FunPanel leaves when parsing failed or never ran, so nothing is sent and the
        // panel just closes.
        if (_targetTeamId == -1)
        {
            TipsManager.ShowTip("无法获取目标队伍信息");
            OnClickCancel(null);
            return;
        }
        if (ManagerTemplate<PartyManager>.instance.IsInParty())
        {
            var rq = new PlayerQuitTeamReq();         
            ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.QUIT_TEAM_REQ, rq);

        }

		// The accept request is sent later through DelayCallManager with a delay of 1, so it
		// follows any quit request sent just above. The lambda reads _targetTeamId when it fires,
		// not at click time.
		DelayCallManager.Instance().AddDelay((obj) => { 
            var req = new PlayerRespondInviteReq();
            req.agree_or_reject = 1;
            req.team_id = _targetTeamId;

            ProtocolManager.Send((int)Protocol.MSG_TYPE.RSP_INVITE_REQ, req);
        }, null, 1);
		ManagerTemplate<PartyManager>.instance.SetOpenPanelFlag();	//标记打开弹出窗口

		OnClickCancel(null);

    }

    public override  void _FunPanel(string funType)
    {
        try
        {
            // For example, "42" gives 42, while "4x", null or a number beyond int range throws and
            // falls back to -1.
            _targetTeamId = int.Parse(funType);
        }
        catch (System.Exception)
        {
            _targetTeamId = -1;
            Debug.LogError("ChangePartyHintPanel: Team id parse mistake,please check id is correctly.");
        }
    }

}
