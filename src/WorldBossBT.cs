/*
 * Shows one ranking row of rank, name and score for three kinds of rank data through overloads of
 * SetInfo. A zero rank, or a null entry for the guild and PK overloads, blanks all three labels,
 * which is how callers show an empty row.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class WorldBossBT : MonoBehaviour
{
    public UILabel nRank;
    public UILabel nName;
    public UILabel nData;

    public void SetInfo(WordBossRankInfo wbr)
    {
        if (wbr.order == 0)
        {
            nName.text = string.Empty;
            nRank.text = string.Empty;
            nData.text = string.Empty;
        }
        else
        {
            nRank.text = wbr.order.ToString();
            nName.text = wbr.nick_name;
            nData.text = wbr.hurt.ToString();
        }
    }

    public void SetInfo(GuildDungeonRankRankPlayer info)
    {
        if (null == info || info.rank == 0)
        {
            nName.text = string.Empty;
            nRank.text = string.Empty;
            nData.text = string.Empty;
        }
        else
        {
            nRank.text = info.rank.ToString();
            nName.text = info.name;
            nData.text = info.score.ToString();
        }
    }

    public void SetInfo(PkKingSimpleRank pkInfo)
    {
        if (null == pkInfo || pkInfo.rank == 0)
        {
            nName.text = string.Empty;
            nRank.text = string.Empty;
            nData.text = string.Empty;
        }
        else
        {
            nRank.text = pkInfo.rank.ToString();
            nName.text = pkInfo.name;
            // PK rows show the point count followed by the kill suffix.
            nData.text = pkInfo.point + "击杀";
        }
    }
}
