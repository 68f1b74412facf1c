/*
 * Registers and removes three PureMVC sets, for the festival shop, exchange and online gift, each
 * as a proxy, a mediator and a command under its NAME. Registering a proxy runs its OnRegister, so
 * the exchange and online gift proxies start listening for their protocol responses here, and
 * removal in _Dispose runs OnRemove. The base receives null, and each mediator receives _data.
 */
using UnityEngine;
using PrireLin.Managers.Helper;

public class FestivalModule : BaseModule {
    public FestivalModule() : base(null) { }

    protected override void _Start() {
        facade.RegisterProxy(new FestivalProxy());
        facade.RegisterMediator(new FestivalMediator(_data));
        facade.RegisterCommand(FestivalCommand.NAME, typeof(FestivalCommand));

        facade.RegisterProxy(new ExchangeActProxy());
        facade.RegisterMediator(new ExchangeActMediator(_data));
        facade.RegisterCommand(ExchangeActCommand.NAME, typeof(ExchangeActCommand));

        facade.RegisterProxy(new OnlineGiftProxy());
        facade.RegisterMediator(new OnlintGiftMediator(_data));
        facade.RegisterCommand(OnlineGiftCommand.NAME, typeof(OnlineGiftCommand));
    }
    protected override void _Dispose() {
        facade.RemoveProxy(FestivalProxy.NAME);
        facade.RemoveMediator(FestivalMediator.NAME);
        facade.RemoveCommand(FestivalCommand.NAME);

        facade.RemoveProxy(ExchangeActProxy.NAME);
        facade.RemoveMediator(ExchangeActMediator.NAME);
        facade.RemoveCommand(ExchangeActCommand.NAME);

        facade.RemoveProxy(OnlineGiftProxy.NAME);
        facade.RemoveMediator(OnlintGiftMediator.NAME);
        facade.RemoveCommand(OnlineGiftCommand.NAME);
    }
}
