/*
 * Switches the account screen between the enter-game view and the server list, and hides the
 * new-server panel whenever either one is shown. The server list view is taken from serverListClon
 * and initialized only on the first ShowServerList call. UpdateServerListPage needs that call to
 * have happened, because serverListView stays null until then.
 */
using UnityEngine;
using PrireLin.Managers;

public class AccountView : UIViewBase {

	public ClonePrefab serverListClon;
	public EnterGameView enterGameView;
	ServerListSelectView serverListView;
	public NewServerShow newServerShowView;
	public UILabel txtVersion;
	
	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// A null info keeps whatever server the enter-game view already shows.
	/// </summary>
	public void ShowEnterGameView(NetProtocol.ServerInfo info = null)
	{
		if (info != null)
		{
			enterGameView.UpdatePlaceBegin (info);
		}
		
		enterGameView.gameObject.SetActive (true);
		newServerShowView.gameObject.SetActive (false);
		
		if (serverListView != null) 
		{
			serverListView.gameObject.SetActive (false);
		}

	}
	
	public void ShowServerList()
	{
		if (null == serverListView) 
		{
			serverListView = (ServerListSelectView)serverListClon.instance;
			serverListView.initView();
		}

		serverListView.gameObject.SetActive (true);
		enterGameView.gameObject.SetActive (false);
		newServerShowView.gameObject.SetActive (false);
	}

	public void UpdateServerListPage()
	{
		serverListView.UpdatePageData ();
	}
}
