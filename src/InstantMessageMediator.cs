/*
 * Connects instant-message notifications and the manager's new-message event to the UI. It shows
 * the pooled notification button on the main menu, toggles the message panel, and refreshes the
 * panel's list from the InstantMessageManager. A static isShow flag on the button stops the button
 * from being created twice. OnRegister and OnRemove add and drop the manager event listener as a
 * pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;

/// <summary>
/// 即时消息管理类：处理邀请入队/公会等信息的通知类
/// 1、添加 接收
/// 2、移除 接受
/// </summary>
public class InstantMessageMediator : Mediator{
	public static string NAME = "InstantMessageMediator";
	private InstantMessageScene _scene;
	/// <summary>
	/// Looked up by prefab path on every access; null whenever the UI manager returns no
	/// InstantMessageView for that path.
	/// </summary>
	private InstantMessageView _UI {
		get {
			return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/InstantMessage/InstantMessagePanel") as InstantMessageView;
		}
	}
	public InstantMessageMediator(object data) : base(NAME) {}
	public override IList<string> ListNotificationInterests () {
		IList<string> list = new List<string>();
		list.Add(InstantMessageNotes.INSTANTMESSAGE_GET_INMESSAGE);
		list.Add(InstantMessageNotes.INSTANTMESSAGE_SHOW_PANEL);
		list.Add(InstantMessageNotes.INSTANTMESSAGE_REF_PANEL);
        list.Add(InstantMessageNotes.FRIEND_RECOMMEND_SHOW_PANEL);
		return list;
	}
	public override void HandleNotification (INotification notification)	{
		switch(notification.Name) {
			case InstantMessageNotes.INSTANTMESSAGE_GET_INMESSAGE:
				OnGetInMessage();
				break;
			case InstantMessageNotes.INSTANTMESSAGE_SHOW_PANEL:
				OnShowPanel();
				break;
			case InstantMessageNotes.INSTANTMESSAGE_REF_PANEL:
				OnRefPanel();
				break;
            case InstantMessageNotes.FRIEND_RECOMMEND_SHOW_PANEL:
                OnFriendReCommendShowPanel();
                break;
		}
	}

    void OnFriendReCommendShowPanel()
    {
        // Unlike OnShowPanel, an already open panel is refreshed here instead of closed.
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/InstantMessage/InstantMessagePanel"))
        {
            OnShowPanel(); 
        }
        else
        {
            OnRefPanel();
        }
    }

	void OnGetInMessage() {

        // The static flag stops a second button from being taken from the pool when this note
        // arrives again.
        if (!InstantMessageButton.isShow)
        {
            GameObject go = Pool.Get("UI/Prefab/InstantMessage/InstantMessageButton", ManagerTemplate<UIManager>.instance.MainMenuUI.parentgrid.transform);
        InstantMessageButton.isShow = true ; 
        }
	}
	
	void OnRefPanel() {
		if(_UI != null)	{
			// The container is built with 20 and then filled with the manager's whole messageList.
			int num = 20;
            _UI.messageContainer.Build(num);
            _UI.messageContainer.Fill(ManagerTemplate<InstantMessageManager>.instance.messageList);
		}
	}
	
	void OnShowPanel() {
		// Toggles the panel: a closed panel opens and an open one closes.
		if(!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/InstantMessage/InstantMessagePanel")) {
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/InstantMessage/InstantMessagePanel", true, string.Empty, 0, null, 100, false);
		} else {
			ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/InstantMessage/InstantMessagePanel", true);
		}
	}

	/// <summary>
	/// 重写注册事件
	/// </summary>
	override public void OnRegister() {
		// Listens on the manager object itself, so RemoveEventListener in OnRemove must name the
		// same target and handler.
		EventManager.instance.AddEventListener(ManagerTemplate<InstantMessageManager>.instance, InstantMessageNotes.INSTANTMESSAGE_GET_INMESSAGE, _OnGetInstantMessage);
	}
	
	/// <summary>
	/// 重写移除事件
	/// </summary>
	override public void OnRemove() {
		EventManager.instance.RemoveEventListener(ManagerTemplate<InstantMessageManager>.instance, InstantMessageNotes.INSTANTMESSAGE_GET_INMESSAGE, _OnGetInstantMessage);
	}

	/// <summary>
	/// 收到即时消息
	/// </summary>
	private void _OnGetInstantMessage(params object[] args) {
        // The first message puts the button up. Later messages refresh the panel list, which only
        // happens while _UI is non-null because OnRefPanel checks it.
        if (!InstantMessageButton.isShow){
            GameObject go = Pool.Get("UI/Prefab/InstantMessage/InstantMessageButton", ManagerTemplate<UIManager>.instance.MainMenuUI.parentgrid.transform);
            InstantMessageButton.isShow = true ; 
            
        }else {
            OnRefPanel();
        }
        
	}
}
