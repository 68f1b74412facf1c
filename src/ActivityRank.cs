/*
 * Pages an activity ranking ten entries at a time: RequestRankInfo sends a rank-data request
 * through the PureMVC facade, UpdateRankView stores a response and shows page 1, and the previous
 * and next buttons move between 1 and maxpage. Each page is a slice of rank_list rendered as one
 * localized line per entry.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using Config;

public class ActivityRank : MonoBehaviour {
	private int currentPage;
	private short pagelength = 10;
	
	public UIButton btnCloseRank;
	public UIButton btnCloseRank2;
	
	public UIButton btnLastPage;
	public UIButton btnNextPage;
	public UILabel txtRankInfo;
	public UILabel txtPage;

	private int currentRankType;
	private RankPowerResp myRankData;
	private ActiveGetRankDataResp curRankData;
	
	private int minpage = 1;
	private int maxpage;
	// Use this for initialization
	void Start () {
		// Both close buttons share one handler, which only deactivates this object, so the loaded
		// data and current page stay in the fields.
		Pool.GetComponent<UIEventListener>(btnCloseRank).onClick = OnClickbtnCloseRank;
		Pool.GetComponent<UIEventListener>(btnCloseRank2).onClick = OnClickbtnCloseRank;
		
		Pool.GetComponent<UIEventListener>(btnLastPage).onClick = OnClickbtnLastPage;
		Pool.GetComponent<UIEventListener>(btnNextPage).onClick = OnClickbtnNextPage;
	}
	
	void OnClickbtnCloseRank(GameObject go)
	{
		this.gameObject.SetActive(false);
	}
	void OnClickbtnLastPage(GameObject go)
	{
		if(currentPage>1)
		{
			currentPage--;
			ShowPageRank(currentPage);
		}
	}
	
	void OnClickbtnNextPage(GameObject go)
	{
		if(currentPage<maxpage)
		{
			currentPage++;
			ShowPageRank(currentPage);
		}
	}
	public void RequestRankInfo(int ranktype)
	{
			ActiveGetRankDataReq req = new ActiveGetRankDataReq();
			req.type = ranktype;
			Facade.Instance.SendNotification(ActivityCommand.NAME,req,"ACTIVITY_REQ_RANK_DATA");
	}
	public void UpdateRankView(ActiveGetRankDataResp rankdata)
	{
		curRankData = rankdata;
		currentPage = 1;
		int totaldatacount = curRankData.rank_list.Length;
		// Rounds up: 23 entries give 3 pages, 20 give 2, and an empty list gives 0.
		maxpage = CalMaxPage(totaldatacount,pagelength);
		ShowPageRank(1);
	}
	
	
	int CalMaxPage(int total,int num)
	{
		return Mathf.CeilToInt((float)total/(float)num);
	}
	void ShowPageRank(int page)
	{
		int length = WorkOutPageDataNum(page);
		List<ActiveRankData> datalist = new List<ActiveRankData>(curRankData.rank_list);
		// Page p starts at entry (p-1)*10; with 23 entries, page 3 takes GetRange(20, 3).
		List<ActiveRankData> pagedatalist = datalist.GetRange((page-1)*pagelength,length);
		
		FormatRankInfo(pagedatalist);
		txtPage.text = page.ToString() + "/" + maxpage;
		
	}
	//单页数量
	private int WorkOutPageDataNum(int page)
	{
		int pagenum = pagelength;
		int totaldatanum = curRankData.rank_list.Length;
		// Only a page that runs past the end is short and takes the remainder: page 3 of 23
		// entries takes 23 % 10 = 3. A full last page, such as page 2 of 20, does not run past the
		// end and keeps 10.
		if(page*pagelength > totaldatanum)
		{
			pagenum = totaldatanum%pagelength;
		}
		return pagenum;
	}
	
	private void FormatRankInfo()
	{
		if(myRankData != null)
		{	
			string showtext = string.Empty;
			foreach(RankPlayerPower data in myRankData.lists)
			{
				string rankValueKey = "ACTIVITY_RANK_VALUE_"+myRankData.type.ToString();
                string rankValueText = OTManager.instance.GetOT(rankValueKey, data.power.ToString());
                showtext += OTManager.instance.GetOT("ACTIVITY_RANK_INFO", data.rank.ToString(), data.name, rankValueText) + "\n";
			}
			if(showtext == string.Empty)
			{
                showtext = OTManager.instance.GetOT("ACTIVITY_RANK_VALUE_0");
			}
			txtRankInfo.text = showtext;
		}
	}
	
	private void FormatRankInfo(List<ActiveRankData> rankdatalist)
	{
		string showtext = string.Empty;
		foreach(ActiveRankData data in rankdatalist)
		{
			// The value format key is chosen by rank type, so each ranking type can word its value
			// differently.
			string rankValueKey = "ACTIVITY_RANK_VALUE_"+this.curRankData.type.ToString();
            string rankValueText = OTManager.instance.GetOT(rankValueKey, data.rank_value.ToString());
            showtext += OTManager.instance.GetOT("ACTIVITY_RANK_INFO", data.rank.ToString(), data.playername, rankValueText) + "\n";
		}

		// Reached when the page has no entries, for example page 1 of an empty rank_list, which
		// takes 0 entries.
		if(showtext == string.Empty)
		{
            showtext = OTManager.instance.GetOT("ACTIVITY_RANK_VALUE_0");
		}
		
		txtRankInfo.text = showtext;
	}
	
}
