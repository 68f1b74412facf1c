/*
 * Festival shop proxy registered under NAME; its OnRegister adds no listeners.
 */
using UnityEngine;
using PureMVC.Patterns;

//节日专属商城协议
public class FestivalProxy : Proxy {
    public static string NAME = "FestivalProxy";
    public FestivalProxy() : base(NAME) {}

    public override void OnRegister() {
    }
}
