/*
 * Shows the guild ranking a page at a time, reusing a fixed set of row views, with previous and
 * next buttons and a line giving the player's own guild rank. Start hooks up the buttons and reads
 * the ranking list from the guild manager once. It then works out the page count and fills the
 * first page. The click handlers move PageIndex and refill the rows. Each page holds as many
 * entries as there are row views.
 */
using UnityEngine;
using PrireLin.Managers;
using System.Collections.Generic;
using NetProtocol;

public class GuildRankView : MonoBehaviour
{
    public UIButton BtnNext;
    public UIButton BtnPre;
    public UILabel txtPage, txtMyRankInfo;

    public List<RankInfoItem> ItemViewList;
    private List<GuildRankInfo> GuildRankList;
    private float MaxPage;

    /// <summary>
    /// 1-based page number, kept between 1 and MaxPage by the click handlers.
    /// </summary>
    private int PageIndex = 1;


    private void Start()
    {
        Pool.GetComponent<UIEventListener>(BtnNext).onClick = OnClickNext;
        Pool.GetComponent<UIEventListener>(BtnPre).onClick = OnClickPre;
        GuildRankList = ManagerTemplate<GuildManager>.instance.GetGuildRankList();
        // Example: 23 entries with 10 rows gives ceil(2.3) = 3 pages. An empty list gives 0 pages,
        // so the label reads "1/0".
        MaxPage = Mathf.Ceil(GuildRankList.Count * 1.0f / ItemViewList.Count * 1.0f);
        txtPage.text = PageIndex + "/" + MaxPage;
        SetMyRankInfo();
        UpdateRankList();
    }

    private void SetMyRankInfo()
    {
        for (int i = 0; i < GuildRankList.Count; i++)
        {
            GuildRankInfo info = GuildRankList[i];
            if (info.id == ManagerTemplate<GuildManager>.instance.guildInfo.id)
            {
                // The rank shown is the entry's position in the list plus one, not its rank field.
                txtMyRankInfo.text = OTManager.Get("guild_my_cur_rank", new string[] { "[00ff00]" + (i + 1) + "[-]" });
                return;
            }
        }
        txtMyRankInfo.text = OTManager.Get("guild_out_rank", new string[] { });
    }

    private void OnClickPre(GameObject go)
    {
        if (PageIndex == 1)
            return;
        PageIndex--;
        txtPage.text = PageIndex + "/" + MaxPage;
        UpdateRankList();
    }

    private void OnClickNext(GameObject go)
    {
        // PageIndex is compared with the float MaxPage, so when MaxPage is 0 the view stays on
        // page 1.
        if (PageIndex >= MaxPage)
            return;
        PageIndex++;
        txtPage.text = PageIndex + "/" + MaxPage;
        UpdateRankList();
    }

    private void UpdateRankList()
    {



        foreach (RankInfoItem item in ItemViewList)
        {
            item.gameObject.SetActive(false);
        }

        for (int i = 0; i < ItemViewList.Count; i++)
        {
            RankInfoItem item = ItemViewList[i];
            // Example: on page 2 with 10 rows, row 3 shows list entry 13. Rows past the end of the
            // list stay hidden.
            int idx = (PageIndex - 1) * ItemViewList.Count + i;
            if (idx < GuildRankList.Count)
            {
                item.SetData(GuildRankList[idx]);
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }

        }
    }
}
