/*
 * PureMVC mediator for the reconnect module, registered by ReConnectModule. It lists no
 * notification interests, so PureMVC never routes a notification to HandleNotification, and its
 * register and remove hooks do nothing.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ReConnectMediator : Mediator
{
    public static string NAME = "ReConnectMediator";

    private ReConnectView _UI;

    public ReConnectMediator(object data) : base(NAME)
    {

    }

    //监听事件列表
    public override IList<string> ListNotificationInterests()
    {
        List<string> lstNotifyTitle = new List<string>();

        return lstNotifyTitle;
    }

    //消息触发
    public override void HandleNotification(INotification notification)
    {
    }

    /// <summary>
    /// 注册Mediator 执行于RegisterMediator时
    /// </summary>
    public override void OnRegister()
    {
        
    }

    /// <summary>
    /// 撤销Mediator 执行于RemoveMediator时
    /// </summary>
    public override void OnRemove()
    {

    }
}
