/*
 * Shows one member card of a PlayerTeam2MemberInfo, or an empty placeholder when the info is null.
 * The card's button is shown only when the local player's team_pos is 1. On another member's card
 * it becomes a kick button, and otherwise a shout button. SetInfo renames the button object to
 * "tr" or "hh", and ClickBT reads that name to send either a PlayerKickTeam2Req or a
 * PlayerTeam2InviteReq.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
using Config;

public class DungeonTeamInfo : MonoBehaviour
{
    public UITexture nTexRole;
    public GameObject nTopRoom;
    public UILabel nName;
    public UILabel nZhanLi;
    public UILabel nDec;
    public UILabel nJob;
    public UIButton nBt;
    public GameObject nNonePeople;
    public GameObject nInfoObject;

    public ClonePrefab nCloneTalk;

    PlayerTeam2MemberInfo mTeamInfo;

    void Start()
    {
        // The click handler is wired once here, and the button's name, set by SetInfo, selects the
        // action.
        Pool.GetComponent<UIEventListener>(nBt).onClick = ClickBT;
    }


    /// <summary>
    /// Indexed directly by info.state, so only states 0 to 2 have text.
    /// </summary>
    string[] mDecState = { "未准备", "[44fd6c]已准备", "[ff0000]已确认" };

    void Update()
    {

    }

    void ClickBT(GameObject go)
    {
        if (go.name == "tr")
        {
            PlayerKickTeam2Req req = new PlayerKickTeam2Req();
            // The kick request targets the member stored by the last SetInfo call.
            req.player_id = mTeamInfo.id;
            ProtocolManager.instance.SendMessage((int)MessageID.ID_PlayerKickTeam2Req, req);
        }
        else if (go.name == "hh")
        {
            PlayerTeam2InviteReq req = new PlayerTeam2InviteReq();
            // The invite request is sent with both text fields empty.
            req.words1 = "";
            req.words2 = "";
            ProtocolManager.instance.SendMessage((int)MessageID.ID_PlayerTeam2InviteReq, req);
        }
    }

    public void SetInfo(PlayerTeam2MemberInfo info)
    {
        mTeamInfo = info;

        nInfoObject.SetActive(info != null);
        nNonePeople.SetActive(info == null);

        if (info != null)
        {
            nBt.gameObject.SetActive(ManagerTemplate<DungeonsManager>.instance.nMyTeamInfo.team_pos == 1);
            // Position 1 marks the team leader, so only a leader looking at a member other than
            // the leader gets the kick action.
            if (info.position != 1 && ManagerTemplate<DungeonsManager>.instance.nMyTeamInfo.team_pos == 1)
            {
                nBt.SetButtonLabel("踢 人");
                nBt.gameObject.name = "tr";
            }
            else
            {
                nBt.SetButtonLabel("喊 话");
                nBt.gameObject.name = "hh";
            }

            // The portrait path adds the career number and then the sex number to the path.
            string resPath = "UI/Texture/Login/HEAD_" + info.career.ToString() + info.sex.ToString();
            Texture tex = Resources.Load(resPath) as Texture;
            nTexRole.mainTexture = tex;

            nTopRoom.SetActive(info.position == 1);
            nName.text = info.name;
            nZhanLi.text = "战力：" + info.combat.ToString();
            nDec.text = mDecState[info.state];
            // The leader's card shows the team's power limit in place of the member's ready state.
            if (info.position == 1)
            {
                nDec.text = "战力限制：" + ManagerTemplate<DungeonsManager>.instance.nMyTeamInfo.team2_info.power.ToString();
            }


            // The job label uses the member's career, so each card shows that member's job.
            switch ((int)info.career)
            {
                // A career value not listed here leaves the job label with whatever text it had
                // before.
                case ConfigGroup.CAREER_WARRIOR:
                    nJob.text = "战士";
                    break;
                case ConfigGroup.CAREER_MAGE:
                    nJob.text = "法师";
                    break;
                case ConfigGroup.CAREER_TAOIST:
                    nJob.text = "圣职";
                    break;
            }
        }
    }
}
