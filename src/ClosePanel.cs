/*
 * Drives one error or quit dialog. setInfo turns an integer code into a CloseType; SetStyle then
 * picks which of four buttons show and where, and SetMsg fills the label and, except for quit
 * prompts, sends one error report. Several types lock the panel so later setInfo calls are ignored
 * until _OnDisable clears the lock and flags. ReConnect checks the network, closes the panel and
 * restarts the StateMachine in a state chosen by enumType.
 */
using System;
using PrireLin.Managers;
using UnityEngine;
public class ClosePanel : Panel
{
    public UILabel lab;

    public UIButton BtnQuit;

    public UIButton BtnReconnect;

    public UIButton BtnClose;

    public UIButton BtnRestart;

    private bool lockPanel;

    /// <summary>
    /// _OnDisable does not reset this, so ReConnect still branches on it after OnClose has hidden
    /// the panel.
    /// </summary>
    private CloseType enumType;

    private Action<ClosePanel> restartAction;

    /// <summary>
    /// Set once a report has gone out, so repeated setInfo calls during one showing report only
    /// once.
    /// </summary>
    private bool isReport = false;

    public enum CloseType
    {
        None = -1,
        //账户服务器连接断开
        AccServerClose = 0,
        //网络异常
        NetworkException = 1,
        //异地登陆,你断开
        LoginOtherLocation = 2,
        //游戏服断开
        GameServerClose = 4,
        //游戏服户数已满
        FullServer = 5,
        //带有文本的重启游戏
        RestartTips = 6,

        Timeout = 98,
        ChangeGameServer = 99,
        NetWorkClose = 100,
        NetSocketError = 101,
        VersionConfig = 102,

        QuitGame = 103,

        ServerWillOPen = 104,
    }

    private int type = -1;

    /// <summary>
    /// A locked panel keeps its first message and buttons. Enum.Parse on the number's text also
    /// accepts values with no named member: 3 becomes (CloseType)3 and falls to the default
    /// message, the default buttons and a Relogin in ReConnect. SetStyle runs before SetMsg, and
    /// the callback is stored last.
    /// </summary>
    public void setInfo(int type, string message = "", Action<ClosePanel> restartAction = null)
    {
        if (lockPanel)
            return;
        this.type = type;
        enumType = (CloseType)Enum.Parse(typeof(CloseType), type.ToString());
        SetStyle();
        SetMsg(message);
        this.restartAction = restartAction;
    }

    private void SetMsg(string message)
    {
        switch (enumType)
        {
            case CloseType.AccServerClose:
                lab.text = "账户服断开了连接";
                break;
            case CloseType.NetworkException:
                lab.text = "网络异常,请重新连接";
                break;
            case CloseType.LoginOtherLocation:
                lab.text = "你的账号在异地登录，你断开了连接";
                break;
            case CloseType.GameServerClose:
                lab.text = "游戏服务器关闭";
                break;
            case CloseType.RestartTips:
                // message matters only here, as an override, and for ServerWillOPen, where it is
                // the whole text.
                lab.text = string.IsNullOrEmpty(message) ? "重新登录游戏" : message;
                break;
            case CloseType.Timeout:
                lab.text = "网络连接超时，请重新连接";
                // Timeout also calls SocketManager.instance.Close(true) while showing its text.
                SocketManager.instance.Close(true);
                break;
            case CloseType.NetWorkClose:
                lab.text = "网络断开";
                break;
            case CloseType.ChangeGameServer:
                lab.text = "游戏服连接异常，请切换游戏服!";
                break;
            case CloseType.NetSocketError:
                lab.text = "网络异常，请重试!";
                break;
            case CloseType.VersionConfig:
                lab.text = "版本信息异常";
                break;
            case CloseType.QuitGame:
                lab.text = "您确定要退出游戏吗？";
                break;
            case CloseType.ServerWillOPen:
                lab.text = message;
                break;
            default:
                lab.text = "网络异常，请重试!";
                break;
        }

        // Every other type reports its label text once, until isReport is cleared by _OnDisable,
        // Restart or OnClose.
        if (enumType == CloseType.QuitGame)
        {
        }
        else if (!isReport)
        {
            HttpUtil.instance.ErrorReport(enumType.ToString() + "  msg:  " + lab.text);
            isReport = true;
        }
    }

