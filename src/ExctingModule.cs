/*
 * ExcitingModule registers ExctingMediator on start and removes it by name on dispose. The
 * mediator subscribes to four panel notifications and routes three of them to methods with empty
 * bodies. SKYBOX_SHOW_PANEL is subscribed, but no case in the switch matches it. The constructor
 * argument is not kept.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using Config;
using UnityEngine;
using NetProtocol;
using PrireLin.Managers.Helper;


public class ExcitingModule : BaseModule
{

    public ExcitingModule()
        : base(null)
    {

    }
    protected override void _Start()
    {
        facade.RegisterMediator(new ExctingMediator(_data));
    }

    protected override void _Dispose()
    {

        facade.RemoveMediator(ExctingMediator.NAME);
    }
}


public class ExctingMediator : Mediator
{
    public static string NAME = "ExctingMediator";


    public ExctingMediator(object DataManager)
        : base(NAME)
    {


    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> interestList = new List<string>();
        interestList.Add(ExctingNotes.SKYBOX_SHOW_PANEL);
        interestList.Add(ExctingNotes.MONSTER_SHOW_PANEL);
        interestList.Add(ExctingNotes.BOSS_SHOW_PANEL);
        interestList.Add(ExctingNotes.CHICKEN_SHOW_PANEL);
        return interestList;
    }

    public override void HandleNotification(INotification notification)
    {
        // Switching on const strings matches each notification name exactly; names with no case do
        // nothing.
        switch (notification.Name)
        {
            case ExctingNotes.BOSS_SHOW_PANEL:
                BossHomePanel();
                break;

            case ExctingNotes.MONSTER_SHOW_PANEL:
                MonsterPanel();
                break;
                
            case ExctingNotes.CHICKEN_SHOW_PANEL:
                ChickenPanel();
                break;
        }

    }

    void BossHomePanel()
    {
    }

    void MonsterPanel()
    {

    }

    void ChickenPanel()
    {
    }

}
