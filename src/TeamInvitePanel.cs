/*
 * Shows friends in a popup panel and reuses cloned row objects across calls. Awake wires the close
 * button and the mask to close the panel through the UI manager. SetInfo activates the panel and
 * fills the grid, or shows a tip when the list is empty.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using NetProtocol;

public class TeamInvitePanel : Panel
{
    public UILabel noFriendTips;
    public UIGrid friendList;
    public FriendItem item;
    /// <summary>
    /// Clones of the item template, kept across SetInfo calls so rows are reused rather than cloned
    /// again.
    /// </summary>
    private List<FriendItem> itemList = new List<FriendItem>();

    public UIButton closeBtn;
    public UIButton mask;

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick = _OnClickCloseBtn;
        Pool.GetComponent<UIEventListener>(mask).onClick = _OnClickCloseBtn;
    }

    void _OnClickCloseBtn(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
    }

    public void SetInfo(List<FriendInfo> tempList)
    {
        this.gameObject.SetActive(true);

        if (tempList.Count != 0)
        {
            this.noFriendTips.gameObject.SetActive(false);
            this.friendList.gameObject.SetActive(true);

            this.item.gameObject.SetActive(false);
            // Hide every pooled row first so rows past the new list's end stay hidden: 5 pooled
            // rows and 3 friends leave rows 3 and 4 inactive.
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < tempList.Count; i++)
            {
                if (i < itemList.Count)
                {
                    itemList[i].SetInfo(tempList[i]);
                    itemList[i].gameObject.SetActive(true);
                }
                else
                {
                    // Clone the template only when the pool has fewer rows than friends.
                    GameObject childTemp = NGUITools.AddChild(friendList.gameObject, item.gameObject);
                    childTemp.transform.parent = friendList.transform;
                    childTemp.transform.localPosition = Vector3.zero;
                    childTemp.transform.localScale = Vector3.one;
                    childTemp.gameObject.SetActive(true);

                    FriendItem temp = childTemp.GetComponent<FriendItem>();
                    itemList.Add(temp);

                    temp.SetInfo(tempList[i]);
                }
            }

            // Lay the grid out again after rows changed.
            friendList.Reposition();
        }
        else
        {
            this.noFriendTips.gameObject.SetActive(true);
            this.friendList.gameObject.SetActive(false);
        }
    }
}
