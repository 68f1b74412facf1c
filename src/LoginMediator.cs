using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

/// <summary>
/// Binds the Login scene's LoginView (on LoginScene.birthPos): fills the role list, switches to
/// role creation when there is no role, and shows the results of entering the game.
/// </summary>
public class LoginMediator : Mediator
{
    public static string NAME = "LoginMediator";

    private LoginScene _scene;
    private LoginView _UI;
    private RoleSnapshot[] _roles;

    public LoginMediator(RoleSnapshot[] roles) : base(NAME)
    {
        if (!(Scene.Instance is LoginScene))
            throw new UnityException("App Error: Scene instance is not a LoginScene.");

        _scene = Scene.Instance as LoginScene;
        _UI = _scene.birthPos.GetComponent<LoginView>();
        _roles = roles;
    }

    public override void OnRegister()
    {
        if (_UI == null)
        {
            return;
        }
        // The select page comes first; with no role PageSelectChar asks for the create page.
        _UI.pageCreateChar.SetActive(false);
        _UI.pageSelectChar.SetActive(true);
        _UI.pageSelectChar_new.UpdateCharList(_roles);
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> res = new List<string>();
        res.Add(LoginDataBoard.LOGIN_PREPARE_CREATE_ROLE);
        res.Add(LoginDataBoard.ACCOUNT_ENTER_COMP);
        res.Add(LoginDataBoard.SHOW_LOGIN_VIEW);
        return res;
    }

    public override void HandleNotification(INotification notification)
    {
        if (_UI == null)
        {
            return;
        }
        switch (notification.Name)
        {
            case LoginDataBoard.LOGIN_PREPARE_CREATE_ROLE:
                _UI.pageSelectChar.SetActive(false);
                _UI.pageCreateChar.SetActive(true);
                _UI.InitLoginView();
                break;
            case LoginDataBoard.ACCOUNT_ENTER_COMP:
                _UI.OnEnterComp((short)notification.Body);
                break;
            case LoginDataBoard.SHOW_LOGIN_VIEW:
                // Back on the page the player left: select when a slot holds a role, else create.
                bool hasRole = _UI.pageSelectChar_new.CharUnitList.Exists(e => e.roledata != null);
                _UI.gameObject.SetActive(true);
                _UI.pageSelectChar.SetActive(hasRole);
                _UI.pageCreateChar.SetActive(!hasRole);
                break;
        }
    }
}
