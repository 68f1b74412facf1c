/*
 * One row in the team dungeon lobby list. SetInfo must run first: it stores the Team2Info that
 * ClickJoin reads, and it shows the captain, the power requirement and members out of three. Start
 * shades every other row and wires the join button. ClickJoin checks run count, level, team size
 * and power in that order, then sends the join request.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class DTeamDp : MonoBehaviour {

    public UILabel nName = null;
    public UILabel nDec = null;
    public UILabel nTimece = null;
    public UIButton nBt = null;

    public GameObject nMask = null;

    /// <summary>
    /// Static, so the counter is shared by every row and increases once per Start. Nothing here
    /// resets it, so alternation continues across later list openings.
    /// </summary>
    private static int indexEx = 0;

    private Team2Info mTeamInfo;

    // Use this for initialization
    void Start () {

        nMask.SetActive(indexEx++ % 2 == 0);
        Pool.GetComponent<UIEventListener>(nBt).onClick = ClickJoin;
    }

    // Update is called once per frame
    void Update () {

    }

    void ClickJoin(GameObject go)
    {

        int i = ManagerTemplate<DungeonsManager>.instance.getTeamMapTime(mTeamInfo.dungeon);

        TeamBossCfg ret = ManagerTemplate<DungeonsManager>.instance.getTeamBossCfg(mTeamInfo.dungeon);

        // times is the dungeon's daily allowance. With times 3 and 3 runs used, joining is
        // refused.
        if (ret.times <= i)
        {
            TipsManager.ShowTip("你的次数已满，无法加入");
            return;
        }

        if (ret.minLevel > PlayerManager.me.lv)
        {
            TipsManager.ShowTip(4435);//等级不足
            return;
        }

        // The cap of three matches the "/3" shown in SetInfo.
        if (mTeamInfo.member_count >= 3)
        {
            TipsManager.ShowTip("队伍已满，无法加入");
            return;
        }


        // The team's power value is a minimum that the joining player must reach.
        if (mTeamInfo.power > PlayerManager.me.power)
        {
            TipsManager.ShowTip("你的战力无法满足,无法加入");
            return;
        }

        

        PlayerTeam2JoinReq req = new PlayerTeam2JoinReq();
        req.team_id = mTeamInfo.team_id;
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_TEAM2_JOIN_REQ, req);


        // The success tip appears as soon as the request is sent, before any reply.
        TipsManager.ShowTip("成功加入队伍，关闭组队界面不会退出队伍");
    }

    public void SetInfo(Team2Info ti)
    {
        mTeamInfo = ti;
        nName.text = ti.captain_name;
        nDec.text = "战力需求：" + ti.power;
        nTimece.text = ti.member_count + "/" + "3";
    }
}
