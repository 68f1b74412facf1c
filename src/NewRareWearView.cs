/*
 * Shows one god-armor entry at a time from the GodArmorResp held by CrossServiceBattleManager, and
 * left and right buttons step through its item_infos array. For each shown entry, the config is
 * looked up by id and level, stored on the manager as ChoiceRareWear, and passed to
 * RareWearProperty, while RareWearInfo gets the entry itself. refreshPanel must run before the
 * buttons are used, because it stores the response and sets the current and last indexes.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PureMVC.Patterns;
using PrireLin.Managers;

public class NewRareWearView : UIViewBase
{
    public UIButton leftBtn;
    public UIButton rightBtn;
    public RareWearProperty RareWearProperty;
    public RareWearInfo RareWearInfo;

    public GameObject effectGroupObj;
    public GameObject effectObj;
    public TweenPosition tween;
    public bool isCanUp;
    private int maxCfgnum = 0;
    private int curCfgnum = 0;
    private GodArmorResp nRareWearResp;

	public void Awake ()
    {
        Pool.GetComponent<UIEventListener>(leftBtn).onClick = OnClickLeftBtn;
        Pool.GetComponent<UIEventListener>(rightBtn).onClick = OnClickRightBtn;
    }

    public void OnEnable()
    {
        // Pulls the manager's latest response on every enable; a null response leaves the previous
        // view unchanged.
        refreshPanel(ManagerTemplate<CrossServiceBattleManager>.instance.godArmorResp);
    }
    
    void OnClickLeftBtn(GameObject go)
    {
        // Steps only inside the array, so the first entry is a hard stop.
        if ((curCfgnum - 1) >= 0 && (curCfgnum-1) < nRareWearResp.item_infos.Length)
        {
            curCfgnum--;
            SetInfo(nRareWearResp.item_infos[curCfgnum]);
        }
    }

    void OnClickRightBtn(GameObject go)
    {
        if ((curCfgnum + 1) <= maxCfgnum && (curCfgnum + 1) < nRareWearResp.item_infos.Length)
        {
            curCfgnum++;
            SetInfo(nRareWearResp.item_infos[curCfgnum]);
        }
    }

    public void SetInfo(GodArmorInfo info)
    {
        GodEquipData tempCfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByIDandLV(info.id, info.lv);
        ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear = tempCfg;
        RareWearInfo.SetInfo(info);
        RareWearProperty.refreshPanel(tempCfg);
        SetButton();
    }

    public void SetButton()
    {
        // The arrows hide at the ends: with 3 entries, index 0 shows only right and index 2 shows
        // only left.
        rightBtn.gameObject.SetActive(curCfgnum < maxCfgnum);
        leftBtn.gameObject.SetActive(curCfgnum > 0);
    }

    public void refreshPanel(GodArmorResp resp)
    {
        if (resp != null)
        {
            nRareWearResp = resp;
            // Picks the starting entry and sets curCfgnum and maxCfgnum before SetButton reads
            // them.
            var info = NewestWear(nRareWearResp);
            GodEquipData tempCfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByIDandLV(info.id, info.lv);
            ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear = tempCfg;

            RareWearProperty.nRareWearResp = resp;
            RareWearInfo.nRareWearResp = resp;
            RareWearProperty.refreshPanel(tempCfg);
            RareWearInfo.SetInfo(info);
            SetButton();
        }
    }

    GodArmorInfo NewestWear(GodArmorResp resp)
    {
        int i = 0;
        // Keeps the last index whose active_status is 1, or 0 if none is; for example, statuses
        // 1,1,0 give index 1 and maxCfgnum 2.
        for(int j = 0; j < resp.item_infos.Length;j++)
        {
            if (resp.item_infos[j].active_status == 1)
            {
                i = j;
            }
        }
        curCfgnum = i;
        maxCfgnum = resp.item_infos.Length - 1;

        return resp.item_infos[i];

    }
}
