/*
 * Registers the card proxy and the card mediator when the module starts, and removes both by their
 * registered names when the module is disposed.
 */
using UnityEngine;

public class CardModule : PrireLin.Managers.Helper.BaseModule
{
    public CardModule()
        : base(null)
    {
    }
    protected override void _Start()
    {
        //注册 Proxy
        facade.RegisterProxy(new CardProxy());

        //注册 Mediator
        facade.RegisterMediator(new CardMediator(_data));
    }

    protected override void _Dispose()
    {
        //删除 Proxy
        facade.RemoveProxy(CardProxy.NAME);
        //删除Mediator
        facade.RemoveMediator(CardMediator.NAME);
    }
}
