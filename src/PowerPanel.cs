using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "become stronger" panel (UI/Prefab/Reward/PowerPanel): on opening it asks the server for the
/// player's power per part (13006); when the reply arrives RewardManager has it build one row per
/// part, naming the part (ot.txt POWER_PART_id) and its power (CreatePowBt).
/// </summary>
public class PowerPanel : Panel
{
    public const int WYBQ_CODE = 13006;

    /// <summary>Row template: a label that gets one part's power.</summary>
    public UILabel nTempBt;
    public UIGrid nGrid;

    private List<UILabel> mRows = new List<UILabel>();

    protected override void _Init()
    {
        PrireLin.Managers.ProtocolManager.instance.SendMessage(WYBQ_CODE, new NetProtocol.PlayerWybqReq());
    }

    public void CreatePowBt()
    {
        NetProtocol.PlayerWybqResp resp = ManagerTemplate<RewardManager>.instance.nPlayerWybqResp;
        if (resp == null || resp.powers == null || nTempBt == null)
        {
            return;
        }
        nTempBt.gameObject.SetActive(false);
        for (int i = 0; i < resp.powers.Length; i++)
        {
            if (mRows.Count <= i)
            {
                mRows.Add(NGUITools.AddChild(nTempBt.transform.parent.gameObject, nTempBt.gameObject).GetComponent<UILabel>());
            }
            UILabel row = mRows[i];
            row.gameObject.SetActive(true);
            row.gameObject.name = resp.powers[i].id.ToString();
            row.text = PrireLin.Managers.OTManager.Get("POWER_PART_" + resp.powers[i].id, resp.powers[i].power.ToString());
        }
        for (int i = resp.powers.Length; i < mRows.Count; i++)
        {
            mRows[i].gameObject.SetActive(false);
        }
        if (nGrid != null)
        {
            nGrid.Reposition();
        }
    }
}
