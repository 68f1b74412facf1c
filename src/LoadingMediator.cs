using System;
using System.Collections.Generic;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Drives the loading screen (LoadingView) from the loading notes and calls back the states that
/// wait on it: a start note brings the screen up and calls onComplete once it is up; an update
/// note sets the bar (bringing the screen up unless isHidden) and calls onComplete once the bar
/// has shown the value, and keeps fadeEnd of a value of 1 for when the screen has gone; end and
/// close notes take the screen down. ACCOUNT_LOADING_CLOSE takes it down and then sends
/// ACCOUNT_LOGIN_LOADING, which starts the login scene's intro. Each callback of a LoadingData
/// runs once (it is taken off the data before it runs).
/// </summary>
public class LoadingMediator : Mediator
{
    public static string NAME = "LoadingMediator";

    public LoadingMediator() : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> res = new List<string>();
        res.Add(LoadingNotes.LOADING_START_LOAD);
        res.Add(LoadingNotes.LOADING_UPDATE_LOAD_STATIC);
        res.Add(LoadingNotes.LOADING_END_LOAD);
        res.Add(LoadingNotes.LOADING_CLOSE_LOAD);
        res.Add(LoadingNotes.ACCOUNT_LOADING_CLOSE);
        return res;
    }

    public override void HandleNotification(INotification notification)
    {
        LoadingView view = LoadingView.instance;
        LoadingData data = notification.Body as LoadingData;
        switch (notification.Name)
        {
            case LoadingNotes.LOADING_START_LOAD:
                data = data ?? new LoadingData();
                view.SetValue(data.loadingValue, data.desc, null);
                view.Show(data.fadeIn, data.isShowDesc, data.bgHidden, _TakeOnComplete(data));
                break;
            case LoadingNotes.LOADING_UPDATE_LOAD_STATIC:
                data = data ?? new LoadingData();
                if (!data.isHidden && !view.isShowing)
                {
                    view.Show(data.fadeIn, data.isShowDesc, data.bgHidden, null);
                }
                view.SetValue(data.loadingValue, data.desc, _TakeOnComplete(data));
                if (data.loadingValue >= 1f && data.fadeEnd != null)
                {
                    Action fadeEnd = data.fadeEnd;
                    data.fadeEnd = null;
                    view.AfterHide(fadeEnd);
                }
                break;
            case LoadingNotes.LOADING_END_LOAD:
            case LoadingNotes.LOADING_CLOSE_LOAD:
                view.Hide(null);
                break;
            case LoadingNotes.ACCOUNT_LOADING_CLOSE:
                view.Hide(() => Facade.Instance.SendNotification(AccountLoginNotes.ACCOUNT_LOGIN_LOADING));
                break;
        }
    }

    private static Action _TakeOnComplete(LoadingData data)
    {
        Action onComplete = data.onComplete;
        data.onComplete = null;
        return onComplete;
    }
}
