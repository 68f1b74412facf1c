/*
 * One row of the invite list: SetInfo fills it from an InviteData and a remaining cooldown, Reset
 * blanks and hides it, and the invite button sends an invite request for the shown player. While
 * cooling down, the button is disabled and UpdateCd, run each second by InvokeRepeating, counts
 * the label down. The cooldown is also stored in PartyManager by player id, so a rebuilt row
 * resumes it through the cd argument.
 */
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class InvitePlayerInfoBT : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel ProfeLabel;
    public UILabel LevelLabel;

    public UIButton InvitePlayerButton;
    public UILabel InvitePlayerLabel;

    private InviteData _Info;
    private PartyInvitePanel _invitePanel;
    private bool _beenInvite = false;
    private int _cdCount = 30;
    private const int maxTeamMateCount = 3;

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(InvitePlayerButton).onClick = OnClickInvitePlayer;
    }

    public void SetInfo(PartyInvitePanel invitePanel, InviteData info, int cd)
    {
        // Reset stops any countdown left from the player this reused row showed before, and hides
        // the row; it is shown again at the end.
        Reset();
        _invitePanel = invitePanel;
        _Info = info;
        LevelLabel.text = info.Level.ToString();
        NameLabel.text = info.Name;
        // Profession codes 100 and 200 get their own labels, and every other code gets the third
        // label.
        if (info.Pro == 100)
        {
            ProfeLabel.text = "战士";
        }
        else if (info.Pro == 200)
        {
            ProfeLabel.text = "法师";
        }
        else
        {
            ProfeLabel.text = "圣职";
        }
        if (cd != 0)
        {
            _beenInvite = true;
            _cdCount = cd;
            InvitePlayerButton.isEnabled = false;
            InvokeRepeating("UpdateCd", 0, 1);
        }
        else
        {
            _beenInvite = false;
            _cdCount = 30;
            InvitePlayerButton.isEnabled = true;
            InvitePlayerLabel.text = "邀请";
        }
        this.gameObject.SetActive(true);
    }

    public void Reset()
    {
        _Info = null;
        NameLabel.text = string.Empty;
        ProfeLabel.text = string.Empty;
        LevelLabel.text = string.Empty;

        _beenInvite = false;
        _cdCount = 30;
        CancelInvoke("UpdateCd");
        this.gameObject.SetActive(false);
    }

    private void UpdateCd()
    {
        // With _cdCount 30, the label reads 30 at once and 1 after 29 seconds. The tick at 30
        // seconds writes 0, drops the count to -1, and at once restores the invite label and
        // enables the button.
        InvitePlayerLabel.text = _cdCount + " 秒";
        _cdCount--;
        if (_cdCount < 0)
        {
            CancelInvoke("UpdateCd");
            InvitePlayerLabel.text = "邀请";
            InvitePlayerButton.isEnabled = true;
        }
    }

    public void OnClickInvitePlayer(GameObject go)
    {
        // This needs SetInfo to have run, since _Info.Id is read for the request. A player without
        // the group function unlocked only gets the configured open hint.
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(JZFunctionType.Group))
        {
            if (ManagerTemplate<PartyManager>.instance.IsInParty())
            {
                if (!ManagerTemplate<PartyManager>.instance.IsMeLeader())
                {
                    TipsManager.ShowTip("只有队长可以进行邀请");
                    return;
                }
                var req = new PlayerInviteReq();
                req.player_id = _Info.Id;
                ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.INVITE_PLAYER_REQ, req);
                //设置邀请冷却
                InvitePlayerButton.isEnabled = false;
                _cdCount = 30;
                InvokeRepeating("UpdateCd", 0, 1);
                ManagerTemplate<PartyManager>.instance.AddCd(_Info.Id, 30);
            }
            else
            {
                TipsManager.ShowTip("请先创建队伍!");
            }
        }
        else
        {
            var cfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex(JZFunctionType.Group);
            if (cfg != null)
            {
                TipsManager.ShowTip(cfg.openHint);
            }
        }
    }

}
