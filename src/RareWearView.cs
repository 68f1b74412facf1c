/*
 * Shows one god armour on the role panel and handles its buttons. Each enable sends an info
 * request, and the mediator passes the reply to nRareWearListShow. That method stores the reply,
 * picks the armour to show, fills the list and calls nRefreshPanel. nRefreshPanel finds the server
 * entry by id in the stored reply and plays a level-change effect when the same armour's level
 * changed. It then fills the fragment counts, unlock text, locked or active widgets and the
 * property panel. SuipiComp refreshes only the fragment counts, while the buttons open the dungeon
 * panel or send a training request.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class RareWearView : UIViewBase
{
    public TextureAssetLoader nRareWearTex;
    public UISprite nLockSp;
    public UIButton nGotoMainLineBt;
    public UIButton nPraticeBt;
    public UIButton nMainTexDesBt;
    public RareWearListView nRareWearListView;
    public RareWearPropertyInfo nRareWearProperty;

    public UILabel nCurrentSuipitxt;
    public UILabel nNeedSuipitxt;

    public UILabel nMainLineStartstxt;

    public GameObject unActiveObj;
    public GameObject ActiveObj_CurrentHave;
    public GameObject ActiveObj_NeedSuipian;

    public GameObject nEffectGroupObj;

    public GameObject nTips;

    public UISprite nMoneySp_1;
    public UISprite nMoneySp_2;

    public TweenPosition nTween;
    public GameObject EffectObj;

    private GodArmorResp nRareWearResp;

    /// <summary>
    /// With effect_lv, this remembers the armour shown last; -1 means nothing has been shown yet,
    /// so the first display never plays the effect.
    /// </summary>
    private int effect_id = -1;//为结束剧情特效做判断，默认-1
    private int effect_lv = -1;//为结束剧情特效做判断，默认-1

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nGotoMainLineBt).onClick = GotoMainlineBt;
        Pool.GetComponent<UIEventListener>(nPraticeBt).onClick = ClickPraticeBt;
        Pool.GetComponent<UIEventListener>(nMainTexDesBt).onClick = ClickDesBt;
    }

    private void ClickDesBt(GameObject go)
    {
        if (ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear != null)
        {
            TextTip.show(12);
        }
    }

    /// <summary>
    /// Builds a "chapter#10" argument for the dungeon panel. A locked armour uses the chapter of
    /// its first recast condition (default 1), so chapter 3 gives "3#10". An unlocked one always
    /// gives "100#10".
    /// </summary>
    private void GotoMainlineBt(GameObject go)
    {
        // _resp is set only by nRefreshPanel, so the button does nothing before the first refresh.
        if (_resp == null)
        {
            return;
        }
        string _txtContent = string.Empty;
        if (_resp.active_status == 0)
        {
            int _need = 1;
            if (ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear != null && ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear.recastCondition.Count > 0)
            {
                _need = ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear.recastCondition[0].chater;
            }
            _txtContent = _need + "#" + 10;
        }
        else
        {
            _txtContent = "100" + "#" + 10;
        }

        // Passes the role panel's path with funEx "5" to the dungeon panel, together with the
        // chapter argument.
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/BackPack/RoleComPanel";
        param.funEx = "5";

        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonsPanel", true, _txtContent, 0, param, 100, false);
        ManagerTemplate<CrossServiceBattleManager>.instance.isNeedHodeRole = true;
    }
    private void ClickPraticeBt(GameObject go)
    {
        // isCanUp is false until a refresh or SuipiComp sets it, so until then clicks only show
        // the shortage tip.
        if (isCanUp)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification(RareWearCommand.NAME, 0, RareWearNotes.RARE_WEAR_PRATICE_REQ);
        }
        else
        {
            TipsManager.ShowTip("神甲碎片不足，无法升级.");
        }
    }

    void OnEnable()
    {
        // The request is sent every time the view is enabled, and the reply reaches this view
        // through the mediator.
        PureMVC.Patterns.Facade.Instance.SendNotification(RareWearCommand.NAME, null, RareWearNotes.RARE_WEAR_INFO_REQ);
    }

    private bool isCanUp;
    private GodArmorInfo _resp;
    private Config.GodEquipData _cfginfo;
    public void nRefreshPanel(Config.GodEquipData cfg)
    {
        if (cfg != null)
        {
            _cfginfo = cfg;
            // GetTureResp returns null when no reply is stored or the id is absent; the panel is
            // then left as it was, although _cfginfo is already replaced.
            _resp = GetTureResp(cfg.id); ;
            if (_resp != null)
            {
                // The effect plays only when the same armour id is shown again at a different
                // level; switching armour just records the new pair. Example: id 5 shown at lv 2,
                // then a training reply shows lv 3, so a copy of EffectObj is spawned with
                // EffectObj's parent, position and scale.
                if (effect_id != -1 && effect_lv != -1 && effect_id == _resp.id && effect_lv != _resp.lv)
                {
                    //显示变化特效
                    GameObject effectObj = GameObject.Instantiate(EffectObj);
                    effectObj.transform.parent = EffectObj.transform.parent;
                    effectObj.transform.localPosition = EffectObj.transform.localPosition;
                    effectObj.transform.localScale = EffectObj.transform.localScale;
                    effectObj.SetActive(true);
                    effectObj.GetComponent<RareEffectDestroy>().SetGo();
                }
                effect_id = _resp.id;
                effect_lv = _resp.lv;

                nRareWearTex.SetAsset(cfg.image);

                ManagerTemplate<AniResManager>.instance.SetItemIcon(nMoneySp_1, "299986", true);
                ManagerTemplate<AniResManager>.instance.SetItemIcon(nMoneySp_2, "299986", true);
                nCurrentSuipitxt.text = PlayerManager.me.god_armor.ToString();
                // Only the first cost entry counts. If the config lists no cost, isCanUp and the
                // needed-count text keep their previous values.
                if (cfg.costCurrencys.Count > 0)
                {
                    string _color = "[44fd6c]";
                    isCanUp = (PlayerManager.me.god_armor >= cfg.costCurrencys[0].num);
                    if (!isCanUp)
                    {
                        _color = "[ff0000]";
                    }
                    nNeedSuipitxt.text = _color + cfg.costCurrencys[0].num.ToString() + "[-]";
                }
                // The unlock text depends on the first condition's type. The star type shows
                // current_star against starNum. The dungeon type instead treats starNum as a
                // dungeon id and shows its scene name. If a lookup fails, the text keeps its
                // previous value.
                if (cfg.recastCondition.Count > 0)
                {
                    if (cfg.recastCondition[0].type == ConfigGroup.RECAST_TYPE_MAIN_LINE_DUNGEON_STAR)
                    {
                        nMainLineStartstxt.text = "[ffc47e]第[-]" + "[fffc00]" + cfg.recastCondition[0].chater + "[-]" + "[ffc47e]章获得[-]" + "[fffc00]" + _resp.current_star + "/" + cfg.recastCondition[0].starNum + "[-]" + "[ffc47e]星可解锁[-]";
                    }
                    else if (cfg.recastCondition[0].type == ConfigGroup.RECAST_TYPE_MAIN_LINE_DUNGEON)
                    {
                        Config.DungeonTemplate _temp = ManagerTemplate<DungeonsManager>.instance.GetDungeonData(cfg.recastCondition[0].starNum);
                        if (_temp != null)
                        {
                            Config.SceneTemplate _sc = ManagerTemplate<MapSceneManager>.instance.getMapInfo(_temp.sceneId);
                            if (_sc != null)
                            {
                                nMainLineStartstxt.text = "[ffc47e]通关第[-]" + "[fffc00]" + cfg.recastCondition[0].chater + "[-]" + "[ffc47e]章[-]" + "[fffc00]" + "【" + _sc.sceneName + "】" + "[-]" + "[ffc47e]可解锁[-]";
                            }
                        }
                    }
                }

                // The train button and cost row appear only for an unlocked armour below max
                // level.
                if (_resp.active_status == 1 && _resp.lv < _resp.max_lv)
                {
                    nPraticeBt.gameObject.SetActive(true);
                    ActiveObj_NeedSuipian.SetActive(true);
                }
                else
                {
                    nPraticeBt.gameObject.SetActive(false);
                    ActiveObj_NeedSuipian.SetActive(false);
                }
                nEffectGroupObj.SetActive(_resp.active_status == 1);
                // Only status 0 or 1 switches the lock widgets; any other value leaves them as
                // they were.
                if (_resp.active_status == 0)
                {
                    nLockSp.gameObject.SetActive(true);
                    nTween.enabled = false;
                    nRareWearTex.GetComponent<UITexture>().color = Color.black;
                    unActiveObj.SetActive(true);
                    ActiveObj_CurrentHave.SetActive(false);
                    nGotoMainLineBt.SetButtonLabel("前   往");
                }
                else if (_resp.active_status == 1)
                {
                    nLockSp.gameObject.SetActive(false);
                    nTween.enabled = true;
                    nRareWearTex.GetComponent<UITexture>().color = Color.white;
                    unActiveObj.SetActive(false);
                    ActiveObj_CurrentHave.SetActive(true);
                    nGotoMainLineBt.SetButtonLabel("主线掉落");
                }


                nRareWearProperty.SetInfo(cfg, _resp);


            }
        }
    }

    /// <summary>
    /// 碎片更新，刷新
    /// </summary>
    public void SuipiComp()
    {
        nCurrentSuipitxt.text = PlayerManager.me.god_armor.ToString();

        // Uses the same affordability rule as nRefreshPanel, but with the config from the last
        // refresh; before any refresh only the current count changes.
        if (_cfginfo != null && _cfginfo.costCurrencys.Count > 0)
        {
            isCanUp = (PlayerManager.me.god_armor >= _cfginfo.costCurrencys[0].num);
            string _color = "[44fd6c]";
            if (!isCanUp)
            {
                _color = "[ff0000]";
            }
            nNeedSuipitxt.text = _color + _cfginfo.costCurrencys[0].num.ToString() + "[-]";
        }
    }

    public void nRareWearListShow(GodArmorResp resp)
    {
        nRareWearResp = resp;
        if (nRareWearListView != null && nRareWearResp != null)
        {
            GodArmorInfo _newestinfo = NewestWear(nRareWearResp);
            Config.GodEquipData _temp;
            // With no armour chosen yet, this picks the config of the latest active entry and
            // stores it on the manager. Otherwise it looks up the chosen id again at its level in
            // the new reply, so a level change shows up.
            if (ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear == null)
            {
                _temp = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByIDandLV(_newestinfo.id, _newestinfo.lv);
                ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear = _temp;
            }
            else
            {
                GodArmorInfo _newestinfotmp = GetTureResp(ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear.id);
                _temp = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByIDandLV(_newestinfotmp.id, _newestinfotmp.lv);
            }
            nRareWearListView.SetInfo(nRareWearResp);
            nRefreshPanel(_temp);

            Shine();
        }

    }
    /// <summary>
    /// 为红点发光
    /// </summary>
    public void Shine()
    {
        nRareWearListView.Shine();
    }
    /// <summary>
    /// Returns the last entry whose active_status is 1, or entry 0 when none is active. Example:
    /// statuses [1, 1, 0] give entry 1.
    /// </summary>
    private GodArmorInfo NewestWear(GodArmorResp resp)
    {
        int _idindex = 0;
        for (int i = 0; i < resp.item_infos.Length; i++)
        {
            if (resp.item_infos[i].active_status == 1)
            {
                _idindex = i;
            }
        }
        return resp.item_infos[_idindex];
    }
  

    /// <summary>
    /// Linear search through the stored reply; returns the first entry with the id, or null when
    /// none is stored or found.
    /// </summary>
    private GodArmorInfo GetTureResp(int id)
    {
        if (nRareWearResp != null)
        {
            for (int i = 0; i < nRareWearResp.item_infos.Length; i++)
            {
                if (nRareWearResp.item_infos[i].id == id)
                {
                    return nRareWearResp.item_infos[i];
                }
            }
        }
        return null;
    }
}
