/*
 * Shows one guild row in the join list and lets the player ask to join that guild. SetData stores
 * the GuildInfo, fills the labels and sets the button state from GuildManager's applied lookup.
 * The caller sets the rank separately through SetRank. A click checks the stored member counts,
 * then sends APPLY_ENTER_GUILD through the PureMVC facade, so SetData must run before the first
 * click.
 */
using UnityEngine;
using NetProtocol;
/// <summary>
/// 申请列表的条目
/// </summary>
public class ApplyEnterGuildItem : MonoBehaviour
{

    public UIButton btnApply;
    public UISprite spriteRank;
    public UILabel txtApply;
    public UILabel txtGuildLeader;
    public UILabel txtName;
    public UILabel txtLV;
    public UILabel txtPlayerCount;
    public UILabel txtRank;
    private GuildInfo info;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnApply).onClick = OnClickApply;
    }
    /// <summary>
    /// 申请加入按钮
    /// </summary>
    /// <param name="go"></param>
    void OnClickApply(GameObject go)
    {
        // A full guild such as 30/30 gets a tip instead of a request. At 29/30 the guild id goes
        // out as the notification body, with APPLY_ENTER_GUILD as the notification type.
        if (info.num_cur < info.num_max)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification(GuildCommand.NAME, info.id, GuildNotes.APPLY_ENTER_GUILD);
        }
        else {
            TipsManager.ShowOTTip("guild_apply_full");
        }
    }
    public void SetApplied() {
        btnApply.isEnabled = false;
        txtApply.text = "已申请";
    }
    public void SetReadyApply()
    {
        btnApply.isEnabled = true;
        txtApply.text = "申请";
    }
    public void SetRank(int rank) {
        txtRank.text = rank.ToString();
        if (spriteRank != null) {
            // Ranks 1 to 3 hide the number and show a sprite named PH_TB_ plus the rank, so rank 2
            // uses PH_TB_2. Rank 4 and up shows the plain number. With no sprite assigned, only
            // the label text changes.
            if (rank < 4)
            {
                spriteRank.gameObject.SetActive(true);
                spriteRank.spriteName = "PH_TB_" + rank;
                txtRank.gameObject.SetActive(false);
            }
            else {
                spriteRank.gameObject.SetActive(false);
                txtRank.gameObject.SetActive(true);
            }
        }
    }

    internal void SetData(GuildInfo guildInfo)
    {
        info = guildInfo;
        txtName.text = info.name;
        txtLV.text = info.level.ToString();
        txtPlayerCount.text = info.num_cur + "/" + info.num_max;
        // A count above zero means the player already applied to this guild, so the button is
        // disabled and the label reads as applied.
        if (ManagerTemplate<GuildManager>.instance.GetApplied(info.id) > 0)
        {
            SetApplied();
        }
        else
        {
            SetReadyApply();
        }
        txtGuildLeader.text = info.master_name;
    }
}
