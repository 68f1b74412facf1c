/*
 * Carries out the instant-message command actions. A reply is re-dispatched as an EventManager
 * event with the body unchanged. A removal drops the message from the manager's list and then
 * sends the refresh note, which the mediator answers by redrawing the panel.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;

/// <summary>
/// 即时消息管理类：处理邀请入队/公会等信息的通知类
/// 1、添加 接收
/// 2、移除 接受
/// </summary>
public class InstantMessageProxy : Proxy {
	public static string NAME = "InstantMessageProxy";
	public InstantMessageProxy() : base(NAME) {}
	
	public void ReplyMsg(object body) {
		EventManager.instance.DispatchEvent(EventManager.instance, InstantMessageNotes.INSTNATMESSAGE_REPLY_MSG, body);
	}
    //删除条目
	public void RemoveMsg(object body) {

        InstantMessage PaShi = body as InstantMessage;
        ManagerTemplate<InstantMessageManager>.instance.messageList.Remove(PaShi);
		SendNotification(InstantMessageNotes.INSTANTMESSAGE_REF_PANEL);
	}
    
	/// <summary>
	/// 重写注册方法(非常规指令也可能需要重写的)
	/// </summary>
	override public void OnRegister() {}
}
