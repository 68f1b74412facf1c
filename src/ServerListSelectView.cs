/*
 * Server selection list, with page buttons on one side, the servers of the chosen page on the
 * other, plus the last used server. initView must run first, because initPageList sets
 * currServerPage, which every click handler dereferences. A regular page is shown from
 * ServerInfoManager's cache when its first server id is known; otherwise it is requested, and
 * UpdatePageData fills it once the data arrives. Server ids are the area id times 10000 plus the
 * server's position, ten per page.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class ServerListSelectView : UIViewBase 
{
	public UIScrollView serverlistScrollView;
	public UIGrid lastServerList;
	public PoolViewItem serverList;
	public PoolViewItem pageBtnList;
	ServerPageBtn currServerPage = null;
	public GameObject serverUnitPrefab;

	public UIScrollView pageBtnListScroll;

	public UIButton backBtn;

	bool havePageData;

	void Awake ()
	{
		SetMaskTransform (gameObject.transform.Find ("mask"));			
		
		SetPanelPopIsZeroAlpha (false);
	}

	void Start()
	{
		Pool.GetComponent<UIEventListener>(backBtn).onClick = OnBackClick;
	}

	public void initView()
	{
		initPageList ();
		initLastServerList ();
	}

	public void initPageList()
	{
		pageBtnList.Init ();

		// Best and test list buttons are added only when configured and non-empty, and are placed
		// 1000 units down.
		if (ManagerTemplate<ConfigManager>.instance.GetBestServerAreaID () >= 0)
		{
			InitBestServerList ();
		}

		if (ManagerTemplate<ConfigManager>.instance.GetTestServerAreaID () >= 0) {
			InitTestServerList();
		}

		// Pages are numbered 0..(count-1)/10 inclusive, so 25 servers give pages 0, 1, 2 with labels
		// 1-10, 11-20, 21-30.
		int page = (ServerInfoManager.instance.serverListResp.server_count - 1) / 10;
		// With server_count 0, (0 - 1) / 10 truncates to 0, so one page button still appears.
		int pageNum = 10;

		for(int i = page;i>=0;--i)
		{
			ServerPageBtn sbt = pageBtnList.Add<ServerPageBtn>();
			Pool.GetComponent<UIEventListener>(sbt).onClick = onPageBtnClick;
			sbt.page = i;
			// The highest page sits at the origin, and each lower page is one unit further down.
			sbt.transform.localPosition = (page - i) * Vector3.down;
			sbt.label = "【" + (i * pageNum + 1) + "-" + ((i + 1) * pageNum) + "】服";
			
			//默认选中最大的一个page id
			if (i == page)
			{
				currServerPage = sbt;
			}
		}
		
		// The highest page starts selected, and clicking it in code loads its servers.
		currServerPage.selected = true;
		pageBtnList.Reposition (false);
		onPageBtnClick(currServerPage.gameObject);
	}

	void InitTestServerList()
	{
		if (ServerInfoManager.instance.testServerLit != null 
		    && ServerInfoManager.instance.testServerLit.Length > 0)
		{
			ServerPageBtn sbt = pageBtnList.Add<ServerPageBtn>();
			Pool.GetComponent<UIEventListener>(sbt).onClick = onTestServerPageBtnClick;
			sbt.label = "【内测】服";
			sbt.transform.localPosition = 1000f * Vector3.down;
		}
	}

	void InitBestServerList()
	{
		if (ServerInfoManager.instance.bestServerList != null 
		    && ServerInfoManager.instance.bestServerList.Length > 0)
		{
			ServerPageBtn sbt = pageBtnList.Add<ServerPageBtn>();
			Pool.GetComponent<UIEventListener>(sbt).onClick = onBestServerPageBtnClick;
			sbt.label = "【公测】服";
			sbt.transform.localPosition = 1000f * Vector3.down;
		}
	}

	void onBestServerPageBtnClick(GameObject go)
	{
		ServerInfo[] serverList = ServerInfoManager.instance.bestServerList;
		serverPageBtnClick (serverList, go);
	}
	
	void onTestServerPageBtnClick(GameObject go)
	{
		ServerInfo[] serverList = ServerInfoManager.instance.testServerLit;
		serverPageBtnClick (serverList, go);
	}
	
	void serverPageBtnClick(ServerInfo[] testServerLit, GameObject go)
	{
		ServerPageBtn sbt = go.GetComponent<ServerPageBtn>();
		// Only the highlight and the list are switched here; the regular-page cache check in
		// onPageBtnClick is not used for these lists.
		currServerPage.selected = false;
		currServerPage = sbt;
		currServerPage.selected = true;

		serverList.Init();

		if (testServerLit == null)
		{
			return;
		}
		
		for(int i=0;i<testServerLit.Length;i++)
		{
			ServerInfo item = testServerLit[i];
			if(item != null)
			{
				ServerUnit unit = serverList.Add<ServerUnit>();
				unit.SetContent(item, string.Empty);
				// Each unit is named by its index in the source array, and that index counts
				// skipped null entries.
				unit.name = i.ToString();
			}
		}
		
		serverList.Reposition(false);
	}

	public void initLastServerList()
	{
		ServerInfo specialServerInfo = SettingManager.instance.accountData.lastServerInfo;
		
		//从currentserverlist
		specialServerInfo = ServerInfoManager.instance.getServerInfoById (specialServerInfo.server_id);
		
		if (specialServerInfo != null && specialServerInfo.open_time != 0)
		{
			GameObject go = NGUITools.AddChild (lastServerList.gameObject, serverUnitPrefab);
			ServerUnit es = go.GetComponent<ServerUnit>();
			es.SetContent(specialServerInfo, ColorConst.colorStringC);

			SetBtnSprite(es.btnServerUnit.GetComponent<UISprite> (), "DL_dl_dk1");
			es.gameObject.SetActive(true);
		}
		lastServerList.Reposition ();
	}

	void SetBtnSprite(UISprite sprite, string spriteName)
	{
		sprite.spriteName = spriteName;
	}

	//page turn
	private void onPageBtnClick(GameObject go)
	{
		serverList.Init();

		ServerPageBtn newServerPage = go.GetComponent<ServerPageBtn>();
		currServerPage.selected = false;
		currServerPage = newServerPage;
		currServerPage.selected = true;

		int maxServerPerPage = 10;
		// The page counts as cached when its first server id is known. Example: area 3, page 2
		// checks 30000 + 20 + 1 = 30021.
		havePageData = ServerInfoManager.instance.hasSerInfoPageBySerId(GetAreaStartID() + newServerPage.page * maxServerPerPage + 1, newServerPage.page);
		if (havePageData)
		{
			gotoPage (newServerPage.page);
		}
		else
		{
			ServerInfoManager.instance.OnPageServerListReq (newServerPage.page);
		}
	}

	public void UpdatePageData ()
	{
		// Acts only while the current page is still missing, so arriving data redraws it once, and
		// later calls do nothing until another page click finds its page missing.
		if (!havePageData)
		{
			havePageData = ServerInfoManager.instance.hasSerInfoPageBySerId(GetAreaStartID() + currServerPage.page * 10 + 1, currServerPage.page);

			if (havePageData)
			{
				gotoPage (currServerPage.page);
			}
		}
	}

	public int GetAreaStartID(){
		return ManagerTemplate<ConfigManager>.instance.GetServerAreaID () * 10000;
	}

	public void gotoPage(int page)
	{
		int serverPerPage = 10;
		int PageStartID = serverPerPage * page;
		
		serverList.Init();

		serverlistScrollView.ResetPosition();
		
		// Ids run from the highest on the page down, so area 3, page 0 lists 30010 through 30001.
		// Ids with no server are skipped.
		for (int i = serverPerPage; i > 0; i --) 
		{
			ServerInfo tempServerInfo = ServerInfoManager.instance.getServerInfoById(
				GetAreaStartID() + i + PageStartID);
			if (tempServerInfo != null)
			{
				ServerUnit unit = serverList.Add<ServerUnit>();
				unit.SetContent(tempServerInfo, string.Empty);
			}
		}
		
		serverList.Reposition(false);
	}

	public void ScrollUp()
	{
		// Both scroll methods move the page button list by the same fixed amount in opposite
		// directions.
		pageBtnListScroll.Scroll (-1.58f);
	}

	public void ScrollDown()
	{
		pageBtnListScroll.Scroll (1.58f);
	}

	void OnBackClick(GameObject go)
	{
		Facade.Instance.SendNotification ("ACCOUNTLOGIN_SELECT_SERVER");
	}
}
