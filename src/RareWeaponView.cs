/*
 * Shows one entry at a time from the god_weapons list of the manager's weapon info response and
 * lets the arrow buttons step through the list. UpdatePanel stores the response and picks the
 * starting entry with GetCorrentResp. SetInfo looks up the entry's configs and passes them to the
 * info and property panels. A level-up effect plays when the same weapon is shown again at a new
 * level. curCfgnum is the shared cursor that GetCorrentResp, SetInfo and both click handlers use.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class RareWeaponView : UIViewBase
{
    public UIButton nLeftBt;
    public UIButton nRightBt;
    public RareWeaponProperty nRareProperty;
    public RareWeaponInfo nRareInfo;
    public GameObject nEffectGroupObj;

    public GameObject EffectObj;
    public TweenPosition nTween;
    
    /// <summary>
    /// Kept so the arrow handlers can reach the other entries.
    /// </summary>
    private NetProtocol.GodWeaponInfoResp mGodWeaponInfoResp;

    private Config.ActiveGodWeaponDataCfg _activecfg;
    private Config.PraticeGodWeaponDataCfg _praticecfg;

    /// <summary>
    /// Highest valid index and current index into god_weapons.
    /// </summary>
    private int maxCfgnum;
    private int curCfgnum;

    /// <summary>
    /// Weapon id and combined level last shown, starting at -1 so the first display never plays the
    /// effect.
    /// </summary>
    private int effect_id = -1;
    private int effect_lv = -1;

    private bool isFristLoad = true;
    public void UpdatePanel(NetProtocol.GodWeaponInfoResp resp)
    {
        if (resp == null || resp.god_weapons == null || resp.god_weapons.Length == 0)
        {
            return;
        }
        
        mGodWeaponInfoResp = resp;
        // With 3 weapons, maxCfgnum is 2.
        maxCfgnum = resp.god_weapons.Length - 1;
        NetProtocol.GodWeaponInfo infoResp = GetCorrentResp(resp);
        if (infoResp != null)
        {
            SetInfo(infoResp);
        }
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nLeftBt).onClick = ClickLeftBt;
        Pool.GetComponent<UIEventListener>(nRightBt).onClick = ClickRightBt;
    }

    void OnEnable()
    {
        // Runs on every enable, so reopening the panel returns the cursor to the first unfinished
        // weapon.
        UpdatePanel(ManagerTemplate<CrossServiceBattleManager>.instance.godWeaponInfoResp);
    }

    /// <summary>
    /// Starts at the last entry and moves to the first one whose combined level is below its
    /// practice config's maxLv. If all entries are maxed or have no config, the last entry is
    /// shown.
    /// </summary>
    NetProtocol.GodWeaponInfo GetCorrentResp(NetProtocol.GodWeaponInfoResp resp)
    {
        NetProtocol.GodWeaponInfo[] tempRespArr = resp.god_weapons;
        int len = tempRespArr.Length; 
        curCfgnum = len -1;
        for (int i = 0; i < len; ++i)
        {
            NetProtocol.GodWeaponInfo temp = tempRespArr[i];
            // Combined level: stage 2, lv 3 gives 23.
            int lv = temp.lv + temp.stage * 10;
            Config.PraticeGodWeaponDataCfg tempPra = ManagerTemplate<CrossServiceBattleManager>.instance.GetPraticeRareWeaponCfg(temp.cfg_id, lv);
            if (tempPra != null && lv < tempPra.maxLv)
            {
                curCfgnum = i;
                break;
            }
        }
        
        return tempRespArr[curCfgnum];
    }

    void SetInfo(GodWeaponInfo resp)
    {
        _activecfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetActiveRareWeaponCfg(resp.cfg_id);
        int lv = resp.lv + resp.stage * 10;
        
        // Plays only when the same weapon id is shown again with a different level, as after
        // training. Switching weapons with the arrows changes the id, so no effect plays.
        if (effect_id != -1 && effect_lv != -1 && effect_id == resp.cfg_id && effect_lv != lv)
        {
            // The clone copies the template's parent, local position and scale so it appears where
            // the template sits.
            GameObject obj = Instantiate(EffectObj);
            obj.transform.parent = EffectObj.transform.parent;
            obj.transform.localPosition = EffectObj.transform.localPosition;
            obj.transform.localScale = EffectObj.transform.localScale;
            obj.SetActive(true);
            obj.GetComponent<RareEffectDestroy>().SetGo();
        }
        effect_id = resp.cfg_id;
        effect_lv = lv;
        _praticecfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetPraticeRareWeaponCfg(resp.cfg_id, lv);
        if (_activecfg != null && _praticecfg != null)
        {
            int nextPower = resp.power;
            nEffectGroupObj.SetActive(resp.state == 1);
            ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWeaponPra = _praticecfg;
            nRareInfo.SetInfo(resp, _activecfg, _praticecfg);
            nRareProperty.SetInfo(resp, _activecfg, _praticecfg, mGodWeaponInfoResp, nextPower);
            // Arrows appear only where a neighbour exists: at index 0 the left one is hidden, and
            // at maxCfgnum the right one.
            nRightBt.gameObject.SetActive(curCfgnum < maxCfgnum);
            nLeftBt.gameObject.SetActive(curCfgnum > 0);
        }
        else
        {
            DaltaVo.Log("........._activecfg != null || _praticecfg != null.........", string.Empty);
        }
    }
    
    void ClickLeftBt(GameObject go)
    {
        // Moves the cursor only when the new index stays inside the array.
        if (curCfgnum - 1 >= 0 && curCfgnum - 1 < mGodWeaponInfoResp.god_weapons.Length)
        {
            curCfgnum--;
            SetInfo(mGodWeaponInfoResp.god_weapons[curCfgnum]);
        }
    }
    
    void ClickRightBt(GameObject go)
    {
        if (curCfgnum + 1 <= maxCfgnum && curCfgnum + 1 < mGodWeaponInfoResp.god_weapons.Length)
        {
            curCfgnum++;
            SetInfo(mGodWeaponInfoResp.god_weapons[curCfgnum]);
        }
    }
}
