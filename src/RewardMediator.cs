/*
 * Registers under NAME with an empty interest list, so PureMVC delivers it no notifications and
 * HandleNotification's switch has only its default branch. The constructor passes NAME to the base
 * and does not use its data argument. The register and remove hooks are empty.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;
using NetProtocol;
using Config;


using PrireLin.Managers;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class RewardMediator : Mediator
{
    public RewardMediator(object data) : base(NAME)
    {

    }
    public static string NAME = "RewardMediator";
    private RewardScene _scene;
    private RewardView _UI;
    /// <summary>
    /// 监听模块消息
    /// </summary>
    /// <returns></returns>
    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
        {

        };
    }
    /// <summary>
    /// 接受消息
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            default:
                break;
        }
    }
    /// <summary>
    /// 模块注册
    /// </summary>
    public override void OnRegister()
    {

    }
    /// <summary>
    /// 模块删除
    /// </summary>
    public override void OnRemove()
    {

    }
}
