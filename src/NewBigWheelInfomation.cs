/*
 * Fills the list of players' wheel results: SetInfo reuses existing rows by index, clones the
 * hidden template for any extra rows, and hides rows beyond the new data length.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;

public class NewBigWheelInfomation : MonoBehaviour 
{
	/// <summary>
	/// 转盘下方展示信息界面
	/// </summary>
	//界面信息物体
	public GameObject nInfoItem;
	//信息生成列表
	public List<NewBigWheelPlayerItem> nPlayerInfoList = new List<NewBigWheelPlayerItem>();
	
	void Start()
	{
		// The template stays hidden; only its clones show data.
		nInfoItem.SetActive(false);
	}
	
	//设置信息
	public void SetInfo(PlayerWheelInfo[] info)
	{
		
		for(int i = 0; i < info.Length; i++)
		{
			GameObject nGoInfo = null;
			NewBigWheelPlayerItem mCont = null;
			if(i >= nPlayerInfoList.Count)
			{
				Vector3 nV3Info = nInfoItem.transform.localPosition;
				// Each new row is placed 74 units lower per index, so row i sits at the template's
				// y minus 74 * i.
				nV3Info.y -= 74 * i;
				nGoInfo = Instantiate(nInfoItem);
				mCont = nGoInfo.GetComponent<NewBigWheelPlayerItem>();
				nGoInfo.transform.parent = nInfoItem.transform.parent;
				nGoInfo.transform.localScale = nInfoItem.transform.localScale;
				nGoInfo.transform.localPosition = nV3Info;
				nPlayerInfoList.Add(mCont);
			}
			else
			{
				nGoInfo = nPlayerInfoList[i].gameObject;
				mCont = nPlayerInfoList[i];
			}
			// Leftover rows from a longer earlier list are hidden after the loop.
			nGoInfo.SetActive(true);
			mCont.SetInfo(info[i]);
		}
		for(int i = info.Length; i < nPlayerInfoList.Count; i++)
			nPlayerInfoList[i].gameObject.SetActive(false);
	}
}
