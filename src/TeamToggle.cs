/*
 * Shows the player's party members in a grid, or, when the player is not in a party, a button that
 * opens the party panel. While enabled, it listens for the party update event and rebuilds the
 * view each time. Up to MAX_PARTY_COUNT member items are cloned lazily from a hidden template and
 * then reused. They are destroyed on disable only after SetIsCleanTeamItemWhenDisable(true) has
 * been called.
 */
using PrireLin.Managers;
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;

public class TeamToggle : MonoBehaviour {
    const int MAX_PARTY_COUNT = 3;

    public UIGrid mGridTeam;
    public UIButton mButtonNoTeam;//没有队伍的时候显示这个按钮
    public TeamInfoItem mTeamInfoItem;//队伍里有成员的时候栖上成员信息之后显示

    bool mIsCleanTeamItemWhenDisable = false;

    bool mIsShowFunctionButton = true;//是否显示 聊天 邀请 剔除按钮
    List<TeamInfoItem> mListTeamItem = new List<TeamInfoItem>();

    public void SetIsShowFunctionButton(bool isShow)
    {
        mIsShowFunctionButton = isShow;
    }

    public void SetIsCleanTeamItemWhenDisable(bool isClean)
    {
        mIsCleanTeamItemWhenDisable = isClean;
    }

    void Awake()
    {
        // The template itself is never shown; only its clones display members.
        mTeamInfoItem.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(mButtonNoTeam).onClick = OnClickNoTeam;
    }

    void OnEnable () {
        // Subscribing here and unsubscribing in OnDisable limits updates to while the object is
        // active. The refresh right after picks up changes made while it was disabled.
        EventManager.instance.AddEventListener(PartyManager.instance, "PARTY_INFO_UDPATE", OnTeamInfoUpdate, false, false);

        OnShowTeam();
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(PartyManager.instance, "PARTY_INFO_UDPATE", OnTeamInfoUpdate);

        if (mIsCleanTeamItemWhenDisable == false)
            return;

        // Destroyed items are also removed from the list, so GetTeamInfoItem creates new clones on
        // the next show.
        ListUtils.ForEach(ref mListTeamItem, (item) => {
            UnityEngine.Object.Destroy(item.gameObject);
        });

        mListTeamItem.Clear();
    }

    void OnTeamInfoUpdate(params object[] args)
    {
        OnShowTeam();
    }

    void OnClickNoTeam(GameObject go)
    {
        UIManager.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel", true, "0", 0, null, 100, false);
        return;
    }

    void OnShowTeam()
    {
        // Every item is hidden first, so slots left over from a larger party do not stay visible.
        ListUtils.ForEach(ref mListTeamItem, (item) => {
            if (item.gameObject.activeInHierarchy == false)
                return;

            item.gameObject.SetActive(false);
        });

        var listMember = PartyManager.instance.GetListMember();
	    
        if(PartyManager.instance.IsInParty() == false)
        {
            mButtonNoTeam.GetComponent<UILabel>().text = PartyManager.instance.IsInParty() == false ? PartyManager.Create : PartyManager.Find;
            mButtonNoTeam.gameObject.SetActive(true);
        }
        else
        {
            mButtonNoTeam.gameObject.SetActive(false);

            // Members fill item slots by their position in the list, and the grid is repositioned
            // once all of them are shown.
            ListUtils.ForEach(ref listMember, (member, i) => {
                SetMemberInfo(i, member);
            });

            mGridTeam.Reposition();
        }
    }

    TeamInfoItem GetTeamInfoItem(int iIndex)
    {
        // All clones are created the first time any item is needed, until the list holds
        // MAX_PARTY_COUNT. Each copies the template's parent, scale and position, starts inactive
        // and is named after its index. iIndex must therefore be below MAX_PARTY_COUNT.
        while (MAX_PARTY_COUNT > mListTeamItem.Count)
        {
            GameObject goItem = null;
            TeamInfoItem item = null;
            Vector3 pos = mTeamInfoItem.transform.localPosition;

            goItem = UnityEngine.GameObject.Instantiate(mTeamInfoItem.gameObject);
            item = goItem.GetComponent<TeamInfoItem>();
            goItem.transform.parent = mTeamInfoItem.transform.parent;
            goItem.transform.localScale = mTeamInfoItem.transform.localScale;
            goItem.transform.localPosition = pos;
            goItem.SetActive(false);
            goItem.name = mListTeamItem.Count.ToString();
            mListTeamItem.Add(item);
        }
    	
        return mListTeamItem[iIndex];
    }

    void SetMemberInfo(int iIndex,PlayerTeamMemberInfo info)
	{
        var item = GetTeamInfoItem(iIndex);
        if (item == null)
            return;

        // mIsShowFunctionButton is read on each call, so SetIsShowFunctionButton affects only
        // items set up afterwards.
        item.SetInfo(info,mIsShowFunctionButton);
        item.gameObject.SetActive(true);
    }
}
