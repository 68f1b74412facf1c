/*
 * Lists the ranked guilds of a guild rank response in rows cloned from nItem and reuses rows
 * created by earlier calls. Below the list it shows the player's own guild rank.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;

public class GuildRankActRankInfo : MonoBehaviour
{
    public GameObject nItem;
    private List<GuildRankActRankInfoItem> nRankPlayerList = new List<GuildRankActRankInfoItem>();

    public UILabel txtmyRank;

    void Start()
    {
        nItem.SetActive(false);
    }

    public void SetInfo(TimeActivityGuildRankInfoResp resp)
    {
        // A null response leaves the rows and the own-rank label as they were.
        if (resp != null)
        {
            // Every pooled row is hidden first, so rows left from a longer earlier response stay
            // hidden when the new list is shorter.
            foreach (GuildRankActRankInfoItem item in nRankPlayerList)
            {
                item.gameObject.SetActive(false);
            }

            for (int i = 0; i < resp.rank_guilds.Length; i++)
            {
                GameObject go = null;
                GuildRankActRankInfoItem cont = null;
                if (i >= nRankPlayerList.Count)
                {
                    Vector3 BasePos = nItem.transform.localPosition;
                    // Rows step 52 units downward, so index 3 sits 156 below the template.
                    BasePos.y = BasePos.y - 52 * i;
                    go = Instantiate(nItem);
                    cont = go.GetComponent<GuildRankActRankInfoItem>();
                    go.transform.parent = nItem.transform.parent;
                    go.transform.localScale = nItem.transform.localScale;
                    go.transform.localPosition = BasePos;
                    nRankPlayerList.Add(cont);
                }
                else
                {
                    go = nRankPlayerList[i].gameObject;
                    cont = nRankPlayerList[i];
                }
                go.SetActive(true);

                cont.SetInfo(resp.rank_guilds[i]);
            }
            // A rank of 0 means the guild is not on the board, so a text is shown instead of a
            // number.
            if (resp.my_guild_rank == 0)
            {
                txtmyRank.text = "未上榜";
            }
            else
            {
                txtmyRank.text = resp.my_guild_rank.ToString();
            }
        }
    }
}
