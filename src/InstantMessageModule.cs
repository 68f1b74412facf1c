/*
 * Wires the instant-message feature into the facade: _Start registers the proxy, mediator and
 * command, and _Dispose removes the same three by their NAME fields. Registering the mediator also
 * adds its manager event listener.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using PrireLin.Managers.Helper;

/// <summary>
/// 即时消息管理类：处理邀请入队/公会等信息的通知类
/// 1、添加 接收
/// 2、移除 接受
/// </summary>
public class InstantMessageModule : BaseModule{
	public InstantMessageModule() : base(null) {}

	// 启动的时候进行注册操作(会在BaseModule中被调用)
	override protected void _Start() {
		facade.RegisterProxy(new InstantMessageProxy()); 
		facade.RegisterMediator(new InstantMessageMediator(_data));
		facade.RegisterCommand(InstantMessageCommand.NAME, typeof(InstantMessageCommand));
	}
	
	// 关闭的时候进行反注册操作(会在BaseModule中被调用)
	override protected void _Dispose() {
		facade.RemoveProxy(InstantMessageProxy.NAME);
		facade.RemoveMediator(InstantMessageMediator.NAME);
		facade.RemoveCommand(InstantMessageCommand.NAME);
	}
}
