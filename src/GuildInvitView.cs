/*
 * Pages through pending guild applicants; the number of rows in ItemViewList sets how many are
 * shown per page. The applicant snapshot is rebuilt from appliedPlayerDict at Start and on each
 * GET_APPLIED_PLAYER_LIST_COMP event, and each rebuild recomputes the page count. OnDestroy
 * unsubscribes. Prev and Next keep PageIndex between 1 and MaxPage and redraw the rows.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;


public class GuildInvitView : MonoBehaviour
{
    public UIButton BtnNext;
    public UIButton BtnPre;
    public UILabel TxtPage;
    public List<ApplyManagerItem> ItemViewList;
    private int MaxPage;
    private int PageIndex = 1;
    private List<InvoterInfo> MemberInfoList;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(BtnNext).onClick = OnClickNext;
        Pool.GetComponent<UIEventListener>(BtnPre).onClick = OnClickPre;
        EventManager.instance.AddEventListener(EventManager.instance, "GET_APPLIED_PLAYER_LIST_COMP", OnGetMemberList);
        OnGetMemberList();
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_APPLIED_PLAYER_LIST_COMP", OnGetMemberList);
    }

    void OnEnabled()
    {
        OnGetMemberList();
    }
    void OnClickPre(GameObject go)
    {
        // Page numbers start at 1.
        if (PageIndex == 1)
            return;
        PageIndex--;
        TxtPage.text = PageIndex + "/" + MaxPage;
        UpdateMemberList();
    }

    void OnClickNext(GameObject go)
    {
        if (PageIndex >= MaxPage)
            return;
        PageIndex++;
        TxtPage.text = PageIndex + "/" + MaxPage;
        UpdateMemberList();
    }

    void UpdateMemberList()
    {
        if (MemberInfoList == null)
            return;

        foreach (ApplyManagerItem item in ItemViewList)
        {
            item.gameObject.SetActive(false);
        }
        for (int i = 0; i < ItemViewList.Count; i++)
        {
            ApplyManagerItem item = ItemViewList[i];
            // With 5 rows on page 2, row i shows applicant 5 + i; rows past the end of the list
            // stay hidden.
            int index = (PageIndex - 1) * ItemViewList.Count + i;
            if (index < MemberInfoList.Count)
            {
                item.SetData(MemberInfoList[index]);
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }


    }


    void OnGetMemberList(params object[] args)
    {
        // Takes a fresh copy of the dictionary values, so the pages reflect the dictionary only as
        // of the latest event.
        MemberInfoList = new List<InvoterInfo>(ManagerTemplate<GuildManager>.instance.appliedPlayerDict.Values);
        // Ceiling division: 11 applicants over 5 rows gives 3 pages, and an empty list gives 0,
        // shown as 1/0.
        MaxPage = Mathf.CeilToInt(MemberInfoList.Count * 1.0f / ItemViewList.Count * 1.0f);
        TxtPage.text = PageIndex + "/" + MaxPage;
        UpdateMemberList();
    }

}
