/*
 * Empty PureMVC proxy whose NAME key TransactionModule uses to register and remove it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TransactionProxy : Proxy
{

    public new static string NAME = "TransactionProxy";



}
