/*
 * Proxy registered under NewbieGuideProxy.NAME; OnRegister adds no listeners, and it holds no
 * data.
 */
using PureMVC.Patterns;
using PrireLin.Managers;

public class NewbieGuideProxy : Proxy
{
	public static new string NAME = "NewbieGuideProxy";

	public NewbieGuideProxy()
		: base(NAME) { }

	public override void OnRegister()
	{
	}
}
