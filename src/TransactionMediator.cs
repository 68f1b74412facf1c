/*
 * Empty PureMVC mediator that TransactionModule registers and removes under NAME; its hooks only
 * call the base.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class TransactionMediator : Mediator
{

    public new static string NAME = "TransactionMediator";


    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}
