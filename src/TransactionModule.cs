/*
 * Registers the trade mediator and proxy with the PureMVC facade on start and removes them by
 * their NAME values on dispose.
 */
using UnityEngine;
using PrireLin.Managers;
using PrireLin.Managers.Helper;
using PureMVC.Interfaces;
using PureMVC.Patterns;



public class TransactionModule : BaseModule
{

    public TransactionModule() : base(null)
    {

    }

    protected override void _Start()
    {
        facade.RegisterMediator(new TransactionMediator());
        facade.RegisterProxy(new TransactionProxy());
    }

    protected override void _Dispose()
    {
        // Removal finds the registered instances through the same static NAME strings.
        facade.RemoveMediator(TransactionMediator.NAME);
        facade.RemoveProxy(TransactionProxy.NAME);
    }

}
