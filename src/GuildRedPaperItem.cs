/*
 * One row of the guild red envelope list. UpdateContent stores the envelope, looks up its config
 * and fills in the greeting, the send time and the button. State 0 shows the claim button; any
 * other state shows the read button. Each of the two buttons sends a GUILD_RED_ENVOLOPE_GET_REQ
 * for this envelope: claim with op 1, read with op 2.
 */
using UnityEngine;

public class GuildRedPaperItem : MonoBehaviour
{
    public UILabel greetingsTxt;
    public UILabel timeTxt;
    public UIButton readBtn;
    public UIButton claimBtn;

    private NetProtocol.GuildRedEnvolopeInfo _info = null;
    private Config.GuildRedEnvolopeCfg _config = null;


    public void UpdateContent(NetProtocol.GuildRedEnvolopeInfo info)
    {
        _info = info;
        _config = ManagerTemplate<GuildManager>.instance.GetGuildRedEnvolopeConfig(_info.cfg_id);
        _UpdateGreetings();
        _UpdateTime();
        _UpdateButtonStatus();
    }

    /// <summary>
    /// Handlers are added on enable and removed on disable, so a row that is re-enabled never holds
    /// them twice.
    /// </summary>
    private void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(readBtn).onClick += _OnClickReadBtn;
        Pool.GetComponent<UIEventListener>(claimBtn).onClick += _OnClickClaimBtn;
    }

    private void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(readBtn).onClick -= _OnClickReadBtn;
        Pool.GetComponent<UIEventListener>(claimBtn).onClick -= _OnClickClaimBtn;
    }

    private void _UpdateGreetings()
    {
        if (string.IsNullOrEmpty(_info.greeting))
        {
            _UpdateDefaultGreetings();
            return;
        }
        greetingsTxt.text = ColorConst.colorStringA + _info.sender_name + "：" + _info.greeting;
    }

    /// <summary>
    /// Used only when the greeting is empty. The amount is colored with colorString02 and the color
    /// is closed with [-] before the rest of the text.
    /// </summary>
    private void _UpdateDefaultGreetings()
    {
        greetingsTxt.text = ColorConst.colorStringA + _info.sender_name + "发了" + ColorConst.colorString02 + _config.cost.num + CurrencyUtil.GetCurrencyText(_config.cost.type) + "[-]的红包";
    }

    private void _UpdateTime()
    {
        // The send time is formatted as year.month.day hour:minute.
        timeTxt.text = ManagerTemplate<TimeManager>.instance.GetDateByFormat(_info.time, "yyyy.MM.dd HH:mm");
    }

    private void _UpdateButtonStatus()
    {
        readBtn.gameObject.SetActive(!(0 == _info.state));
        claimBtn.gameObject.SetActive(0 == _info.state);
    }

    private void _OnClickReadBtn(GameObject go)
    {
        // This guard matches the button's visibility, so a click in the wrong state sends nothing.
        if (_info.state == 0)
        {
            return;
        }
        int msgId = (int)NetProtocol.MessageType.GUILD_RED_ENVOLOPE_GET_REQ;
        NetProtocol.GuildRedEnvolopeGetReq req = new NetProtocol.GuildRedEnvolopeGetReq();
        req.id = _info.id;
        req.op = 2;
        PrireLin.Managers.ProtocolManager.Send(msgId, req);
    }

    private void _OnClickClaimBtn(GameObject go)
    {
        if (_info.state != 0)
        {
            return;
        }
        int msgId = (int)NetProtocol.MessageType.GUILD_RED_ENVOLOPE_GET_REQ;
        NetProtocol.GuildRedEnvolopeGetReq req = new NetProtocol.GuildRedEnvolopeGetReq();
        req.id = _info.id;
        req.op = 1;
        PrireLin.Managers.ProtocolManager.Send(msgId, req);
    }
}
