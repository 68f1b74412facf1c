/*
 * Shows one nearby player's name, level and career in a row, with a button that either invites
 * them to the local party or applies to join their team. setInfo decides whether the button can be
 * clicked. The click path checks a function unlock, sends the request notification through PureMVC
 * and closes the player interaction panel.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using PrireLin;

/// <summary>
/// 组队邀请结点
/// </summary>
public class Party_NearPlayerInfoBT : MonoBehaviour
{
    public UILabel NameUI;
    public UILabel ProfeUI;
    public UILabel LevelUI;
    public UIButton btnMakeTeam;
    public TeamMemberInfo mCurNearPlayerInfo;
    public GameObject backMap;
    public bool isShow = false;
    public PartyInvitePanel parentPanel;
    /// <summary>
    /// Team size at which a team counts as full.
    /// </summary>
    const int maxTeamMateCount = 3;

    public Color CAMP_ONE_COLOR;
    public Color CAMP_TWO_COLOR;

    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnMakeTeam).onClick = OnClickbtnMakeTeam;
    }


    public void setInfo(TeamMemberInfo info)
    {
        mCurNearPlayerInfo = info;
        LevelUI.text = info.level.ToString();
        NameUI.text = info.name;
        btnMakeTeam.gameObject.SetActive(true);
        // The button is disabled when the target's team is full or the target already has a team.
        // The check below can enable it again.
        if ((info.team_num == maxTeamMateCount || info.team_id > 0))
        {
            btnMakeTeam.isEnabled = false;
        }
        else
        {
            btnMakeTeam.isEnabled = true;
        }
        // Overrides the rule above: when the local player has no team, any target whose team is
        // not full stays clickable. Example: target team_id 9 with team_num 2 and local team_id 0
        // gives an enabled button.
        if (PlayerManager.me.team_id == 0 && info.team_num < maxTeamMateCount)
        {
            btnMakeTeam.isEnabled = true;
        }
        // Careers other than warrior and mage all show the third label.
        if (info.career == ConfigGroup.CAREER_WARRIOR)
        {
            ProfeUI.text = "战士";
        }
        else if (info.career == ConfigGroup.CAREER_MAGE)
        {
            ProfeUI.text = "法师";
        }
        else
        {
            ProfeUI.text = "圣职";
        }
    }

    public void OnClickbtnMakeTeam(GameObject go)
    {
        // Function 30 must be unlocked. Otherwise its configured open hint is shown, if that
        // config exists.
        if(ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(30))
        {
            if (mCurNearPlayerInfo != null)
            {
                // A target without a team gets an invite, sent only while the local party is not
                // full. A target with a team gets an application to that team.
                if (mCurNearPlayerInfo.team_id == 0)
                {
                    if (!ManagerTemplate<PartyManager>.instance.IsPartyFull())
                    {
                        PlayerInviteReq inviteReq = new PlayerInviteReq();
                        inviteReq.player_id = mCurNearPlayerInfo.id;
                        PureMVC.Patterns.Facade.Instance.SendNotification(PartyCommand.NAME, inviteReq, "PARTY_INVITE_TARGET");
                        TipsManager.ShowTip(3564);
                        //邀请成功后设置为不可点击状态
                        btnMakeTeam.isEnabled = false;
                    }
                    else
                    {
                        TipsManager.ShowTip(262);
                    }
                }
                else
                {
                    PlayerPetitionReq petitionReq = new PlayerPetitionReq();
                    petitionReq.team_id = mCurNearPlayerInfo.team_id;
                    PureMVC.Patterns.Facade.Instance.SendNotification(PartyCommand.NAME, petitionReq, "PARTY_APPLY_TEAM");
                    TipsManager.ShowTip(3564);
                    //邀请成功后设置为不可点击状态
                    btnMakeTeam.isEnabled = false;
                }
                // Closes the interaction panel after either request, and also after the party-full
                // tip.
                OnClickbtnClose(null);
            }
        }
        else
        {
            FuncCfg _funcCfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex(30);
            if (_funcCfg != null)
            {
                TipsManager.ShowTip(_funcCfg.openHint);
            }
        }
    }

    //关闭交互界面
    void OnClickbtnClose(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/PlayerInteraction/PlayerInteractionPanel", true);
    }
}
