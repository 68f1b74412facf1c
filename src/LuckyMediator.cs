/*
 * Routes lucky-draw notifications to UI panels and keeps the main panel's currency and cost
 * display in step with player property changes. Show notes toggle the main, bag and points panels
 * by prefab path. The reward note opens or reuses the reward panel after a short tick delay.
 * OnRegister subscribes to the success event and to coin, gold and bound-currency updates, and
 * OnRemove detaches both listeners.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PrireLin.Managers;
using PrireLin;

public class LuckyMediator : PureMVC.Patterns.Mediator
{
    /// <summary>
    /// Registration key. LuckyModule removes the mediator by this name, so it must match what is
    /// passed to the base constructor.
    /// </summary>
    public static new string NAME = "LuckyMediator";

    /// <summary>
    /// Looked up on every access rather than cached, so it is null whenever the main panel is not
    /// loaded. Callers check it before use.
    /// </summary>
    private LuckyView _LuckyView
    {
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Lucky/MainPanel") as LuckyView; }
    }

    public LuckyMediator(object data)
        : base(NAME)
    {
    }

    /// <summary>
    /// Notes missing from this list never reach HandleNotification, even if a case exists for them.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> i = new List<string>();
        i.Add(LuckyNotes.UPDATE_PANEL);
        i.Add(LuckyNotes.SHOW_PANEL);
        i.Add(LuckyNotes.SHOW_REWARD_PANEL);
        i.Add(LuckyNotes.SHOW_EXCHANGE_PANEL);
        i.Add(LuckyNotes.SHOW_BAG_PANEL);
        i.Add(LuckyNotes.POP_DIALOG);
        i.Add(LuckyNotes.UPDATE_BAG_PANEL);
        return i;
    }

    /// <summary>
    /// SHOW_PANEL, SHOW_REWARD_PANEL, SHOW_BAG_PANEL and SHOW_EXCHANGE_PANEL open their panels; the
    /// other subscribed notes reach this switch and are ignored.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case LuckyNotes.SHOW_PANEL:
                OnShowPanel();
                break;
            case LuckyNotes.UPDATE_PANEL:
                break;
            case LuckyNotes.SHOW_BAG_PANEL:
                OnShowBagPanel();
                break;
            case LuckyNotes.SHOW_EXCHANGE_PANEL:
                OnShowExchangePanel();
                break;
            case LuckyNotes.SHOW_REWARD_PANEL:
                // The body is cast directly, so anyone sending this note must pass a
                // PlayerLuckyResp or the cast throws.
                OnShowRewardPanel((NetProtocol.PlayerLuckyResp)notification.Body);
                break;
        }
    }

    /// <summary>
    /// 显示获得道具的奖励界面
    /// </summary>
    /// <param name="playerLuckyResp"></param>
    private void OnShowRewardPanel(NetProtocol.PlayerLuckyResp playerLuckyResp)
    {
        // The panel is shown 0.2 seconds later through a tick object. The response is captured by
        // the closure, so the delayed call still sees it.
        DelayRun _delayRun = new DelayRun(0.2f, (DelayRun t) =>
        {
            var panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Lucky/Reward");
            if (panel == null)
            {
                // On first use the panel is created here. When it already exists, the other branch
                // only refreshes its content.
                var go = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Lucky/Reward", false, string.Empty, 0, null, 100, false);
                var view = go.GetComponent<LuckyRewardView>();
                view.Show(playerLuckyResp);
            }
            else
            {
                var panelView = panel as LuckyRewardView;
                panelView.Show(playerLuckyResp);
            }
            // The delay object takes itself off the tick list once its callback has run.
            ZALMERIOBaseEngine.RemoveTickObject(t);
        }, false);
        ZALMERIOBaseEngine.AddTickObject(_delayRun);
    }

    private void OnShowBagPanel()
    {
        // Each show note acts as a toggle: sending it while the panel is already up closes the
        // panel instead.
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Lucky/BagPanel"))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Lucky/BagPanel", true, string.Empty, 0, null, 100, false);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Lucky/BagPanel", true);
        }
    }
    private void OnShowExchangePanel()
    {
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Lucky/PointsPanel"))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Lucky/PointsPanel", true, string.Empty, 0, null, 100, false);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Lucky/PointsPanel", true);
        }
    }

    private void OnShowPanel()
    {
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Lucky/MainPanel"))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Lucky/MainPanel", true, string.Empty, 0, null, 100, false);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Lucky/MainPanel", true);
        }
    }

    public override void OnRegister ()
    {
        // Listens on the EventManager instance itself, the same target LuckyProxy dispatches the
        // success event on.
        EventManager.instance.AddEventListener(EventManager.instance, "lucky_success", OnLuckySuccess, false, false);
        EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", OnPlayerInfoUpdate, false, false);
        // Asks PlayerManager to raise UPDATE_PLAYER_INFO on this mediator for the four currency
        // properties added below. The listener above is bound to the same target.
        var gen = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        gen.addIntProp(PlayerProperty.IntPropertyUpdateType.coin);
        gen.addIntProp(PlayerProperty.IntPropertyUpdateType.gold);
        gen.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_coin);
        gen.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_gold);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(gen);
	}

    private void OnLuckySuccess(params object[] args)
    {
        if (_LuckyView == null)
        {
            return;
        }
    }

    /// <summary>
    /// Refreshes balances and draw cost only while the main panel exists. Unity's object truthiness
    /// also treats a destroyed view as false.
    /// </summary>
    private void OnPlayerInfoUpdate(params object[] args)
    {
        if (_LuckyView)
        {
            _LuckyView.UpdateCurrency();
            _LuckyView.UpdateCost();
        }
    }

    /// <summary>
    /// Detaches the two listeners from OnRegister, using the same targets and handlers they were
    /// added with.
    /// </summary>
    public override void OnRemove ()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "lucky_success", OnLuckySuccess);
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", OnPlayerInfoUpdate);
	}
}
