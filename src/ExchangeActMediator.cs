/*
 * Mediator that refreshes the exchange view when the reward response notification arrives. The _UI
 * property searches afresh on every read: the open OpenServiceComPanel, its FestivalViewPanel
 * child, then the ExchangeActView under that, giving null if any step is missing.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ExchangeActMediator : Mediator {
    public static string NAME = "ExchangeActMediator";

    private ExchangeActView _UI {
        get {
            OpenServiceComPanel panel = (OpenServiceComPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/ExcitingAct/OpenServiceComPanel");
            if (panel) {
                FestivalViewPanel viewPanle = panel.GetComponentInChildren<FestivalViewPanel>();
                if (viewPanle) {
                    return viewPanle.GetComponentInChildren<ExchangeActView>();
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The data argument is ignored.
    /// </summary>
    public ExchangeActMediator(object data) : base(NAME) { }
    public override IList<string> ListNotificationInterests() {
        List<string> lst = new List<string>();
        lst.Add(ExchangeActNotes.EXCHANGE_GET_REWARD_RESP);
        return lst;
    }

    public override void HandleNotification(INotification notification) {
        switch (notification.Name) {
            case ExchangeActNotes.EXCHANGE_GET_REWARD_RESP:
                PanelResp();
                break;
        }
    }

    /// <summary>
    /// Each _UI read repeats the panel search; SetInfo with no arguments rebuilds every row from
    /// the current backpack.
    /// </summary>
    void PanelResp() {
        if (_UI != null) {
            _UI.SetInfo();
        }
    }
}