    private void SetStyle()
    {
        // Button slots: centred for a single button and 120 to either side for a pair, all at
        // height -54.
        Vector3 centerPos = new Vector3(0, -54, 0);
        Vector3 left = new Vector3(-120, -54, 0);
        Vector3 right = new Vector3(120, -54, 0);
        // Labels are reset first because QuitGame renames Quit and Close; without this, a later
        // type would keep the renamed labels.
        BtnRestart.mLabel.text = "重试";
        BtnQuit.mLabel.text = "关闭游戏";
        BtnReconnect.mLabel.text = "重连";
        BtnClose.mLabel.text = "关闭";
        switch (enumType)
        {
            case CloseType.ChangeGameServer:
            case CloseType.FullServer:
                BtnRestart.gameObject.SetActive(false);
                BtnQuit.gameObject.SetActive(false);
                BtnReconnect.gameObject.SetActive(false);
                BtnClose.gameObject.SetActive(true);

                // ChangeGameServer, FullServer, ServerWillOPen, RestartTips and GameServerClose
                // lock the panel; QuitGame and the default case leave it open to a later setInfo.
                lockPanel = true;
                BtnClose.transform.localPosition = centerPos;
                break;
            case CloseType.QuitGame:
                BtnRestart.gameObject.SetActive(false);
                BtnQuit.gameObject.SetActive(true);
                BtnReconnect.gameObject.SetActive(false);
                BtnClose.gameObject.SetActive(true);
                BtnQuit.mLabel.text = "确定";
                BtnClose.mLabel.text = "取消";

                BtnQuit.transform.localPosition = right;
                BtnClose.transform.localPosition = left;
                break;
            case CloseType.ServerWillOPen:
                BtnRestart.gameObject.SetActive(false);
                BtnQuit.gameObject.SetActive(false);
                BtnReconnect.gameObject.SetActive(false);
                BtnClose.gameObject.SetActive(true);
                lockPanel = true;
                BtnClose.transform.localPosition = centerPos;
                break;
            case CloseType.RestartTips:
                BtnRestart.gameObject.SetActive(true);
                BtnQuit.gameObject.SetActive(false);
                BtnReconnect.gameObject.SetActive(false);
                BtnClose.gameObject.SetActive(false);

                lockPanel = true;
                BtnRestart.transform.localPosition = centerPos;
                break;
            case CloseType.GameServerClose:
                BtnRestart.gameObject.SetActive(false);
                BtnQuit.gameObject.SetActive(true);
                BtnReconnect.gameObject.SetActive(true);
                BtnClose.gameObject.SetActive(false);

                lockPanel = true;
                BtnQuit.transform.localPosition = left;
                BtnReconnect.transform.localPosition = right;
                break;
            // Unlisted types, such as AccServerClose, NetworkException, LoginOtherLocation,
            // Timeout, NetWorkClose, NetSocketError and VersionConfig, get the quit and reconnect
            // pair.
            default:
                BtnRestart.gameObject.SetActive(false);
                BtnQuit.gameObject.SetActive(true);
                BtnReconnect.gameObject.SetActive(true);
                BtnClose.gameObject.SetActive(false);

                BtnQuit.transform.localPosition = left;
                BtnReconnect.transform.localPosition = right;
                break;
        }
    }

    protected override void _OnDisable()
    {
        // Clears per-showing state so the next setInfo can style, lock and report again.
        type = -1;
        lockPanel = false;
        isReport = false;
    }

    public void Restart()
    {
        // Without a callback, this only re-arms error reporting.
        if (restartAction != null)
        {
            restartAction(this);
        }
        isReport = false;
    }

    public void OnClose()
    {
        isReport = false;
        Close();
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void ReConnect()
    {
        // With no network, the panel stays open and only its label changes.
        var networkStatus = ManagerTemplate<SDKManager>.instance.SDKWifi.IsNetworkConnecting();
        if (!networkStatus)
        {
            lab.text = "网络连接异常，请先设置网络！";
            return;
        }

        if (DefenseVirus.In != null)
        {
            DefenseVirus.In.Clear();
        }
        OnClose();

        VersionManager.instance.clear();
        // AccServerClose, GameServerClose and LoginOtherLocation restart in SdkState.
        // NetworkException and Timeout enter PreGameState with "Reconnect"; FullServer,
        // ChangeGameServer and any other type use "Relogin", both with 0.1 as the second argument.
        switch (enumType)
        {
            case CloseType.AccServerClose:
                StateMachine.Instance.Init<SdkState>();
                break;
            case CloseType.NetworkException:
                StateMachine.Instance.Init<PreGameState>("Reconnect", 0.1f);
                break;
            case CloseType.GameServerClose:
                StateMachine.Instance.Init<SdkState>();
                break;
            case CloseType.FullServer:
                StateMachine.Instance.Init<PreGameState>("Relogin", 0.1f);
                break;
            case CloseType.Timeout:
                StateMachine.Instance.Init<PreGameState>("Reconnect", 0.1f);
                break;
            case CloseType.ChangeGameServer:
                StateMachine.Instance.Init<PreGameState>("Relogin", 0.1f);
                break;
            case CloseType.LoginOtherLocation:
                StateMachine.Instance.Init<SdkState>();
                break;
            default:
                StateMachine.Instance.Init<PreGameState>("Relogin", 0.1f);
                break;
        }
    }

    public void CloseGame()
    {
        ManagerTemplate<SDKManager>.instance.Exit();
    }
}
