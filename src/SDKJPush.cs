/*
 * Registers with the native push service; once hero info arrives, it sets the player's push tag as
 * tag and the player id as alias.
 */
using UnityEngine;
using PrireLin.Managers;

public class SDKJPush : SDKInterface<SDKJPush>
{
	
	/// <summary>
	/// The listener added here is removed in OnDisable and is not added again on re-enable, since
	/// Start runs once.
	/// </summary>
	void Start(){
		EventManager.instance.AddEventListener(EventManager.instance,"GET_HERO_INFO",OnGetHeroInfo);
	}
	void OnDisable(){
		EventManager.instance.RemoveEventListener(EventManager.instance,"GET_HERO_INFO",OnGetHeroInfo);
	}

	public void Init ()
	{
		CallAPI ("Jpush", this.gameObject.name,string.Empty);
	}

	private void OnGetHeroInfo(params object[] args){
		CallAPI ("setTags", this.gameObject.name,"SetTagsCallBack", PlayerManager.me.jpush_tag);
		CallAPI ("setAlias", this.gameObject.name,"SetAliasCallBack", PlayerManager.me.id.ToString());
	}
	/// <summary>
	/// Callback names passed to the native side; they accept the replies and do nothing.
	/// </summary>
	public void SetTagsCallBack ()
	{
	}

	public void SetAliasCallBack ()
	{
	}
	public void recvMessage (string str)
	{
	}
	public void openNotification (string str)
	{
	}
	protected override string GetJavaClass ()
	{
		return "com.zalmerio.jpush.SDKJPush";
	}
}
