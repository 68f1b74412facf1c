/*
 * Shows the guild PK ranking overlay. SetInfo hides every pooled row, then activates and fills one
 * row per ranking entry, cloning the hidden template when the pool is too short. It finally shows
 * the player's own rank, or a not-ranked text when that rank is 0. A null argument leaves the
 * overlay unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class BangHuiRankInfo : MonoBehaviour
{
    public GameObject nItem;
    public UILabel txtmyRank;

    List<BangHuiRankInfoItem> nRankPlayerList = new List<BangHuiRankInfoItem>();

    void Start()
    {
        nItem.SetActive(false);
    }

    public void SetInfo(NetProtocol.GuildPkActivityInfo resp)
    {
        if (resp != null)
        {
            // All rows are hidden first, so pooled rows beyond the new entry count stay hidden.
            foreach (BangHuiRankInfoItem item in nRankPlayerList)
            {
                item.gameObject.SetActive(false);
            }
            for (int i = 0; i < resp.rank.Length; i++)
            {
                GameObject go = null;
                BangHuiRankInfoItem item = null;
                if (i >= nRankPlayerList.Count)
                {
                    Vector3 locpos = nItem.transform.localPosition;
                    // Rows step 40 units downward; for example, i = 3 is placed 120 below the
                    // template.
                    locpos.y = locpos.y - 40 * i;
                    go = GameObject.Instantiate(nItem);
                    item = go.GetComponent<BangHuiRankInfoItem>();
                    go.transform.parent = nItem.transform.parent;
                    go.transform.localScale = nItem.transform.localScale;
                    go.transform.localPosition = locpos;
                    nRankPlayerList.Add(item);
                }
                else
                {
                    go = nRankPlayerList[i].gameObject;
                    item = nRankPlayerList[i];
                }

                go.SetActive(true);

                item.SetInfo(resp.rank[i]);
            }
            
            // A my_rank of 0 means the player is not on the list.
            if (resp.my_rank == 0)
            {
                txtmyRank.text = "未上榜";
            }
            else
            {
                txtmyRank.text = resp.my_rank.ToString();
            }
        }

        
    }
}
