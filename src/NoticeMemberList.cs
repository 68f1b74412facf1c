/*
 * Pages the guild member list through a fixed set of NoticeMemberInfoItem rows. OnGetMemberList
 * copies GuildManager's list, sorts it, works out MaxPage from the row count and redraws the
 * current page. The previous and next buttons move PageIndex within 1..MaxPage and redraw. The
 * list refreshes on Start and on every "GET_MEMBER_LIST_COMP", and PageIndex is kept across
 * refreshes.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoticeMemberList : MonoBehaviour
{
    public UIButton BtnNext;

    public UIButton BtnPre;

    public UILabel TxtPage;

    /// <summary>
    /// The number of rows set here is also the page size.
    /// </summary>
    public List<NoticeMemberInfoItem> ItemViewList;

    /// <summary>
    /// Pages are counted from 1.
    /// </summary>
    private int PageIndex = 1;

    private int MaxPage;

    private List<MemberInfo> MemberInfoList;

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(this.BtnNext).onClick = new UIEventListener.VoidDelegate(this.OnClickNext);
        Pool.GetComponent<UIEventListener>(this.BtnPre).onClick = new UIEventListener.VoidDelegate(this.OnClickPre);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_MEMBER_LIST_COMP", new EventListener(this.OnGetMemberList), false, false);
        this.OnGetMemberList(new object[0]);
    }

    private void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_MEMBER_LIST_COMP", new EventListener(this.OnGetMemberList));
    }

    private void OnEnabled()
    {
        this.OnGetMemberList(new object[0]);
    }

    private void OnClickPre(GameObject go)
    {
        if (this.PageIndex == 1)
        {
            return;
        }
        this.PageIndex--;
        this.TxtPage.text = this.PageIndex + "/" + this.MaxPage;
        this.UpdateMemberList();
    }

    private void OnClickNext(GameObject go)
    {
        if (this.PageIndex >= this.MaxPage)
        {
            return;
        }
        this.PageIndex++;
        this.TxtPage.text = this.PageIndex + "/" + this.MaxPage;
        this.UpdateMemberList();
    }

    private void UpdateMemberList()
    {
        using (List<NoticeMemberInfoItem>.Enumerator enumerator = this.ItemViewList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                NoticeMemberInfoItem item = enumerator.Current;
                item.gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < this.ItemViewList.Count; i++)
        {
            NoticeMemberInfoItem itemView = this.ItemViewList[i];
            // Page p starts at (p - 1) * rows; with 5 rows, page 2 shows entries 5 to 9, and slots
            // past the end of the list stay hidden.
            int infoIndex = (this.PageIndex - 1) * this.ItemViewList.Count + i;
            if (infoIndex < this.MemberInfoList.Count)
            {
                itemView.SetData(this.MemberInfoList[infoIndex]);
                itemView.gameObject.SetActive(true);
            }
            else
            {
                itemView.gameObject.SetActive(false);
            }
        }
    }

    private void OnGetMemberList(params object[] args)
    {
        List<MemberInfo> li = ManagerTemplate<GuildManager>.instance.MemberInfoList;
        // Sorting a copy leaves the manager's list in its original order.
        this.MemberInfoList = new List<MemberInfo>(li);
        this.MemberInfoList.Sort((MemberInfo sp1, MemberInfo sp2) =>
		{
			// Descending by status * 100000000000 + donate + level, so status decides first while
			// donate + level stays below that factor; e.g. status 1 with donate 50 and level 30
			// scores 100000000080 and sorts ahead of status 0 with donate 9000.
			long order1 = sp1.status * 100000000000L + sp1.donate + sp1.level;
			long order2 = sp2.status * 100000000000L + sp2.donate + sp2.level;
			if (order1 > order2)
			{
				return -1;
			}
			if (order1 < order2)
			{
				return 1;
			}
			return 0;
		});
        // Rounds up: 12 members over 5 rows gives 3 pages, and an empty list gives 0.
        this.MaxPage = (int)Mathf.Ceil(this.MemberInfoList.Count * 1f / this.ItemViewList.Count * 1f);
        this.TxtPage.text = this.PageIndex + "/" + this.MaxPage;
        this.UpdateMemberList();
    }
}
