/*
 * Connects the account-login scene's panel to PureMVC notifications and turns each notification
 * into a change on that panel. The constructor finds or creates the login panel for the scene,
 * reusing it through the scene's birthPos transform, and initialises its AccountLoginView.
 * HandleNotification routes the eleven subscribed names to private handlers. Most handlers pull a
 * sub-page (check-update, local login, account view) from the pool on first use and reactivate it
 * on later calls. The chosen server is stored on the player manager, and a successful login result
 * hands control to the login module through the module manager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;

public class AccountLoginMediator : Mediator
{
    public static string NAME = "AccountLoginMediator";

    private AccountLoginScene _scene;
    private AccountLoginView _UI;

    private bool isDuringQuickLogin = false;


    /// <summary>
    /// Scene.Instance must be an AccountLoginScene here. birthPos also marks that the panel was
    /// already spawned, so a later mediator on the same scene reuses that panel instead of pulling
    /// another one from the pool.
    /// </summary>
    public AccountLoginMediator() : base(NAME)
    {
        _scene = Scene.Instance as AccountLoginScene;
        GameObject loginPanel;
        if (_scene.birthPos == null)
        {
            loginPanel = Pool.Get("UI/Prefab/AccountLogin/AccountLoginPanel", _scene.uiLayer);
            _scene.birthPos = loginPanel.transform;
        }
        else
        {
            loginPanel = _scene.birthPos.gameObject;
        }
        _UI = loginPanel.GetComponent<AccountLoginView>();

        // Init runs only when the panel carries an AccountLoginView. Most handlers below check _UI
        // for null and do nothing when it is missing.
        if (_UI!=null)
        {
            _UI.Init();
        }
    }

    /// <summary>
    /// Each name returned here needs a matching case in HandleNotification. A name in only one of
    /// the two places is either never delivered or ignored when it arrives.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> res = new List<string>();
        res.Add(AccountLoginConst.ACCOUNTLOGIN_SHOW_LAST_SERVER);
        res.Add(AccountLoginConst.ACCOUNTLOGIN_SHOW_SERVER_LIST);
        res.Add(AccountLoginConst.ACCOUNTLOGIN_SELECT_SERVER);
        res.Add(AccountLoginConst.ACCOUNTLOGIN_NEED_VERSION_UP);
        res.Add(AccountLoginConst.ACCOUNTLOGIN_LOGIN_DONE);
        res.Add(AccountLoginConst.ACCOUNTLOGIN_PLAY_TITLE_ANI);
        res.Add(AccountLoginConst.ACCOUNTLOGIN_LOCAL_LOGIN);
        res.Add(AccountLoginConst.SERVER_LIST_CHANGE_PAGE);
        res.Add(AccountLoginConst.ACCOUNTLOGIN_SHOW_PLATFORM_NOTICE);
        res.Add(AccountLoginConst.ACCOUNT_LOGIN_LOADING);
        res.Add(AccountLoginConst.SWITCH_ACCOUNT);

        return res;
    }

    /// <summary>
    /// Bodies are cast with as, so a body of the wrong type reaches its handler as null.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case AccountLoginConst.ACCOUNTLOGIN_LOCAL_LOGIN:
                LocalLogin();
                break;
            case AccountLoginConst.ACCOUNTLOGIN_SHOW_LAST_SERVER:
                ShowEnterGameView(notification.Body as ServerInfo);
                break;
            case AccountLoginConst.ACCOUNTLOGIN_SHOW_SERVER_LIST:
                ShowServerList();
                break;
            case AccountLoginConst.ACCOUNTLOGIN_SELECT_SERVER:
                SelectServer(notification.Body as ServerInfo);
                break;
            case AccountLoginConst.ACCOUNTLOGIN_NEED_VERSION_UP:
                OnNeedVersionUp(notification.Body as VersionUpdateParam);
                break;
            case AccountLoginConst.ACCOUNTLOGIN_LOGIN_DONE:
                OnLoginDone(notification.Body as AccountLoginResp);
                break;
            case AccountLoginConst.ACCOUNTLOGIN_PLAY_TITLE_ANI:
                OnPlayTitleAni();
                break;
            case AccountLoginConst.SERVER_LIST_CHANGE_PAGE:
                OnUpdateServerListPage();
                break;
            case AccountLoginConst.ACCOUNTLOGIN_SHOW_PLATFORM_NOTICE:
                ShowPlatformNotice(notification.Body as string);
                break;
            case AccountLoginConst.ACCOUNT_LOGIN_LOADING:
                ShowLoading();
                break;
            case AccountLoginConst.SWITCH_ACCOUNT:
                switchAccount();
                break;
        }
    }

    private void ShowLoading()
    {
        if(_UI != null)
        {
            _UI.bgAnimation();
        }        
    }

    /// <summary>
    /// Shows the notice page only when it is not already open and the text is non-empty. Otherwise,
    /// if the state machine is in AccountState, it fires FinishLogin with 1f, so an empty or
    /// repeated notice moves login forward instead of opening a blank page.
    /// </summary>
    private void ShowPlatformNotice(string notice)
    {
        if(_UI != null)
        {
            if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/AccountLogin/PagePlatformNotice") && notice != null && !notice.Equals(string.Empty))
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/AccountLogin/PagePlatformNotice");
      
                // The panel is looked up again after ShowUIPanel so that its PageNotice component
                // can receive the text.
                Panel pPageNotice = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/AccountLogin/PagePlatformNotice");
                PageNotice pageNotice = pPageNotice.gameObject.GetComponent<PageNotice>();
                pageNotice.txtNotice.text = notice;
               
            }
            else if (StateMachine.Instance.IsCurrentState<AccountState>())
            {
                StateMachine.Instance.Event("FinishLogin", 1f);
            }
        }
    }

    private void switchAccount()
    {
        if (_UI != null)
        {
            _UI.reset();
        }
    }

    /// <summary>
    /// Reveals the game title and the account view together.
    /// </summary>
    private void OnPlayTitleAni()
    {
        if(_UI != null)
        {
            _UI.GameTitle.SetActive(true);
            _UI.accountView.gameObject.SetActive(true);
        }
        
    }

    /**	
     * 这里通过启动游戏主模块的方式进入游戏主程序
     */
    private void OnLoginDone(AccountLoginResp resp)
    {
        // Any other result leaves the view unchanged. On success the whole response is passed to
        // LoginModule as its start argument.
        if (resp.result == (int)ServerLoginResult.SUCCESS)
        {
            ModuleManager.instance.GotoModule(typeof(LoginModule), resp);
        }
    }


    /// <summary>
    /// The check-update page is created from the pool on first use, stored on the view, and
    /// reactivated on later calls. Its local position is reset on every call before the update info
    /// is filled in.
    /// </summary>
    private void OnNeedVersionUp(VersionUpdateParam param)
    {
        if(_UI != null)
        {
            if (_UI.pageCheckUpdate == null)
            {
                GameObject pageCheckUpdate = Pool.Get("UI/Prefab/AccountLogin/PageCheckUpdate", _UI.gameObject.transform);
                _UI.pageCheckUpdate = pageCheckUpdate.GetComponent<PageCheckUpdate>();
            }
            else
            {
                _UI.pageCheckUpdate.gameObject.SetActive(true);
            }
            _UI.pageCheckUpdate.transform.localPosition = new Vector2(0, 52);
            _UI.pageCheckUpdate.ShowUpdateInfo(param);
        }        
    }

    /// <summary>
    /// Uses the same create-once, reactivate-later pattern as the check-update page.
    /// UpdatePageLocalLogin refreshes the page both on first creation and on reuse.
    /// </summary>
    private void LocalLogin()
    {
        if(_UI != null)
        {
            if (_UI.pageLocalLogin == null)
            {
                GameObject pageLocalLogin = Pool.Get("UI/Prefab/AccountLogin/PageLocalLogin", _UI.gameObject.transform);
                _UI.pageLocalLogin = pageLocalLogin.GetComponent<PageLocalLogin>();
            }
            else
            {
                _UI.pageLocalLogin.gameObject.SetActive(true);
            }

            _UI.pageLocalLogin.UpdatePageLocalLogin();
        }        
    }

    /// <summary>
    /// Hides the local-login page if it exists, makes sure the account view exists, then shows the
    /// enter-game view. A null info is still forwarded to the view but does not overwrite the
    /// stored server. The state machine is initialised into GameState each time this notification
    /// arrives.
    /// </summary>
    private void ShowEnterGameView(ServerInfo info)
    {
        if(_UI != null)
        {
            if (_UI.pageLocalLogin != null)
            {
                _UI.pageLocalLogin.gameObject.SetActive(false);
            }

            // Must run before accountView is used, because the account view may not exist yet on
            // the first call.
            InitEnterGameView();

            _UI.accountView.ShowEnterGameView(info);

            if (info != null)
            {
                ManagerTemplate<PlayerManager>.instance.playerServerInfo = info;
            }
            StateMachine.Instance.Init<GameState>();
        }
        
    }

    private void ShowServerList()
    {
        if(_UI != null)
        {
            _UI.accountView.ShowServerList();
        }        
    }

    /// <summary>
    /// Dereferences _UI and accountView directly, so it relies on the account view having been
    /// created earlier by ShowEnterGameView.
    /// </summary>
    private void OnUpdateServerListPage()
    {
        _UI.accountView.UpdateServerListPage();
    }

    /// <summary>
    /// Callers have already checked _UI for null. Both branches leave the account view active.
    /// </summary>
    private void InitEnterGameView()
    {
        if (_UI.accountView == null)
        {
            GameObject accountView = Pool.Get("UI/Prefab/AccountLogin/AccountView", _UI.gameObject.transform);
            _UI.accountView = accountView.GetComponent<AccountView>();
            _UI.accountView.gameObject.SetActive(true);
        }
        else
        {
            _UI.accountView.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Does not create the account view, so the view must already exist. The stored server info is
    /// replaced only when info is non-null.
    /// </summary>
    private void SelectServer(ServerInfo info)
    {
        if(_UI != null)
        {
            if (info != null)
            {
                ManagerTemplate<PlayerManager>.instance.playerServerInfo = info;
            }
            _UI.accountView.ShowEnterGameView(info);
        }        
    }

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }
}
