using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using UnityEngine;

/// <summary>
/// The field-boss tab of the exciting-activities panel: one row per boss of the boss search table
/// with its level, refresh time and whether it is alive (asked of the server with
/// OUTDOOR_MAP_BOSS_COUNT_REQ; DungeonsManager refreshes the tab through UpdateData when the
/// reply arrives). Clicking a row selects it; the go button opens the boss's map.
/// </summary>
public class BossSearchView : UIViewBase, IViewDataUpdate
{
    /// <summary>Row template: a label that gets the boss's line.</summary>
    public UILabel nTempRow;
    public UIButton nGoBt;
    public GameObject nSelectObj;
    public float rowSpace = 60f;

    private List<UILabel> mRows = new List<UILabel>();
    private BossSearchData mSelected;

    void Awake()
    {
        if (nGoBt != null)
        {
            Pool.GetComponent<UIEventListener>(nGoBt).onClick = OnClickGo;
        }
    }

    public void setInfo()
    {
        ProtocolManager.instance.SendMessage(NetProtocol.CommandCode.OUTDOOR_MAP_BOSS_COUNT_REQ, null);
        BossSearchDataTbl tbl = ManagerTemplate<DungeonsManager>.instance.nBSDTbl;
        if (tbl == null || tbl.data == null || nTempRow == null)
        {
            return;
        }
        nTempRow.gameObject.SetActive(false);
        for (int i = 0; i < tbl.data.Count; i++)
        {
            if (mRows.Count <= i)
            {
                GameObject go = NGUITools.AddChild(nTempRow.transform.parent.gameObject, nTempRow.gameObject);
                Vector3 pos = nTempRow.transform.localPosition;
                pos.y -= i * rowSpace;
                go.transform.localPosition = pos;
                int index = i;
                Pool.GetComponent<UIEventListener>(go).onClick = row => Select(index);
                mRows.Add(go.GetComponent<UILabel>());
            }
            mRows[i].gameObject.SetActive(true);
        }
        for (int i = tbl.data.Count; i < mRows.Count; i++)
        {
            mRows[i].gameObject.SetActive(false);
        }
        UpdateRows();
        if (tbl.data.Count > 0 && mSelected == null)
        {
            Select(0);
        }
    }

    /// <summary>The boss kill state arrived (DungeonsManager, OutdoorMapBossCountResp).</summary>
    public bool UpdateData(params object[] args)
    {
        UpdateRows();
        return true;
    }

    private void UpdateRows()
    {
        BossSearchDataTbl tbl = ManagerTemplate<DungeonsManager>.instance.nBSDTbl;
        if (tbl == null || tbl.data == null)
        {
            return;
        }
        for (int i = 0; i < tbl.data.Count && i < mRows.Count; i++)
        {
            BossSearchData bsd = tbl.data[i];
            int killTime;
            // isKillBoss is true once the boss is down (none of its kind left in the scene).
            bool alive = !ManagerTemplate<DungeonsManager>.instance.isKillBoss(bsd.sceneId, bsd.bossType, out killTime);
            mRows[i].text = bsd.bossName + "  " + bsd.bossLeve + "  " + bsd.bossTime + "  " + (alive ? "[44fd6c]未击杀" : "[ff0000]已击杀");
        }
    }

    private void Select(int index)
    {
        BossSearchDataTbl tbl = ManagerTemplate<DungeonsManager>.instance.nBSDTbl;
        if (tbl == null || index < 0 || index >= tbl.data.Count)
        {
            return;
        }
        mSelected = tbl.data[index];
        if (nSelectObj != null && index < mRows.Count)
        {
            nSelectObj.transform.localPosition = mRows[index].transform.localPosition;
        }
    }

    private void OnClickGo(GameObject go)
    {
        if (mSelected == null)
        {
            return;
        }
        string strUI;
        string strParam;
        if (!ManagerTemplate<DungeonsManager>.instance.GetUIFunType(mSelected.sceneId, out strUI, out strParam))
        {
            TipsManager.ShowTip(366, new string[] { strParam.Substring(0, 1) });
            return;
        }
        ManagerTemplate<UIManager>.instance.ShowUIPanel(strUI, true, strParam);
    }
}
