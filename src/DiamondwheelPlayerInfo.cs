/*
 * Shows the list of wheel winners as rows cloned from a hidden template, with m_info mirroring the
 * entries the rows display. Op 1 replaces the whole list, reusing, destroying or cloning rows to
 * match the reward count; op 2 adds one entry, growing the list up to five rows and then scrolling
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;

/// <summary>
///	占卜中奖信息 set .prefab完成
/// </summary>
public class DiamondwheelPlayerInfo : MonoBehaviour {

	public GameObject nInfoItem;

	List<PlayerWheelItemsInfo> nPlayerInfoList = new List<PlayerWheelItemsInfo>();
	/// <summary>
	/// Vertical spacing between rows; row i sits 61 * i below the template, so row 3 is 183 lower.
	/// </summary>
	private const int SIZE = 61;
	private List<WheelGoldRechargeBest> m_info = new List<WheelGoldRechargeBest>();

	void Start () 
	{
		// The template itself stays hidden; only its clones are shown.
		nInfoItem.SetActive(false);
	}


	public void SetInfo(WheelGoldRechargeBestResp info)
	{		
		if (info.op == 1)
		{			
			m_info.Clear();
			// Rows beyond the number of entries in rewards are removed; the rest are reused first.
			while (nPlayerInfoList.Count > info.rewards.Length)
			{
				int last = nPlayerInfoList.Count - 1;
				nPlayerInfoList[last].gameObject.SetActive(false);
				Destroy(nPlayerInfoList[last].gameObject);
				nPlayerInfoList.RemoveAt(last);
			}
			for (int i = 0; i < nPlayerInfoList.Count; i++)
			{
				nPlayerInfoList[i].gameObject.SetActive(true);
				nPlayerInfoList[i].SetInfo(info.rewards[i]);
				m_info.Add(info.rewards[i]);
			}

			for (int i = nPlayerInfoList.Count; i < info.rewards.Length; i++)
			{
				GameObject go = null;
				PlayerWheelItemsInfo playerInfo = null;
				
				Vector3 pos = nInfoItem.transform.localPosition;
				pos.y -= SIZE * i;

				go = Instantiate(nInfoItem);
				playerInfo = go.transform.GetComponent<PlayerWheelItemsInfo>();
				nPlayerInfoList.Add(playerInfo);

				// Clones share the template's parent and scale so they line up in the same list.
				playerInfo.transform.parent = nInfoItem.transform.parent;
				playerInfo.transform.localScale = nInfoItem.transform.localScale;
				playerInfo.transform.localPosition = pos;

				nPlayerInfoList[i].gameObject.SetActive(true);
				nPlayerInfoList[i].SetInfo(info.rewards[i]);
				m_info.Add(info.rewards[i]);
			}
		}
		else if (info.op == 2)
		{
			// With five or more rows each row takes the next older entry and the last row gets the
			// new one, e.g. a,b,c,d,e plus f shows b,c,d,e,f.
			if (nPlayerInfoList.Count >= 5)
			{
				int i;
				for (i = 0; i < nPlayerInfoList.Count - 1; i++)
				{
					nPlayerInfoList[i].SetInfo(m_info[i + 1]);
				}
				nPlayerInfoList[i].SetInfo(info.rewards[0]);
				m_info.RemoveAt(0);
				m_info.Add(info.rewards[0]);
			}
			else
			{
				int count = nPlayerInfoList.Count;
				GameObject go = null;
				PlayerWheelItemsInfo playerInfo = null;
	
				Vector3 pos = nInfoItem.transform.localPosition;
				pos.y -= SIZE * count;

				go = Instantiate(nInfoItem);
				playerInfo = go.transform.GetComponent<PlayerWheelItemsInfo>();
				nPlayerInfoList.Add(playerInfo);

				playerInfo.transform.parent = nInfoItem.transform.parent;
				playerInfo.transform.localScale = nInfoItem.transform.localScale;
				playerInfo.transform.localPosition = pos;


				nPlayerInfoList[count].gameObject.SetActive(true);
				nPlayerInfoList[count].SetInfo(info.rewards[0]);
				m_info.Add(info.rewards[0]);
			}
		}
	}
	
}
