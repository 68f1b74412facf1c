/*
 * Shows the result of a red envelope request: title, remaining shares, total reward and one row
 * per player who took a share. UpdateContent must be given the server reply. It looks up the
 * envelope and its config through the guild manager and fills each part from them. The OK button
 * and the mask both close the panel.
 */
using UnityEngine;

public class GuildRedPaperInfoPanel : Panel
{
    public UILabel titleTxt;
    public UILabel numTxt;
    public ClonePrefab rewardsClone;
    public ClonePrefab currencyClone;
    public UILabel rewardsTxt;
    public PhalanxBox playerList;
    public UIButton okBtn;
    public UISprite mask;

    private NetProtocol.GuildRedEnvolopeGetResp _takenInfo = null;
    private NetProtocol.GuildRedEnvolopeInfo _info = null;
    private Config.GuildRedEnvolopeCfg _config = null;


    public void UpdateContent(NetProtocol.GuildRedEnvolopeGetResp resp)
    {
        _takenInfo = resp;
        _info = ManagerTemplate<GuildManager>.instance.GetGuildRedEnvolopeInfo(resp.id);
        // The envelope lookup must succeed, because its cfg_id is read without a null check.
        _config = ManagerTemplate<GuildManager>.instance.GetGuildRedEnvolopeConfig(_info.cfg_id);
        _UpdateTitle();
        _UpdateNumber();
        _UpdateRewards();
        _UpdatePlayerList();
    }

    protected override void _OnEnable()
    {
        base._OnEnable();
        Pool.GetComponent<UIEventListener>(okBtn).onClick += _OnClickOkBtn;
        Pool.GetComponent<UIEventListener>(mask).onClick += _OnClickOkBtn;
    }

    protected override void _OnDisable()
    {
        base._OnDisable();
        Pool.GetComponent<UIEventListener>(okBtn).onClick -= _OnClickOkBtn;
        Pool.GetComponent<UIEventListener>(mask).onClick -= _OnClickOkBtn;
    }

    private void _UpdatePlayerList()
    {
        // Builds one single-column row per taker. Row i shows detail[i] together with the shared
        // config.
        playerList.Reset(_takenInfo.detail.Length, 1, _takenInfo.detail.Length);
        for (int i = 0; i < playerList.items.Count; i++)
        {
            playerList.items[i].GetComponent<GuildRedPaperPlayerInfoItem>().UpdateContent(_takenInfo.detail[i], _config);
        }
    }

    private void _UpdateRewards()
    {
        CurrencyParam param = CurrencyParam.Create(_config.content.type, 1);
        param.showPrice = false;
        currencyClone.instance.GetComponent<CurrencyOption>().Init(param);
        // Total reward is the per-share amount times the number of shares; for example 50 per
        // share times 10 shares gives 500.
        rewardsTxt.text = (_config.content.num * _config.num).ToString();
    }

    private void _UpdateNumber()
    {
        // Remaining shares are the share count minus the number of takers, never below 0; for
        // example 10 shares with 3 takers shows "7/10".
        numTxt.text = Mathf.Max(0, _config.num - _takenInfo.detail.Length) + "/" + _config.num;
    }

    private void _UpdateTitle()
    {
        // A sender's greeting replaces the default "sender sent N currency" title.
        if (string.IsNullOrEmpty(_info.greeting))
        {
            _UpdateDefaultTitle();
            return;
        }
        titleTxt.text = _info.greeting;
    }

    private void _UpdateDefaultTitle()
    {
        titleTxt.text = _info.sender_name + "发了" + _config.cost.num + CurrencyUtil.GetCurrencyText(_config.cost.type) + "的红包";
    }

    private void _OnClickOkBtn(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Guild/Page/RedPaper/GuildRedPaperInfoPanel", true);
    }
}
