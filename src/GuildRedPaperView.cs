/*
 * Shows the guild red envelope page: the rules text, the player's donate and gold amounts, and the
 * filtered, sorted list of received envelopes. Enabling the view hooks the two buttons and two
 * GuildManager events and then does a full refresh. Disabling it unhooks them all. When an update
 * event arrives, everything is redrawn. When a get response arrives, an info panel opens and is
 * filled from the response. The send button opens the send panel, and the goto button opens the
 * recharge panel.
 */
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;

public class GuildRedPaperView : MonoBehaviour
{
    /// <summary>
    /// Id passed to TextTip.GetFunctionIntroductionData to fetch the rules text.
    /// </summary>
    private const int RULE_ID = 26;

    public UILabel rulesTxt;
    public UILabel hasDonateTxt;
    public UILabel hasDiamondTxt;
    public UIButton sendBtn;
    public UIButton gotoBtn;
    public PhalanxBox receivedRedPaperList;
    public UILabel emptyTips;

    public GuildRedPaperView()
    {
    }

    public void UpdateContent()
    {
        this._UpdateCurrency();
        this._UpdateRules();
        this._UpdateGuildRedEnvolopes();
    }

    private void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so each enable/disable cycle leaves
        // exactly one subscription.
        Pool.GetComponent<UIEventListener>(this.sendBtn).onClick += this._OnClickSendBtn;
        Pool.GetComponent<UIEventListener>(this.gotoBtn).onClick += this._OnClickGotoBtn;
        this._AddEventListener();
        this.UpdateContent();
    }

    private void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(this.sendBtn).onClick -= this._OnClickSendBtn;
        Pool.GetComponent<UIEventListener>(this.gotoBtn).onClick -= this._OnClickGotoBtn;
        this._RemoveEventListener();
    }

    private void _UpdateRules()
    {
        Config.FunctionIntroduction functionIntroductionData = TextTip.GetFunctionIntroductionData(RULE_ID);
        if (functionIntroductionData == null)
        {
            // When there is no introduction entry, the label is blanked so that stale text does
            // not remain.
            this.rulesTxt.text = string.Empty;
            return;
        }
        this.rulesTxt.text = functionIntroductionData.content;
    }

    private void _UpdateCurrency()
    {
        this.hasDonateTxt.text = PlayerManager.me.donate.ToString();
        // hasDiamondTxt is filled from the player's gold value.
        this.hasDiamondTxt.text = PlayerManager.me.gold.ToString();
    }

    private void _UpdateGuildRedEnvolopes()
    {
        // GuildManager filters the envelopes and then sorts this list, so the rows follow that
        // order.
        List<NetProtocol.GuildRedEnvolopeInfo> list = ManagerTemplate<GuildManager>.instance.FilterGuildRedEnvolopes();
        ManagerTemplate<GuildManager>.instance.SortGuildRedEnvolopes(list);
        // The empty tip is shown only when no envelope passes the filter, and the list is then
        // reset to zero items.
        this.emptyTips.gameObject.SetActive(list.Count <= 0);
        this.receivedRedPaperList.Reset(list.Count, 1, list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            // Each row index i receives list[i], so row order matches the sorted list.
            this.receivedRedPaperList.items[i].GetComponent<GuildRedPaperItem>().UpdateContent(list[i]);
        }
    }

    private void _OnClickSendBtn(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/Page/RedPaper/GuildRedPaperSendPanel", false, string.Empty, 0, null, 100, false);
    }

    private void _OnClickGotoBtn(GameObject go)
    {
        // The CloseParam names the guild activity panel and carries funEx "7", and both are handed
        // to the recharge panel.
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/Guild/GuildActivityPanel";
        param.funEx = "7";
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, param, 100, false);
    }

    private void _AddEventListener()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_RED_PAPER_UPDATED", new EventListener(this._OnGuildRedPaperUpdated), false, false);
        EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_RED_ENVOLOPE_GET_RESP", new EventListener(this._OnGuildRedPaperGetInfoUpdated), false, false);
    }

    private void _RemoveEventListener()
    {
        // Removal passes new delegates that wrap the same methods that _AddEventListener
        // registered.
        EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_RED_PAPER_UPDATED", new EventListener(this._OnGuildRedPaperUpdated));
        EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_RED_ENVOLOPE_GET_RESP", new EventListener(this._OnGuildRedPaperGetInfoUpdated));
    }

    private void _OnGuildRedPaperGetInfoUpdated(params object[] args)
    {
        // The payload is read from args[0] with 'as', so a payload of any other type reaches the
        // info panel as null.
        NetProtocol.GuildRedEnvolopeGetResp resp = args[0] as NetProtocol.GuildRedEnvolopeGetResp;
        // The info panel is opened first and then filled through its GuildRedPaperInfoPanel
        // component.
        GameObject obj = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/Page/RedPaper/GuildRedPaperInfoPanel", false, string.Empty, 0, null, 100, false);
        obj.GetComponent<GuildRedPaperInfoPanel>().UpdateContent(resp);
    }

    private void _OnGuildRedPaperUpdated(params object[] args)
    {
        // Any envelope update redraws all three parts, not only the list.
        this.UpdateContent();
    }
}
