/*
 * Runs the NPC shop panel: one tab button per configured shop and a shared ShopComInfoView for the
 * selected shop. _FirstInit builds all tabs hidden. _FunPanel parses the fun string into the open
 * shop id and the list of shop responses, then Refresh shows the tabs whose shops have goods and
 * an owned function, and opens one. allIndexDic maps tab indexes to positions in shopRespList and
 * is rebuilt on each Refresh. Daily red points are cleared for the tab first opened and for each
 * clicked tab.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PureMVC.Patterns;
using Config;

/// <summary>
/// npc商店面板
/// </summary>
public class ShopComPanel : Panel
{
	public GameObject btnTmplet;
	public UIGrid btnGrid;
    public ShopComInfoView nShopView;

	private List<UIButton> btnList = new List<UIButton>();
	private GameObject currentObj;

	private List<int> btnshopid = new List<int>();
	private string nFunS;
	private Config.DataNewShopTbl _allshopcfg;

	private Dictionary<int,int> allIndexDic = new Dictionary<int, int>();

	private List<NetProtocol.NewShopInfo> shopRespList = new List<NetProtocol.NewShopInfo>();

	private int _initOpenIndex = -1;

	private bool isFirst = true;

	private int OpenIndex = -1;

	protected override void _FirstInit ()
	{

		ShopManager.instance.isNeedReposition = true;
		_allshopcfg = MallManager.instance.mDataNewShopTbl;

		if( _allshopcfg!=null && _allshopcfg.data.Count>0 ){
			for(int i=0;i<_allshopcfg.data.Count;i++)
			{
				GameObject btnObj = NGUITools.AddChild(btnGrid.gameObject,btnTmplet);
				UIButton btn = btnObj.GetComponent<UIButton>();
				btn.SetButtonLabel( _allshopcfg.data[i].name, true );
				btnList.Add( btn );
				btnshopid.Add( _allshopcfg.data[i].id );


				// Each tab's hint is bound to the red point key SHOP_REFRESH_ plus the shop id.
				RedPointManager.instance.bindView( "SHOP_REFRESH_"+_allshopcfg.data[i].id, btn.hint);

                Pool.GetComponent<UIEventListener>(btnObj).onClick = OnClickBtn;
			}

		}

		btnTmplet.SetActive(false);
		// All tabs start hidden, and Refresh shows the ones that apply.
		this.Hide();

		btnGrid.Reposition();

		isFirst = false;
	}

	protected override void _OnDisable ()
	{
		// Closing the panel clears the daily red point of the tab it was opened on.
		_OnClickDailyRedPoint( _initOpenIndex );
	}

	private void _OnClickDailyRedPoint( int index ){
		if(index>=0 && index<btnList.Count && null != btnList[index].hint){
			RedPointManager.instance.OnClickDailyRedPoint(btnList[index].hint.id);
		}
	}

	private void OnClickBtn(GameObject go)
	{
		// check index.
		int index = RefreshContent(go);

		_OnClickDailyRedPoint( _initOpenIndex );
		_OnClickDailyRedPoint( index );
	}

	private int RefreshContent(GameObject go)
	{
			// Switching tabs flags the info view to put its scroll panel back at the origin.
			ShopManager.instance.isNeedReposition = true;
			int index = btnList.FindIndex((UIButton e) => {
				return e.gameObject == go;
			});
			if(index!=-1){
				currentObj = go;
				// update shop info.
				if(allIndexDic.ContainsKey(index) && shopRespList.Count>allIndexDic[index] ){
					nShopView.SetInfo(shopRespList[allIndexDic[index]],false);
				}
			}
		nShopView.scrollView.ResetPosition();
		return index;
	}

	private void KeepCurrentPage(GameObject go,bool isDys)
	{
		int index = btnList.FindIndex((UIButton e) => {
			return e.gameObject == go;
		});
		if(index!=-1){
			currentObj = go;
			// update shop info.
			if(allIndexDic.ContainsKey(index) && shopRespList.Count>allIndexDic[index] ){
				nShopView.SetInfo(shopRespList[allIndexDic[index]],true,isDys);
			}
		}
	}

	public void UpdateContent()
	{
		if( currentObj!=null ){	
			AllShopDictDo(nFunS);
			// Content updates re-read the shop data and pass keepPage true, so the centered page
			// is kept while the pages rebuild.
			KeepCurrentPage(currentObj,true);
		}
	}



	protected override void _Init ()
	{
		base._Init();
			Refresh();

		MusicManager.instance.openShopMusic();

	}

	private void Hide()
	{
		for (int i = 0; i < btnList.Count; i++) {
			btnList [i].gameObject.SetActive (false);
		}
	}

	private void Refresh()
	{
		allIndexDic.Clear();
		this.Hide();

		if( btnList.Count>0 && shopRespList.Count>0 )
		{
			// init all button.
			if(shopRespList.Count>0){
				for(int i=0;i<shopRespList.Count;i++){

					Config.CfgNewShop shopcfg = MallManager.instance.GetAllShopInfoByID( shopRespList[i].shop_id );
					if( shopcfg!=null ){
				for(int j=0;j<btnshopid.Count;j++)
				{
						// A tab shows when its shop id is in the response list, that response has
						// goods, and the player owns the shop's function. A later response with
						// the same shop id overwrites the mapping.
						if( btnshopid[j]==shopRespList[i].shop_id && shopRespList[i].shop_goods_info.Length>0 && PlayerManager.instance.CheckOwnFunction(shopcfg.funId) ){

							
							btnList[j].gameObject.SetActive(true);
							allIndexDic[j] = i;
						}
				}
					}

				}
			}
			
			// Opens the tab whose shop id equals OpenIndex, or tab 0 when none matches. If that
			// tab is not mapped, the first key enumerated from allIndexDic is used instead, or 0
			// when it is empty.
			int index = btnshopid.FindIndex( (int e) => {
				return e==OpenIndex;
			});
			if(index==-1){
				index = 0;
			}
			
			if( !allIndexDic.ContainsKey( index ) ){
				int key = 0;
				foreach (int i in allIndexDic.Keys)
				{
					key = i;
					break;
				}
				index = key;
			}
			// The toggle is set one frame later by the coroutine, while the content is loaded
			// right away.
			StartCoroutine( _SetButtonDelay( index ) );
			currentObj = btnList[index].gameObject;
			RefreshContent(btnList[index].gameObject);
			btnGrid.Reposition();


		}
	}

	private IEnumerator _SetButtonDelay(int index){
		yield return null;
		_SetButton(index);
	}

	private void _SetButton(int index){
		btnList[index].GetComponent<UIToggle>().value = true;
	}


	/// <summary>
	/// 处理商店信息,</summary>
	public override void _FunPanel(string funType) {
		int nAllBuyTime;
		if (int.TryParse(funType, out nAllBuyTime)) {
			// A plain number gets ShopManager.ShopOpenIndex appended: with ShopOpenIndex @3#5,
			// funType 5 becomes 5@3#5.
			nFunS = funType+ShopManager.instance.ShopOpenIndex;
		} else {
			string[] nInfo = funType.Split('@');
			if(nInfo.Length>1){
				// For a string containing @, the part after the first @ is saved with a leading @
				// as ShopOpenIndex: 5@3#5#9 stores @3#5#9 for later numeric calls.
				ShopManager.instance.ShopOpenIndex = "@"+nInfo[1];
			}
			nFunS = funType;
		}
		AllShopDictDo (nFunS);
		Refresh ();
		_SetInitOpenIndex ( -1 );
	}

	private void _SetInitOpenIndex( int index ){
		_initOpenIndex = index;

		// With index 0 or less, the first shown tab whose toggle is on becomes the initial tab, if
		// there is one.
		if( _initOpenIndex <= 0 ){
			int i = btnList.FindIndex(( UIButton it )=>{
				bool isSelect = true;
				return it.gameObject.activeInHierarchy && it.GetComponent<UIToggle>().value == isSelect;
			});
			if( i >= 0 ){
				_initOpenIndex = i;
			}
		}
			
		_OnClickDailyRedPoint( _initOpenIndex );
	}

	/// <summary>
	/// 处理商店信息,</summary>
	private void AllShopDictDo(string fus)
	{
		shopRespList.Clear();
		string[] nArry = fus.Split('@');
		string[] strAllShopIds;
		// Accepts open@id#id or id#id, where in the second form the first id is also the open
		// shop: 5@3#5#9 opens 5 and lists 3, 5 and 9, while 3#5 opens 3. int.Parse throws on any
		// non-numeric part.
		if(nArry.Length==1){
			strAllShopIds = nArry[0].Split('#');
			OpenIndex = int.Parse(strAllShopIds[0]);
		}else{
			OpenIndex = int.Parse(nArry[0]);
			strAllShopIds = nArry[1].Split('#');
		}

		int currentIndex = 0;
		for(int i=0;i<strAllShopIds.Length;i++){
			currentIndex = int.Parse(strAllShopIds[i]);
			// 屏蔽掉 没有帮派的帮会商店
			if(currentIndex==13 && (ManagerTemplate<GuildManager>.instance.guildInfo==null || ManagerTemplate<GuildManager>.instance.guildInfo.id<=0 )){
				continue;
			}

			// Only ids with data in MallManager.allShopData are kept, in the order listed.
			if( MallManager.instance.allShopData.ContainsKey(int.Parse(strAllShopIds[i]))){
				shopRespList.Add( MallManager.instance.allShopData[currentIndex] );
			}
		}
	}
}
