/*
 * A mediator registered under NAME that declares no notification interests, so PureMVC delivers it
 * no notifications and its switch has no cases to handle.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections;

using Config;
using NetProtocol;

public class DailyActivityMediator : Mediator
{
    public static string NAME = "DailyActivityMediator";
    private DailyActivityView _UI;

    public DailyActivityMediator(object data) : base(NAME)
    {

    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
 

        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
        }
    }
}
