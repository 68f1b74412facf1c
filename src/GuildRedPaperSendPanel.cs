/*
 * Lets a guild member pick one of up to three red envelope configurations, type a greeting and
 * send it to the server. Enabling the panel wires the buttons and the input, resets the
 * first-click flag and rebuilds the choice items. Each item's toggle callback stores its config in
 * _choosenConfig, and input changes keep _greetings current. The send button checks the choice and
 * the player's balance before it sends the request and closes the panel.
 */
using System;
using PrireLin.Managers;
using UnityEngine;

public class GuildRedPaperSendPanel : Panel
{
    public PhalanxBox choiceList;
    public UIButton cancelBtn;
    public UIButton sendBtn;
    public UIInput input;

    /// <summary>
    /// Set only when a choice toggle turns on, so it stays null until then, and a null value blocks
    /// sending.
    /// </summary>
    private Config.GuildRedEnvolopeCfg _choosenConfig;
    private string _greetings = string.Empty;
    /// <summary>
    /// True until the first click on the input after each enable, so that click clears the preset
    /// text only once.
    /// </summary>
    private bool _isInputFirstClick = true;

    public GuildRedPaperSendPanel()
    {
    }

    public void UpdateContent()
    {
        this._UpdateChoices();
    }

    protected override void _OnEnable()
    {
        base._OnEnable();
        this._isInputFirstClick = true;
        Pool.GetComponent<UIEventListener>(this.cancelBtn).onClick += this._OnClickCancelBtn;
        Pool.GetComponent<UIEventListener>(this.sendBtn).onClick += this._OnClickSendBtn;
        Pool.GetComponent<UIEventListener>(this.input).onClick += this._OnClickInput;
        // onChange is not unhooked in _OnDisable, so it is cleared here before the handler is
        // added; without this, each re-enable would add another copy.
        this.input.onChange.Clear();
        EventDelegate.Add(this.input.onChange, new EventDelegate.Callback(this._OnValueChanged));
        this.UpdateContent();
    }

    protected override void _OnDisable()
    {
        base._OnDisable();
        Pool.GetComponent<UIEventListener>(this.cancelBtn).onClick -= this._OnClickCancelBtn;
        Pool.GetComponent<UIEventListener>(this.sendBtn).onClick -= this._OnClickSendBtn;
        Pool.GetComponent<UIEventListener>(this.input).onClick -= this._OnClickInput;
    }

    private void _UpdateChoices()
    {
        // Shows at most three configs: with five table entries num is 3, with two it is 2. The
        // loop fills items 0 to num-1 with the data entry of the same index.
        int num = Mathf.Min(3, ManagerTemplate<GuildManager>.instance.guildRedEnvolopeDataTbl.data.Count);
        this.choiceList.Reset(num, 1, num);
        for (int i = 0; i < num; i++)
        {
            GuildRedPaperChoiceItem component = this.choiceList.items[i].GetComponent<GuildRedPaperChoiceItem>();
            component.UpdateContent(ManagerTemplate<GuildManager>.instance.guildRedEnvolopeDataTbl.data[i], this._MakeChoiceCallBack(component.checkBox, ManagerTemplate<GuildManager>.instance.guildRedEnvolopeDataTbl.data[i]));
        }
    }

    private EventDelegate.Callback _MakeChoiceCallBack(UIToggle checkBox, Config.GuildRedEnvolopeCfg cfg)
    {
        // The closure captures this item's own toggle and config, so each item records its own
        // choice. Turning a toggle off leaves the earlier choice in place.
        return delegate()
        {
            if (checkBox.value)
            {
                this._choosenConfig = cfg;
            }
        };
    }

    private void _OnValueChanged()
    {
        // Stores the text with NGUI markup symbols stripped, and this is the greeting that gets
        // sent.
        this._greetings = NGUIText.StripSymbols(this.input.value);
    }

    private void _OnClickCancelBtn(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
    }

    private void _OnClickInput(GameObject go)
    {
        if (this._isInputFirstClick)
        {
            this._isInputFirstClick = false;
            this.input.value = string.Empty;
        }
    }

    private void _OnClickSendBtn(GameObject go)
    {
        if (this._choosenConfig == null)
        {
            TipsManager.ShowTip("请选择您要发送的红包类型！");
            return;
        }
        // The balance is read in the cost's currency type and must reach cost.num; otherwise tip
        // 232 is shown and nothing is sent.
        int playerMoney = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(this._choosenConfig.cost.type);
        if (playerMoney < this._choosenConfig.cost.num)
        {
            TipsManager.ShowTip(232);
            return;
        }
        int protocol = 40078;
        NetProtocol.GuildRedEnvolopeGiveReq guildRedEnvolopeGiveReq = new NetProtocol.GuildRedEnvolopeGiveReq();
        // The config id is narrowed to short to fit the request field.
        guildRedEnvolopeGiveReq.cfg_id = (short)this._choosenConfig.id;
        guildRedEnvolopeGiveReq.greeting = this._greetings;
        ProtocolManager.Send(protocol, guildRedEnvolopeGiveReq);
        // The panel closes right after sending, without waiting for a server reply.
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
    }
}
