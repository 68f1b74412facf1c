/*
 * Mediator registered under NewbieGuideMediator.NAME. Its interest list is empty, so PureMVC
 * routes no notifications to HandleNotification, and the constructor, OnRegister and OnRemove do
 * no work.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using System.Collections;
using UnityEngine;
using NetProtocol;
using Config;

public class NewbieGuideMediator : Mediator
{
	// the cannonical name of the Mediator
	public static new string NAME = "NewbieGuideMediator";
	private NewbieGuideScene _scene;
	private NewbieGuideView _UI;

	public NewbieGuideMediator(object data)
		: base(NAME)
	{

	}

	// list of project notifications module
	public override IList<string> ListNotificationInterests()
	{
		return new List<string>
		{
		};
	}

	// react to notifications
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			default:
				break;
		}
	}

	public override void OnRegister()
	{

	}

	public override void OnRemove()
	{
	}
}
