/*
 * Training panel for the selected armour: power digits, progress slider, stars, property rows and
 * the training cost. refreshPanel is the entry point. It finds the armour's entry in
 * nRareWearResp, which must be assigned beforehand, and then updates every part. UpdateCostShow
 * picks which of up to two costs applies. It sets isCanUp and the material sprite, whose name
 * doubles as the item id for the training buttons and the material panel. Start subscribes to
 * player updates so the cost refreshes when the player's god_armor changes, and OnDestroy removes
 * that listener.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;
public class RareWearProperty : MonoBehaviour {
    
    private const string typeColor = "[a2bdce]";
    private const string numColor1 = "[f2de7f]";
    private const string numColor2 = "[2afe2a]";

    public UIButton ImmortalsMetarialButton;
    public UISprite ImmortalsMetarial;
    
    public GameObject arrowSprite;
    public GameObject propertyItem;

    public UIGrid ItemList;
    public GameObject MaxShow;
    public UILabel nPowerLabel;
    public UILabel nPropertyLabel;
    public UILabel nActiveConditionLabel;
    public UILabel nMoneyLabel;
    public UILabel SliderProcess;
    public UISprite nMoneySp;
    public UISlider nSlider;
    public UIGrid nGrid;
	public UIButton nPraticeBt;
	public UIButton TenPraticeBt;
    public UIButton nActiveBt;
	public UIButton nGotoRefreshPanelBt;
    
    public GameObject nStarsObj;
    public GameObject nPraticeObj;
    public GameObject nActLabelObj;

    public GameObject UpExEffect;
    public GameObject EffectObj;
    
    public GameObject MaxSprite;
    
    public List<UISprite> powerImgs = new List<UISprite>();
    
    private List<RareWearItem> items = new List<RareWearItem>();
    public List<GameObject> nStarsList = new List<GameObject>();

    private string[] buff = new string[]{ "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };

    /// <summary>
    /// Set only by UpdateCostShow; decides whether the training buttons send a request or open the
    /// material panel.
    /// </summary>
    private bool isCanUp;
    private bool isCanActive;
    
    private Config.GodEquipData _pracfg;
    public NetProtocol.GodArmorResp nRareWearResp;
    private NetProtocol.GodArmorInfo _resp;
    private Config.GodEquipData _cfginfo;


    private int effect_id = -1;
    private int effect_lv = -1;

    
    private string col = "[44fd6c]";

    /// <summary>
    /// Last config id shown. It tells a fresh display, where the slider jumps, from a refresh of
    /// the same armour, where it animates and plays the effect.
    /// </summary>
    private int _oldCfgId = -1;
    
    public void Awake()
    {
        // Template for property rows; only its clones are shown.
        propertyItem.SetActive(false);

        Pool.GetComponent<UIEventListener>(nPraticeBt).onClick = OnClickPracticeBtn;
        Pool.GetComponent<UIEventListener>(TenPraticeBt).onClick = OnClickPracticeTenBtn;
        Pool.GetComponent<UIEventListener>(ImmortalsMetarialButton).onClick = OnClickImmortalsMetarialButton;

    }

    void OnClickImmortalsMetarialButton(GameObject go)
    {
        // The sprite name is the item id, so it must be numeric or Convert.ToInt32 throws.
        int id = Convert.ToInt32(ImmortalsMetarial.spriteName);
        CloseParam param2 = new CloseParam();
		param2.name = "UI/Prefab/RareEquip/RareComPanel";
		param2.funEx = 3.ToString();
		TipsManager.ShowMaterialOutPutPanel(id, param2);   
    }
    
    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", SetCostShow);
    }
    
    void OnEnable()
    {
        ItemList.Reposition();
    }
    
    void OnDisable()
    {
        // Clearing it makes the first refresh after reopening jump rather than animate.
        _oldCfgId = -1;
        EffectObj.SetActive(false);
    }

    void Start()
    {
        // Paired with the removal in OnDestroy; the event is raised for the god_armor property
        // registered below.
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", SetCostShow, false, false);
        GameEventNeedNotify updateEventNotify = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        updateEventNotify.addIntProp(PlayerProperty.IntPropertyUpdateType.god_armor);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(updateEventNotify);
    }
    
    void OnClickPracticeBtn(GameObject go)
    {
        if (isCanUp)
        {
            // Body "0#<item id>", such as "0#299986" for a single training and "1#..." for ten.
            // RareWearCommand forwards it to the proxy.
            Facade.Instance.SendNotification(RareWearCommand.NAME, "0" + "#" + ImmortalsMetarial.spriteName, "RARE_WEAR_PRATICE_REQ");
        }
        else
        {
            // If the cost cannot be paid, shows where the material comes from instead.
            OnClickImmortalsMetarialButton(ImmortalsMetarialButton.gameObject);
        }
    }
	void OnClickPracticeTenBtn(GameObject go)
    {
        if (isCanUp)
        {
            Facade.Instance.SendNotification(RareWearCommand.NAME, "1" + "#" + ImmortalsMetarial.spriteName, "RARE_WEAR_PRATICE_REQ");
        }
        else
        {
            OnClickImmortalsMetarialButton(ImmortalsMetarialButton.gameObject);
        }
    }
    
    public void SetCostShow(params object[] args)
    {
        // Player updates can arrive before any armour is shown.
        if (_pracfg == null)
        {
            return;
        }
        UpdateCostShow();
    }

    void UpdateCostShow()
    {
        // Reset on every call because an earlier call may have left it red.
        col = "[a3bed1]";
        int nNum = ManagerTemplate<PlayerManager>.instance.player.god_armor;
        // The first cost is always compared with the player's god_armor count, whatever its type.
        int cNum = _pracfg.costCurrencys[0].num;

        ImmortalsMetarial.spriteName = "299986"; //默认好像显示的是仙魂碎片，神甲修行有两种物品选择（仙魂碎片，五行神石）只有当物品一不够的情况下，才会判断物品二是否够
        
        // The second cost is tried only when the first cannot be paid. Have 5 of 10 but 3 of 2
        // needed: the label shows 3/2, the sprite switches and training is allowed. If neither can
        // be paid, it shows 5/10 in red.
        isCanUp = nNum >= cNum;
        if (!isCanUp)
        {
            if (_pracfg.costCurrencys.Count > 1)
            {
                int tnNum = ManagerTemplate<PlayerManager>.instance.GetCurrencyNum(_pracfg.costCurrencys[1].type);
                int tcNum = _pracfg.costCurrencys[1].num;
                if (tnNum >= tcNum)
                {
                    nNum = tnNum;
                    cNum = tcNum;
                    isCanUp = true;
                    
                    ImmortalsMetarial.spriteName = CurrencyUtil.P2G(_pracfg.costCurrencys[1].type).ToString();
                }
            }
        }
        if (!isCanUp)
        {
            col = "[ff4848]";
        }
        // NGUI colour tags: [rrggbb] starts a colour and [-] ends it.
        nMoneyLabel.text = col + nNum + "[-]" + "[a3bed1]/" + cNum + "[-]";
    }
    
    public void refreshPanel(Config.GodEquipData cfg)
    {
        // Hidden first and switched on again only for a same-armour refresh.
        UpExEffect.SetActive(false);
        if (cfg != null)
        {
            _pracfg = cfg;
            // If the response has no entry for this id, nothing below runs, although _pracfg is
            // already stored for SetCostShow.
            _resp = GetWearById(cfg.id);
            
            
            if (_resp != null)
            {
				effect_id = _resp.id;
                effect_lv = _resp.lv;
                // Training controls and arrow show only below max level and when active_status is
                // 1. The notice shows at max level or when active_status is 0.
                nPraticeObj.SetActive(_resp.lv != _resp.max_lv && _resp.active_status == 1);
                MaxSprite.GetComponent<UILabel>().text = _resp.active_status != 1 ? "该神甲还未激活" : "该神甲已满级";
                MaxSprite.gameObject.SetActive(_resp.lv == _resp.max_lv || _resp.active_status == 0);
                arrowSprite.SetActive(_resp.lv != _resp.max_lv && _resp.active_status == 1);
                string _str = _resp.power.ToString();
                int i = 0;
                // One sprite per decimal digit: power 3052 with six images shows JS_13, JS_10,
                // JS_15, JS_12 and hides the last two. Digits past the image count are dropped.
                for (i = 0; i < powerImgs.Count; i++)
                {
                    if (i < _str.Length)
                    {
                        powerImgs[i].gameObject.SetActive(true);
                        powerImgs[i].spriteName = "JS_1" + _str[i];
                    }
                    else
                    {
                        powerImgs[i].gameObject.SetActive(false);
                    }
                }
                // Progress within a stage uses the config level's ones digit: lv 23 shows 3/10 and
                // slider 0.3.
                int tlv = cfg.lv % 10;
                SliderProcess.text = tlv.ToString() + "/10";
                if (_oldCfgId != _pracfg.id)
                {
                    nSlider.value = tlv / 10.0f;
                    _oldCfgId = _pracfg.id;
                }
                else
                {
                    nSlider.MoveToByTime(tlv / 10.0f, true, 0.5f, true, null, null);
                    EffectObj.SetActive(false);
                    // Off then on restarts the effect object.
                    EffectObj.SetActive(true);
                    UpExEffect.SetActive(true);
                }

                // Rows must exist before the grid lays them out.
                buildAttrList(cfg, _resp);

                ItemList.Reposition();

                // Cost and stars update only when the config lists a cost, which also keeps
                // UpdateCostShow from reading an empty list.
                if (cfg.costCurrencys.Count > 0)
                {
                    UpdateCostShow();
                    
                    // One star per completed stage: lv 23 lights 2.
                    int num = _resp.lv / 10;
                    for (int j = 0; j < nStarsList.Count; j++)
                    {
                        if (j < num)
                        {
                            nStarsList[j].SetActive(true);
                            
                        }
                        else
                        {
                            nStarsList[j].SetActive(false);
                        }
                    }
                }
                nGrid.Reposition();
            }
        }
    }
    
    public NetProtocol.GodArmorInfo GetWearById(int id)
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
    
    /// <summary>
    /// Reuses rows made earlier and clones the template for any extra ones. The temporary position
    /// is replaced when the caller repositions ItemList.
    /// </summary>
    private void buildAttrList(Config.GodEquipData _cfg, NetProtocol.GodArmorInfo _resp)
    {
        for (int i = 0; i < _cfg.clientProperties.Count; ++i)
        {
            if (i >= items.Count)
            {
                
                GameObject go = UnityEngine.Object.Instantiate(propertyItem);
                RareWearItem item = go.GetComponent<RareWearItem>();
                go.transform.parent = ItemList.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.one;
                go.SetActive(true);
                items.Add(item);
                item.SetInfo(_cfg.clientProperties[i], _resp);
            }
            else
            {
                GameObject go = items[i].gameObject;
                go.SetActive(true);
                RareWearItem item = items[i];
                item.SetInfo( _cfg.clientProperties[i], _resp);
            }
        }
    }
}
