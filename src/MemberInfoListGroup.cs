/*
 * Keeps a reusable set of MemberInfoItem rows in step with GuildManager's MemberInfoList. Start
 * listens for "GET_MEMBER_LIST_COMP" and also draws once right away. Each refresh hides every row,
 * then fills rows by index, and takes a new row from Pool only when the list is longer than any
 * list drawn before. Rows are never released, so when the list shrinks the extra rows simply stay
 * hidden.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class MemberInfoListGroup : MonoBehaviour
{
    public GameObject ListParent;

    private List<MemberInfoItem> ItemViewList = new List<MemberInfoItem>();

    private void Start()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "GET_MEMBER_LIST_COMP", new EventListener(this.OnGetMemberListUpdate), false, false);
        this.OnGetMemberListUpdate(new object[0]);
    }

    private void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_MEMBER_LIST_COMP", new EventListener(this.OnGetMemberListUpdate));
    }

    private void OnGetMemberListUpdate(params object[] args)
    {
        // Reads the manager's list rather than the event arguments, so the Start call with empty
        // arguments works too.
        List<MemberInfo> memberList = ManagerTemplate<GuildManager>.instance.MemberInfoList;
        using (List<MemberInfoItem>.Enumerator enumerator = this.ItemViewList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                MemberInfoItem item = enumerator.Current;
                item.gameObject.SetActive(false);
            }
        }
        for (int j = 0; j < memberList.Count; j++)
        {
            MemberInfoItem memberInfoItem = null;
            if (this.ItemViewList.Count > j)
            {
                memberInfoItem = this.ItemViewList[j];
            }
            else
            {
                memberInfoItem = Pool.Get("UI/Prefab/Guild/MemberItem", this.ListParent.transform).GetComponent<MemberInfoItem>();
                this.ItemViewList.Add(memberInfoItem);
            }
            // Row j is placed at x 87 and y 175 - 60 * j; j = 0 gives 175, j = 3 gives -5.
            memberInfoItem.transform.localPosition = new Vector3(87f, 175 - 60 * j, memberInfoItem.transform.localPosition.z);
            // The row index goes in as the rank, with a fixed page number of 1.
            memberInfoItem.SetData(memberList[j], j, 1);
            memberInfoItem.gameObject.SetActive(true);
        }
    }
}
