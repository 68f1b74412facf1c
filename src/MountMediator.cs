/*
 * Keeps the mount panel's currency row current. It refreshes on RARE_WEAR_SUIPI_COMP, which also
 * sets MountManager's skill red flag. It also refreshes on the UPDATE_PLAYER_INFO event, which it
 * subscribes to on registration and drops on removal.
 */
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class MountMediator : Mediator
{
    public static string NAME = "MountMediator";

    MountViewPanel _UI
    {
        get
        {
            // The direct cast throws if the path holds another panel type; a missing or destroyed
            // panel falls through to null through Unity's bool test.
            var panel = (MountViewPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Mount/MountPanel");
            if (panel)
            {
                return panel;
            }
            return null;
        }
    }

    public MountMediator(object data)
        : base(NAME)
    {

    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> nList = new List<string>();
        nList.Add("RARE_WEAR_SUIPI_COMP");
        return nList;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "RARE_WEAR_SUIPI_COMP":
                UpdateCurrency();
                break;
        }

    }

    private void UpdateCurrency()
    {
        if(_UI != null)
        {
            _UI.UpdateCurrency();
        }
        // The flag is set whether or not the panel is open.
        ManagerTemplate<MountManager>.instance.SetSkillRed(true);
    }

    public override void OnRegister()
    {
        // The currency row follows the purse: a change of coin, diamonds or bind diamonds raises UPDATE_PLAYER_INFO here.
        EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", OnPlayerInfoUpdate);
        // Lists the int properties whose changes should raise UPDATE_PLAYER_INFO for this
        // mediator, then hands the list to PlayerManager.
        GameEventNeedNotify notify = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        notify.addIntProp(PlayerProperty.IntPropertyUpdateType.coin);
        notify.addIntProp(PlayerProperty.IntPropertyUpdateType.gold);
        notify.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_gold);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(notify);
    }

    void OnPlayerInfoUpdate(params object[] args)
    {
        // Unlike UpdateCurrency, a purse change leaves the skill flag untouched.
        if (_UI != null)
        {
            _UI.UpdateCurrency();
        }
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", OnPlayerInfoUpdate);
    }

}
