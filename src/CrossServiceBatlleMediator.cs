/*
 * Updates the cross-service battle view when a registration response arrives. The proxy posts
 * START_BATTLE_COMP with the server reply. HandleNotification casts the body and StartLineComp
 * switches the view's objects. The view is looked up again on each access through the daily
 * activity panel, so nothing is shown when that panel is not open.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class CrossServiceBatlleMediator : Mediator
{
    public static new string NAME = "CrossServiceBatlleMediator";   
    /// <summary>
    /// The constructor argument is not stored or used; only the fixed NAME reaches the base
    /// mediator.
    /// </summary>
    public CrossServiceBatlleMediator(object DataManager) : base(NAME)
    {       
    }
    CrossServiceBattleView _UI
    {
        get
        {
            // Each read of _UI repeats this panel lookup and child search, so StartLineComp runs
            // it several times per call; null is returned whenever the panel is absent.
            var dailyActivityView = (DailyActivityView)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/DailyActivity/DailyActivityPanel");
            if (dailyActivityView)
            {
                return dailyActivityView.GetComponentInChildren<CrossServiceBattleView>();
            }
            return null;
        }

    }
    public override IList<string> ListNotificationInterests()
    {
        // START_BATTLE_COMP is the only notification this mediator receives.
        var arr = new List<string>();
        arr.Add(CrossServiceBatlleNotes.START_BATTLE_COMP);
        return arr;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case CrossServiceBatlleNotes.START_BATTLE_COMP:
                // The body must be a CrossFightRegisterResp, because this direct cast throws on
                // any other type.
                StartLineComp((NetProtocol.CrossFightRegisterResp)notification.Body);
                break;
        }
    }
    void StartLineComp(NetProtocol.CrossFightRegisterResp resp)
    {
        if(_UI != null)
        {
            // The battlefield chooser is hidden for every response; the waiting layout appears
            // only when state is 1, so other states leave the chooser hidden and nothing new
            // shown.
            _UI.nChooseBattleFieldObj.SetActive(false);
            if (resp.state == 1)
            {
                _UI.nStartLineInfoObj.SetActive(true);
                _UI.nWaitLable.gameObject.SetActive(true);
                _UI.nStartLineObj.SetActive(false);
                _UI.nEnterBattleBt.gameObject.SetActive(false);
                // The same wait-time string is shown in both the wait label and the start-line
                // info text.
                _UI.nWaitLable.text = ManagerTemplate<CrossServiceBattleManager>.instance.WaitTimeForBattle(resp);
                _UI.nStartLineInfoObj.GetComponent<StartLineInfoView>().nInfotext.text =
                ManagerTemplate<CrossServiceBattleManager>.instance.WaitTimeForBattle(resp);
            }
            
        }
    }
}
