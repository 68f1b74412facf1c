/*
 * Lists the guild power ranking. SetInfo hides all existing rows, then reuses or instantiates one
 * GuildPowerActRankInfoItem per ranked guild, spaced 52 units apart, and shows the player's guild
 * rank, or the not-ranked text when it is 0. A null response leaves everything unchanged.
 */
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

public class GuildPowerActRankInfo : MonoBehaviour
{
	public GameObject nItem;
	public UILabel txtmyRank;
	private List<GuildPowerActRankInfoItem> nRankPlayerList = new List<GuildPowerActRankInfoItem>();

	// Use this for initialization
	void Start () 
    {
		nItem.SetActive(false);
	}

	public void SetInfo(TimeActivityGuildPowerRankInfoResp resp)
    {
        if (resp != null)
        {
            // Hiding every row first keeps rows beyond a shorter new list from staying visible.
            foreach(GuildPowerActRankInfoItem item in nRankPlayerList)
            {
                item.gameObject.SetActive(false);
            }
            for (int i = 0; i < resp.rank_guilds.Length; i++)
            {

                GameObject item = null;
                GuildPowerActRankInfoItem item_script = null;
                if (i >= nRankPlayerList.Count)
                {
                    Vector3 pos = nItem.transform.localPosition;
                    // Example: i = 3 places the new row 156 units below the template.
                    pos.y -= 52 * i;
                    item = GameObject.Instantiate(nItem);
                    item_script = item.GetComponent<GuildPowerActRankInfoItem>();
                    item.transform.parent = nItem.transform.parent;
                    item.transform.localScale = nItem.transform.localScale;
                    item.transform.localPosition = pos;
                    nRankPlayerList.Add(item_script);
                }
                else
                {
                    item = nRankPlayerList[i].gameObject;
                    item_script = nRankPlayerList[i];
                }

                item.SetActive(true);
                item_script.SetInfo(resp.rank_guilds[i]);
            }
            // Rank 0 means the player's guild is not on the list.
            if (resp.my_guild_rank==0)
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
