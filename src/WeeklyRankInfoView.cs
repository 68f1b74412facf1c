/*
 * Lists weekly ranking entries by reusing cloned rows of a hidden template. SetInfo hides every
 * pooled row, then activates or clones one row per entry and fills it. Leftover rows stay hidden
 * when a shorter list arrives. A null response leaves the rows as they were.
 */
using System.Collections.Generic;
using NetProtocol;
using Config;

public class WeeklyRankInfoView : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject nItem;
	List<WeeklyRankItem> nItemList = new List<WeeklyRankItem>();
	
	void Start()
	{
		nItem.SetActive(false);
	}
	
	public void SetInfo(WeekChargeRankResp resp)
	{
		if(resp != null )
		{
			foreach(var item in nItemList)
			{
				item.gameObject.SetActive(false);
			}
			
			for(int i=0;i< resp.datas.Length;i++)
			{
				UnityEngine.GameObject go = null;
				WeeklyRankItem item = null;
				if(i>= nItemList.Count)
				{
					var pos = nItem.transform.localPosition;
					// Integer spacing of 108/2 = 54 units, so row 3 is placed 162 units below the
					// template.
					pos.y = pos.y-108/2*i;
					go = UnityEngine.Object.Instantiate(nItem);
					item = go.GetComponent<WeeklyRankItem>();
					go.transform.parent = nItem.transform.parent;
					go.transform.localScale = nItem.transform.localScale;
					go.transform.localPosition = pos;
					nItemList.Add(item);
				}
				else
				{
					go = nItemList[i].gameObject;
					item = nItemList[i];
				}
				
				go.SetActive(true);
				item.SetInfo(resp.datas[i]);
			}
		}
		
	}
}
