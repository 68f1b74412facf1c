/*
 * Lists the ranking entries for one activity. SetInfo hides every existing row, then shows and
 * fills one row per entry, cloning the hidden template only when more rows are needed. It also
 * sets the title and the player's own rank, and resets the scroll view's position.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin;
using PrireLin.Managers;
using PureMVC.Patterns;
using System;

public class OpenServiceRank : UIViewBase
{
    [SerializeField]
    public GameObject nItem;

    [SerializeField]
    public UILabel txtmyRank;

    [SerializeField]
    public UILabel bglabel;

    [SerializeField]
    public UIScrollView scrollView;

    /// <summary>
    /// Rows are kept across calls and reused by index; none are destroyed.
    /// </summary>
    List<OpenServiceRankItem> nRankPlayerList = new List<OpenServiceRankItem>();

    void Start()
    {
        nItem.SetActive(false);
    }

    public void SetInfo(NetProtocol.RankInfo[] rankinfo, string rankname, short myrank, bool isGuild = false)
    {
        if (rankinfo != null)
        {
            bglabel.text = rankname;
            // Hiding all rows first means a shorter list leaves no stale rows from an earlier call
            // visible.
            foreach (OpenServiceRankItem item in nRankPlayerList)
            {
                item.gameObject.SetActive(false);
            }
            for (int i = 0; i < rankinfo.Length; i++)
            {
                GameObject go = null;
                OpenServiceRankItem item = null;
                if (i >= nRankPlayerList.Count)
                {
                    Vector3 position = nItem.transform.localPosition;

                    // Rows are placed 60 units apart downward, so row 5 sits at template y - 300.
                    position.y = position.y - 60 * i;

                    go = Instantiate(nItem);
                    item = go.GetComponent<OpenServiceRankItem>();
                    go.transform.parent = nItem.transform.parent;
                    go.transform.localScale = nItem.transform.localScale;

                    go.transform.localPosition = position;
                    nRankPlayerList.Add(item);
                }
                else
                {
                    go = nRankPlayerList[i].gameObject;
                    item = nRankPlayerList[i];
                }
                go.SetActive(true);
                // The guild flag decides whether the row shows the guild name or the player name.
                item.SetInfo(rankinfo[i], isGuild);
            }
            // A rank of 0 means unranked and shows a fixed label instead of a number.
            if (myrank == 0)
            {
                txtmyRank.text = "未上榜";
            }
            else
            {
                txtmyRank.text = myrank.ToString();
            }
            scrollView.ResetPosition();
        }
    }
}
