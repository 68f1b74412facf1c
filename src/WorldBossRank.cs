/*
 * Builds a small ranking panel for four modes: PK king kills, cross-server battle kills, guild
 * boss and world boss damage. Each Create method first hides pooled rows beyond the new data. It
 * clones the hidden template row for positions not yet made, stacking clones 35 units apart, and
 * fills up to three or four rows. It then fills the separate row for the local player. The roll
 * button toggles the panel tween and flips the button's target.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class WorldBossRank : MonoBehaviour
{
    public UIButton btnRoll;
    public UIPlayTween tweener;
    public WorldBossBT nTempBt;
    public WorldBossBT nMyTempBt;
    /// <summary>
    /// Pool of cloned rows indexed by rank position. It only grows, and row i sits i*35 below the
    /// template, so switching modes reuses the same rows.
    /// </summary>
    List<WorldBossBT> nWorldList = new List<WorldBossBT>();

    /// <summary>
    /// True after the forward tween has been played.
    /// </summary>
    private bool IsHide = false;

    void Awake()
    {
        btnRoll.GetComponent<UIEventListener>().onClick = OnClickRoll;
    }
    void OnClickRoll(GameObject go)
    {
        if (!IsHide)
        {
            this.IsHide = true;
            tweener.Play(true);
            // The target's Y rotation is 180 after rolling forward and 0 after rolling back.
            btnRoll.tweenTarget.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            this.IsHide = false;
            base.GetComponent<UIPlayTween>().Play(false);
            btnRoll.tweenTarget.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    public void CreatePKKingKillRankInfo()
    {
        nTempBt.gameObject.SetActive(false);
        // Rows beyond the new data length, or every row when there is no response, are hidden
        // before refilling.
        for (int i = 0; i < nWorldList.Count; i++)
        {
            if (DungeonsManager.instance.pkRankInfoResp == null ||
               DungeonsManager.instance.pkRankInfoResp.rank.Length <= i)
            {
                nWorldList[i].gameObject.SetActive(false);
            }
        }

        if (DungeonsManager.instance.pkRankInfoResp == null)
        {
            // With no response, the player's row gets a freshly constructed record instead of list
            // data.
            nMyTempBt.SetInfo(new PkKingSimpleRank());
            return;
        }

        // At most four entries are taken. The local player's entry is skipped when ranked below
        // third; it still appears in the dedicated row.
        for (int i = 0; i < DungeonsManager.instance.pkRankInfoResp.rank.Length && i < 4; i++)
        {
            PkKingSimpleRank pkInfo = DungeonsManager.instance.pkRankInfoResp.rank[i];
            if (pkInfo.id == PlayerManager.me.id && pkInfo.rank > 3)
            {
                continue;
            }
            Vector3 pos = nTempBt.gameObject.transform.localPosition;
            // A clone is made only for positions beyond the pool; the third row (i = 2) is placed
            // 70 units below the template.
            if (nWorldList.Count <= i)
            {
                pos.y = pos.y - i * 35;
                GameObject go = GameObject.Instantiate(nTempBt.gameObject);
                go.transform.parent = nTempBt.gameObject.transform.parent;
                go.transform.localPosition = pos;
                go.transform.localScale = nTempBt.gameObject.transform.localScale;
                nWorldList.Add(go.GetComponent<WorldBossBT>());
            }
            nWorldList[i].gameObject.SetActive(true);
            nWorldList[i].SetInfo(pkInfo);
        }
        // Searches the whole list for the local player. When absent, the hint reads not yet on the
        // list and the row receives null, which blanks it.
        PkKingSimpleRank pkMe = System.Array.Find(DungeonsManager.instance.pkRankInfoResp.rank, delegate(PkKingSimpleRank e)
        {
            return e.id == PlayerManager.me.id;
        });
        nMyTempBt.SetInfo(pkMe);
        LevelLimitHint.text = pkMe != null ? string.Empty : ColorConst.colorStringA + "暂未上榜";
    }

    /// <summary>
    /// Same flow as the PK version over the cross-server response, including the four-entry cap and
    /// the skip of a local player ranked below third.
    /// </summary>
    public void CreateCrossBattleKillRankInfo()
    {
        nTempBt.gameObject.SetActive(false);
        for (int i = 0; i < nWorldList.Count; i++)
        {
            if (CrossServiceBattleManager.instance.crossFightRankResp == null ||
               CrossServiceBattleManager.instance.crossFightRankResp.rank.Length <= i)
            {
                nWorldList[i].gameObject.SetActive(false);
            }
        }

        if (CrossServiceBattleManager.instance.crossFightRankResp == null)
        {
            nMyTempBt.SetInfo(new PkKingSimpleRank());
            return;
        }

        for (int i = 0; i < CrossServiceBattleManager.instance.crossFightRankResp.rank.Length && i < 4; i++)
        {
            PkKingSimpleRank rankInfo = CrossServiceBattleManager.instance.crossFightRankResp.rank[i];
            if (rankInfo.id == PlayerManager.me.id && rankInfo.rank > 3)
            {
                continue;
            }
            Vector3 pos = nTempBt.gameObject.transform.localPosition;
            if (nWorldList.Count <= i)
            {
                pos.y = pos.y - i * 35;
                GameObject go = GameObject.Instantiate(nTempBt.gameObject);
                go.transform.parent = nTempBt.gameObject.transform.parent;
                go.transform.localPosition = pos;
                go.transform.localScale = nTempBt.gameObject.transform.localScale;
                nWorldList.Add(go.GetComponent<WorldBossBT>());
            }
            nWorldList[i].gameObject.SetActive(true);
            nWorldList[i].SetInfo(rankInfo);
        }
        PkKingSimpleRank pkMe = System.Array.Find(CrossServiceBattleManager.instance.crossFightRankResp.rank, delegate(PkKingSimpleRank e)
        {
            return e.id == PlayerManager.me.id;
        });
        nMyTempBt.SetInfo(pkMe);
        LevelLimitHint.text = pkMe != null ? string.Empty : ColorConst.colorStringA + "暂未上榜";
    }

    public void CreateGuildBossRankInfo()
    {
        nTempBt.gameObject.SetActive(false);
        for (int i = 0; i < nWorldList.Count; i++)
        {
            if (GuildManager.instance.guildDungeonRankResp == null ||
               GuildManager.instance.guildDungeonRankResp.rank_players.Length <= i)
            {
                nWorldList[i].gameObject.SetActive(false);
            }
        }

        if (GuildManager.instance.guildDungeonRankResp == null)
        {
            return;
        }

        // Guild rows stop at three and do not skip the local player. When there is no response,
        // the method returns without touching the player's row or the hint.
        for (int i = 0; i < GuildManager.instance.guildDungeonRankResp.rank_players.Length && i < 3; i++)
        {
            Vector3 pos = nTempBt.gameObject.transform.localPosition;
            if (nWorldList.Count <= i)
            {
                pos.y = pos.y - i * 35;
                GameObject go = GameObject.Instantiate(nTempBt.gameObject);
                go.transform.parent = nTempBt.gameObject.transform.parent;
                go.transform.localPosition = pos;
                go.transform.localScale = nTempBt.gameObject.transform.localScale;
                nWorldList.Add(go.GetComponent<WorldBossBT>());
            }
            nWorldList[i].gameObject.SetActive(true);
            nWorldList[i].SetInfo(GuildManager.instance.guildDungeonRankResp.rank_players[i]);
        }
        // A player missing from the list gives null, which SetInfo blanks.
        nMyTempBt.SetInfo(System.Array.Find(GuildManager.instance.guildDungeonRankResp.rank_players, delegate(GuildDungeonRankRankPlayer e)
        { 
            return e.player_id == PlayerManager.me.id; 
        }));
    }

    /// <summary>
    /// World boss damage ranking from the dungeons manager's nWBRR, up to three rows. The player's
    /// row comes from rank_me rather than from a search.
    /// </summary>
    public void CreateItem()
    {
        WorldBossRankResp nWBRR = DungeonsManager.instance.nWBRR;
        for (int i = 0; i < nWorldList.Count; i++)
        {
            if (nWBRR == null ||
               nWBRR.rank_list.Length <= i)
            {
                nWorldList[i].gameObject.SetActive(false);
            }
        }
        nTempBt.gameObject.SetActive(false);

        if (nWBRR == null)
        {
            return;
        }

        for (int i = 0; i < nWBRR.rank_list.Length && i < 3; i++)
        {
            Vector3 pos = nTempBt.gameObject.transform.localPosition;
            if (nWorldList.Count <= i)
            {
                pos.y = pos.y - i * 35;
                GameObject go = GameObject.Instantiate(nTempBt.gameObject);
                go.transform.parent = nTempBt.gameObject.transform.parent;
                go.transform.localPosition = pos;
                go.transform.localScale = nTempBt.gameObject.transform.localScale;
                nWorldList.Add(go.GetComponent<WorldBossBT>());
            }
            nWorldList[i].gameObject.SetActive(true);
            nWorldList[i].SetInfo(nWBRR.rank_list[i]);
        }
        // Hides the player's row and builds a level-shortfall hint from lvLimit; lvLimit 40 shows
        // 40 between the level-too-low and no-reward texts.
        if (IsHideMeInfo)
        {
            nMyTempBt.gameObject.SetActive(false);
            LevelLimitHint.text = ColorConst.colorStringA + "等级不足[-]" + ColorConst.colorString06 + lvLimit + "[-]"
                                  + ColorConst.colorStringA + "级,暂无奖励";
        }
        else
        {
            LevelLimitHint.text = string.Empty;
            nMyTempBt.SetInfo(nWBRR.rank_me);
        }
    }
    public UILabel LevelLimitHint;
    /// <summary>
    /// Read by CreateItem, so callers set these before calling it.
    /// </summary>
    public bool IsHideMeInfo = false;
    public int lvLimit = 0;
}
