/*
 * Spreads a team's member list over a fixed leader slot and a list of member slots, then asks
 * PartyManager for each member's detailed info. RefreshMemberList sets the basic data.
 * UpdateMembersInfo later matches detailed responses to slots by player id, so it depends on
 * RefreshMemberList having filled memberInfo first.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class MemberList : MonoBehaviour {
    public Member Leader;//队长数据
    public List<Member> Members;

    private List<PlayerTeamMemberInfo> memberList = new List<PlayerTeamMemberInfo>(); 

    public void RefreshMemberList(List<PlayerTeamMemberInfo> memberinfo)
    {
        if (memberinfo == null)
        {
            this.ClearPartyInfo();
            return;
        }
        memberList.Clear();
        // Entries whose position is neither Leader nor Member are ignored.
        ListUtils.ForEach(ref memberinfo, member =>
            {
                switch (member.position)
                {
                    case (int)Member.MemberPlace.Leader:
                        Leader.UpdateInfo(member);
                        break;
                    case (int)Member.MemberPlace.Member:
                        memberList.Add(member);
                        break;
                }
            });

        int lastLength = memberList.Count;
        // Example: two members and four slots fill slots 0 and 1, and the next loop empties slots
        // 2 and 3.
        for (int i = 0; i < memberList.Count; ++i)
        {
            Members[i].UpdateInfo(memberList[i]);
        }
        for (int i = lastLength; i < Members.Count; ++i)
        {
            Members[i].UpdateInfo(null);
        }
        ManagerTemplate<PartyManager>.instance.ReqGetMemberInfo();
    }

    public void ClearPartyInfo()
    {
        Leader.DepthClear();
        ListUtils.ForEach(ref Members, m => m.DepthClear());
        memberList.Clear();
    }

    public void UpdateMembersInfo(List<PlayerGetOtherPlayerInfoResp> _membersInfoList)
    {
        if (_membersInfoList == null)
        {
            return;
        }

        // The leader's response is found by the id stored in Leader.memberInfo.
        var info = _membersInfoList.Find(e => e.player_info.id == Leader.memberInfo.id);
        if (info != null)
        {
            Leader.UpdateMemberInfo(info);
        }
        ListUtils.ForEach(ref Members,
            m =>
            {
                // Empty slots are skipped. A slot with no matching response keeps whatever detail
                // it showed before.
                if (m.memberInfo == null)
                {
                    return;
                }
                PlayerGetOtherPlayerInfoResp minfo = _membersInfoList.Find(e => e.player_info.id == m.memberInfo.id);

                if (minfo == null)
                {
                    return;
                }
                m.UpdateMemberInfo(minfo);            //刷新队伍信息
            }
            );
    }
}
