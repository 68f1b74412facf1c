/*
 * Rebuilds the list on every OnEnable, so closing and reopening refreshes it from the table. Rows
 * are cloned from the hidden template and kept in mRows for reuse; rows beyond the table's count
 * are hidden, and the grid is repositioned afterwards.
 */
using System.Collections.Generic;
using Config;
using UnityEngine;

/// <summary>
/// The PK King round rewards (DungeonsManager.pkDataTbl): one row per rank band with its
/// description and rewards; shown by KingOfPkView while the round is matching.
/// </summary>
public class PkKingRewardPanel : MonoBehaviour
{
    /// <summary>Row template; its UILabel gets the band's text.</summary>
    public UILabel nTempRow;
    public UIGrid nGrid;
    public UIButton nCloseBt;

    private List<UILabel> mRows = new List<UILabel>();

    void Start()
    {
        if (nCloseBt != null)
        {
            // Closing only deactivates the panel, so the next activation runs OnEnable again.
            Pool.GetComponent<UIEventListener>(nCloseBt).onClick = go => gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        DataPkKingRewardTbl tbl = ManagerTemplate<DungeonsManager>.instance.pkDataTbl;
        // With no table or template, rows from a previous opening are left as they were.
        if (tbl == null || tbl.data == null || nTempRow == null)
        {
            return;
        }
        nTempRow.gameObject.SetActive(false);
        for (int i = 0; i < tbl.data.Count; i++)
        {
            UILabel row;
            if (i < mRows.Count)
            {
                row = mRows[i];
            }
            else
            {
                // Clones are added under the template's parent, beside the template.
                row = NGUITools.AddChild(nTempRow.transform.parent.gameObject, nTempRow.gameObject).GetComponent<UILabel>();
                mRows.Add(row);
            }
            row.gameObject.SetActive(true);
            row.text = RowText(tbl.data[i]);
        }
        for (int i = tbl.data.Count; i < mRows.Count; i++)
        {
            mRows[i].gameObject.SetActive(false);
        }
        if (nGrid != null)
        {
            nGrid.Reposition();
        }
    }

    private static string RowText(CfgPkKingReward cfg)
    {
        string text = cfg.desc + ":";
        if (cfg.reward != null)
        {
            foreach (TypeNumIsbind reward in cfg.reward)
            {
                Goodscfg goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(reward.type);
                // Each reward adds " name x num"; a type with no goods config shows its number, so
                // desc "Top 10" with type 5 and num 2 gives "Top 10: 5x2".
                text += " " + (goods != null ? goods.goodsName : reward.type.ToString()) + "x" + reward.num;
            }
        }
        return text;
    }
}
