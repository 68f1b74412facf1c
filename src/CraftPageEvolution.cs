/*
 * Drives a crafting panel with two tabs: evolving an item into the output of its gradual recipe,
 * and recasting an item's special effect. The evolution toggle picks the tab, and each tab refills
 * its item storage by sending a Facade notification. UpdatePreview and UpdatePreview_recast take
 * the chosen item and store it. They also work out the material and currency costs and set the
 * flags that the button handlers check before sending a CraftCommand request. For recasting, the
 * random-effect request comes first, ShowSpecialEffect then lists the rolled options, and the yes
 * button sends the chosen option's position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using Config;

public class CraftPageEvolution : UIViewBase
{
    public AddMinerNum addminernum;
    public UIButton btnEvolution;
    public UIButton btnHelp;
    public CommonItemSlot costslot;
    public List<CommonItemSlot> costslotlist;
    public CommonItemSlot previewslot;

    public UIItemStorage storage;
    /// <summary>
    /// Set by UpdatePreview_recast to the value of the first currency cost of the change config. It
    /// stays -1 until a recast preview with a currency cost has run.
    /// </summary>
    public static int RecastCost = -1;
    public UILabel txtEvolutionCost;
    public UISprite spCurrency;
    public GameObject moneyCost_Recast;
    public UILabel txtRecastCost;
    public UISprite spCurrency_Recast;
    public UIButton btnRecast;
    public UIButton btnRecast_yes;
    public UIButton btnRecast_no;
    public UIButton MoneyButton;
    /// <summary>
    /// Replaced in UpdatePreview by the recipe's collected materials and read by index alongside
    /// costslotlist in OnClickMeterialSlot, so entry i matches cost slot i.
    /// </summary>
    private List<EvolutionMeterial> myMeterialList = new List<EvolutionMeterial>();
    public UILabel txtPreviewStrengthen;
    public MeterialTips evolutionMTips;
    public UIToggle evolutionToggle;
    public UIToggle recastToggle;
    public UIToggle showTipToggle;
    public GameObject evolutionGroup;
    public GameObject recastGroup;
    /// <summary>
    /// Recomputed from scratch on every UpdatePreviewStrengthen call; 0 means no item or an
    /// unstrengthened item.
    /// </summary>
    private int strengthenLV;

    /// <summary>
    /// Recipe of the current evolution item. ResetPreview sets it to null unless isEvaDone is
    /// passed, and the cost and preview code reads it.
    /// </summary>
    Config.Gradualecfg _recipe;

    public CommonItemSlot previewslot_recast;
    public CommonItemSlot cast_recast;
    public UILabel cast_num;
    public UILabel curItemDesc;
    public UIItemStorage storage_recast;
    /// <summary>
    /// Pooled rows for the list of possible effects; rows are cloned from attrTemplete on demand
    /// and never destroyed.
    /// </summary>
    private List<GameObject> attrsList = new List<GameObject>();
    /// <summary>
    /// Toggle rows for the rolled effect options; the index of a row plus one is the position sent
    /// when the recast is confirmed.
    /// </summary>
    private List<UIToggle> tmpAttrsList = new List<UIToggle>();
    public GameObject canChangeAttrsParenet;
    public GameObject tmpAttrsParenet;
    public GameObject attrTemplete;
    public GameObject tmpAttrTemplete;
    /// <summary>
    /// Set by comparing the owned count of the first recast material with the required count;
    /// OnClickbtnRecast refuses to roll while it is false.
    /// </summary>
    private bool hasEnoughCast = false;
    public GameObject evolutionEffect;
    public GameObject evolutionUIEffectPanel;
    public GameObject recastEffect;
    public GameObject recastUIEffectPanel;
    /// <summary>
    /// True when the first currency cost of the current recast config is gold; set alongside
    /// RecastCost.
    /// </summary>
    public static bool RecastIsGold = false;

    public GameObject nNextPos;
    public GameObject nNormalPos;
    public GameObject nArrow;
    private InvGameItem _evolutionItem;

    public InvGameItem evolutionItem
    {
        get { return _evolutionItem; }
    }

    private InvGameItem _recastItem;

    public InvGameItem recastItem
    {
        get { return _recastItem; }
        set { _recastItem = value; }
    }

    /// <summary>
    /// 进阶成功后播放特效
    /// </summary>
    private bool playEvolution;
    /// <summary>
    /// UpdatePreview sets it to true and then to false as soon as any recipe material is short;
    /// OnClickbtnEvolution shows a tip instead of sending the request while it is false.
    /// </summary>
    private bool isCanEvolution;
    //切换进阶和重铸
    private void onChangeToggle()
    {
        if(evolutionToggle.value)
        {
            evolutionGroup.SetActive(true);
            btnEvolution.gameObject.SetActive(true);
            btnRecast.gameObject.SetActive(false);
            recastGroup.SetActive(false);
            PreparePage();
        }
        else
        {
            evolutionGroup.SetActive(false);
            btnEvolution.gameObject.SetActive(false);
            btnRecast.gameObject.SetActive(true);
            recastGroup.SetActive(true);
            PreparePage_recast();
        }
    }

    /// <summary>
    /// Both previews are cleared first; the storage-fill notification is then scheduled through
    /// DelayCallManager instead of being sent at once, and it reads the toggle only when the
    /// delayed call runs.
    /// </summary>
    void OnEnable()
    {
        ResetPreview();
        //页面打开的时候清理预览和特效
        ResetPreview_recast();

        DelayCallManager.Instance().AddDelay((msg) =>
        {
            if (evolutionToggle.value)
                Facade.Instance.SendNotification("CRAFT_FILL_EVOLUTION_STORAGE");
            else
                Facade.Instance.SendNotification("CRAFT_FILL_RECAST_STORAGE");
        }, null, 1, true, false, true);
    }
    
    /// <summary>
    /// Wires every button, the number picker, the tab toggle and the slot clicks; the TOUCH_UI
    /// listener and the toggle delegate added here are removed again in OnDestroy.
    /// </summary>
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnEvolution).onClick = OnClickbtnEvolution;
        Pool.GetComponent<UIEventListener>(btnRecast).onClick = OnClickbtnRecast;
        Pool.GetComponent<UIEventListener>(btnRecast_yes).onClick = OnClickbtnRecast_yes;
        Pool.GetComponent<UIEventListener>(btnRecast_no).onClick = OnClickbtnRecast_no;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick = OnClickbtnHelp;
        Pool.GetComponent<AddMinerNum>(addminernum).OnProvideNumUpdate = OnAddMinerNumChange;
        Pool.GetComponent<UIEventListener>(MoneyButton).onClick = OnClickMoney;
        // Any TOUCH_UI event hides the comparison arrow that UpdatePreview shows.
        EventManager.instance.AddEventListener(EventManager.instance, "TOUCH_UI", nArrowDis);
        EventDelegate.Add(evolutionToggle.onChange, onChangeToggle);
        costslot.OnClickCommonItemSlot = OnClickbtnCostSlot;
        ListUtils.ForEach(ref costslotlist, e =>
        {
            e.OnClickCommonItemSlot = OnClickMeterialSlot;
        });

        // The templates stay hidden; only their clones are shown as effect rows.
        attrTemplete.gameObject.SetActive(false);
        tmpAttrTemplete.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCH_UI", nArrowDis);
        EventDelegate.Remove(evolutionToggle.onChange, onChangeToggle);

    }

    /// <summary>
    /// Clearing the recast item here means the next opening starts with no recast selection.
    /// </summary>
    void OnDisable()
    {
        _recastItem = null;
    }

    /// <summary>
    /// Maps the clicked slot back to its index and opens the material source panel for the material
    /// at that index. For example, a click on the third slot gives i = 2, which is used only when
    /// myMeterialList has at least three entries and that entry has an item.
    /// </summary>
    private void OnClickMeterialSlot(GameObject go)
    {
        var i = costslotlist.FindIndex(btn => btn.gameObject == go);

        if (i >= 0 && i < costslotlist.Count && i < myMeterialList.Count)
        {
            if (myMeterialList[i].MeterialItem != null)
            {
                var cfgId = myMeterialList[i].MeterialItem.cfgId;

                // Same close parameters as the other source-panel openers in this class.
                var closeParam = new CloseParam();
                closeParam.name = "UI/Prefab/Craft/CraftPanel2";
                closeParam.funEx = "5";

                TipsManager.ShowMaterialOutPutPanel(cfgId, closeParam);
            }
            
             
        }
    }

    /// <summary>
    /// Clicking the source slot takes the item back out: the stored item is cleared before the
    /// removal notification, and then the slot, preview and strengthen label are reset.
    /// </summary>
    private void OnClickbtnCostSlot(GameObject go)
    {
        if (costslot.slotitem != null)
        {
            _evolutionItem = null;
            Facade.Instance.SendNotification("CRAFT_REMOVE_EVOLUTION_ITEM", costslot.slotitem);
        }

        costslot.ResetSlotStyle();
        ResetPreview();
        UpdatePreviewStrengthen();
    }

    /// <summary>
    /// Shows the evolution item's strengthen level on the preview. For example, a strengthen of 3
    /// gives "+3", while 0 or no item gives an empty label.
    /// </summary>
    void UpdatePreviewStrengthen()
    {
        strengthenLV = 0;
        if (_evolutionItem != null)
        {
            strengthenLV = _evolutionItem.miteminfo.strengthen;
        }

        if (strengthenLV > 0)
        {

            txtPreviewStrengthen.text = "+" + strengthenLV;

        }
        else
        {
            txtPreviewStrengthen.text = string.Empty;
        }

    }

    /// <summary>
    /// Recomputes the displayed cost as unit currency value times the picker's FinalNum; for
    /// example, a value of 20000 with FinalNum 3 formats 60000. Unlike UpdatePreview, no colour
    /// prefix is added here.
    /// </summary>
    void OnAddMinerNumChange(GameObject go)
    {
        if (_recipe != null)
        {
            txtEvolutionCost.text = SimpleCalculator.FormatNum_Tenthousand(_recipe.costCurrency.value * addminernum.FinalNum, "f2");
        }
    }

    /// <summary>
    /// The help text shown depends on the active tab.
    /// </summary>
    void OnClickbtnHelp(GameObject go)
    {
        if (evolutionToggle.value) {
            TextTip.show(7);
        } else {
            TextTip.show(19);
        }
    }

    /// <summary>
    /// Confirms one of the rolled options. pos starts at 1, and each toggle that is on overwrites
    /// it with its index plus one, so the last toggle that is on wins; for example, only the second
    /// toggle on gives pos 2.
    /// </summary>
    private void OnClickbtnRecast_yes(GameObject go)
    {
        if (_recastItem == null)
        {

            TipsManager.ShowTip("请选择重铸的物品");
            return;
        }

        var req =new NetProtocol.EquipSpecialEffectChangeReq();
        req.id = _recastItem.miteminfo.id;
        req.pos = 1;
        for (int i = 0; i < tmpAttrsList.Count; i++)
        {
            if(tmpAttrsList[i].value)
                req.pos = (byte)(i+1);
        }
        Facade.Instance.SendNotification(CraftCommand.NAME, req ,"CHANGE_SPECIAL_EFFECT");
        MusicManager.instance.craftOperateSuccessMusic();

        // The effect objects are switched off first and back on through Invoke, so they go through
        // a full deactivate and activate cycle on every recast.
        recastUIEffectPanel.SetActive(false);
        recastEffect.SetActive(false);
        Invoke("PlayRecastEffect",0f);

    }

    /// <summary>
    /// Cancels the choice without a request and goes back to the effect list and the recast button.
    /// </summary>
    private void OnClickbtnRecast_no(GameObject go)
    {
        canChangeAttrsParenet.SetActive(true);
        tmpAttrsParenet.SetActive(false);
        btnRecast.gameObject.SetActive(true);
        btnRecast_yes.gameObject.SetActive(false);
        btnRecast_no.gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks run in this order: an item must be chosen, then the material must be sufficient
    /// (otherwise the material source panel opens), then the money (otherwise the coin source panel
    /// opens). Only then is the random-effect request sent.
    /// </summary>
    private void OnClickbtnRecast(GameObject go)
    {
        if (_recastItem == null)
        {
            TipsManager.ShowTip("请选择重铸的物品");
            return;
        }

        if (!hasEnoughCast)
        {
            OnClickMaterial(cast_recast.gameObject);
            return;
        }
        // This flag is written only inside UpdatePreview_recast's row loop, so it keeps its last
        // value when that loop sets nothing.
        if(!_isMoneyEnogh)
        {
            OnClickMoney(null);
            return;
        }
        var req = new NetProtocol.EquipSpecialEffectRandomReq();
        req.id = _recastItem.miteminfo.id;
        Facade.Instance.SendNotification(CraftCommand.NAME, req, "GET_RANDOM_SPECIAL_EFFECT");
    }

    /// <summary>
    /// Requires both the stored item and the cost slot's item, then the material check from
    /// UpdatePreview, and then enough of the recipe's currency.
    /// </summary>
    void OnClickbtnEvolution(GameObject go)
    {
        if (_evolutionItem == null || costslot.Item == null)
        {
            TipsManager.ShowTip("请放入需要升阶的物品.");
            return;
        }
        if (isCanEvolution == false)
        {
            TipsManager.ShowTip(3805);
            return;
        }

        // Compares the player's money of the recipe's currency type with the unit cost value from
        // the recipe.
        if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(_recipe.costCurrency.type) >= _recipe.costCurrency.value)
        {
            var req = new NetProtocol.GoodsGradualeGoodsReq();
            req.dest_id = _evolutionItem.miteminfo.id;

            Facade.Instance.SendNotification(CraftCommand.NAME, req, "CRAFT_REQ_GRADUALE");
        }
        else
        {
            // The currency's display name is looked up under the currency type followed by
            // "_origin" and passed as the tip's argument.
            string moneyMame = OTManager.instance.GetOT(_recipe.costCurrency.type + "_origin");
            TipsManager.ShowTip(2321, new string[] { moneyMame });
        }
    }

    /// <summary>
    /// Makes the page active if needed, asks for the recast storage to be filled and clears the
    /// recast preview.
    /// </summary>
    public void PreparePage_recast()
    {
        if (!this.gameObject.activeInHierarchy)
            this.gameObject.SetActive(true);
        Facade.Instance.SendNotification("CRAFT_FILL_RECAST_STORAGE");
        ResetPreview_recast();
    }
    /// <summary>
    /// Setting the toggle through its value can raise its onChange when the value changes, and
    /// Start wires that to onChangeToggle. isEvaDone is passed on to ResetPreview to keep the
    /// current preview.
    /// </summary>
    public void PreparePage(bool isEvaDone = false)
    {
        //默认点击进阶页签
        evolutionToggle.value = true;
        if (! this.gameObject.activeInHierarchy)
            this.gameObject.SetActive(true);
        Facade.Instance.SendNotification("CRAFT_FILL_EVOLUTION_STORAGE");

        ResetPreview(isEvaDone);
    }

    /// <summary>
    /// Re-runs the recast preview for the current item; UpdatePreview_recast reads _recastItem's
    /// fields, so an item must be set.
    /// </summary>
    public void ChangeSpecialEffect()
    {
        UpdatePreview_recast(_recastItem);
    }



    /// <summary>
    /// Puts the recast tab back to its empty state: hint text, recast button only, no item, effects
    /// and cost hidden.
    /// </summary>
    void ResetPreview_recast()
    {
        previewslot_recast.ResetSlotStyle();
        cast_recast.ResetSlotStyle();
        curItemDesc.text = OTManager.instance.GetOT("CRAFT_RECAST_HINT1");

        canChangeAttrsParenet.SetActive(false);
        tmpAttrsParenet.gameObject.SetActive(false);
        btnRecast.gameObject.SetActive(true);
        btnRecast_yes.gameObject.SetActive(false);
        btnRecast_no.gameObject.SetActive(false);
        _recastItem = null;
        evolutionUIEffectPanel.SetActive(false);
        recastUIEffectPanel.SetActive(false);
        moneyCost_Recast.SetActive(false);
    }

    /// <summary>
    /// With isEvaDone set, the preview slot, recipe and evolution item are kept, so the result
    /// stays visible after a successful evolution. Cost text, the number picker, the arrow, the
    /// recast item and the effects are cleared in both cases.
    /// </summary>
    void ResetPreview(bool isEvaDone = false)
    {
        //重置升级技能栏
        ListUtils.ForEach(ref costslotlist, e => { e.ResetSlotStyle(); });
        costslot.ResetSlotStyle();

        //隐藏标识石头
        ListUtils.ForEach(ref storage.slotlist, e => { (e as CraftEvoStorageSlot).ChooseMark.SetActive(false); });

        //重置预览
        if (!isEvaDone)
        {
            previewslot.ResetSlotStyle();
            _recipe = null;
            _evolutionItem = null;
        }
        txtEvolutionCost.text = string.Empty;
        spCurrency.spriteName = "empty";

        addminernum.ResetAddMinerNum();

        UpdatePreviewStrengthen();

        nArrow.gameObject.SetActive(false);
        _recastItem = null;
        recastUIEffectPanel.SetActive(false);
        evolutionUIEffectPanel.SetActive(false);
    }

    /// <summary>
    /// Recomputes the output of the current recipe. When the tip toggle is on, it shows the output
    /// with the source item's strengthen and luck applied if either is above zero, and the plain
    /// output otherwise.
    /// </summary>
    void ClickPreviwSlot(GameObject go)
    {


        InvGameItem newItem = ManagerTemplate<CraftManager>.instance.GetGradualeOutput(_recipe);

        if (showTipToggle.value)
        {
            if (_evolutionItem.miteminfo.strengthen > 0 || _evolutionItem.luck > 0)
            {
                InvGameItem strengthItem = ManagerTemplate<AuctionManager>.instance.StrengthLuck(newItem.itemcfg.id, _evolutionItem.miteminfo.strengthen, (byte)_evolutionItem.luck);//1 是强化了一级 
                var tips = ManagerTemplate<UIManager>.instance.CreateTips();
                tips.ShowTips(strengthItem);
            }
            else
            {
                var tips = ManagerTemplate<UIManager>.instance.CreateTips();
                tips.ShowTips(newItem);
            }
        }
    }
    /// <summary>
    /// Shared buffer returned by getSpecialEffectIds; each call clears it, so callers must finish
    /// with the result before calling again.
    /// </summary>
    List<int> _specialEffectIds = new List<int>();
    /// <summary>
    /// Splits on the characters '}' and ',' and parses what follows the first '{' of each piece.
    /// For example, "{12},{34}" splits into "{12", "", "{34", "" and yields 12 and 34. Pieces
    /// without '{' are skipped, and a non-numeric id makes int.Parse throw.
    /// </summary>
    private List<int> getSpecialEffectIds(string otherValue)
    {
        _specialEffectIds.Clear();
        string[] _oldId = otherValue.Split("},".ToCharArray());
        for (int i = 0; i < _oldId.Length; i++)
        {
            int start = _oldId[i].IndexOf('{');
            if (start != -1)
            {
                var id = int.Parse(_oldId[i].Substring(start + 1, _oldId[i].Length - start - 1));
                _specialEffectIds.Add(id);
            }
        }
        return _specialEffectIds;
    }

    /// <summary>
    /// Stores the item and fills the preview slot. It then loads the change config for the item's
    /// subtype and level to show the material count and sets hasEnoughCast. Next it shows the
    /// current first effect and builds a row for each possible effect id from otherValue, which
    /// also sets the currency cost labels and flags.
    /// </summary>
    public void UpdatePreview_recast(InvGameItem item)
    {
        _recastItem = item;

        //变更item
        CommonItem commonItem = new CommonItem();
        commonItem.item = _recastItem;
        commonItem.isNeedTips = true;
        commonItem.isShowItemName = true;
        previewslot_recast.UpdateCommonItemSlot(commonItem);

        var changeCfg = ManagerTemplate<CraftManager>.instance.GetSpecialEffectChangeCfg(_recastItem.itemcfg.subtype,_recastItem.itemcfg.level);

        

        if (changeCfg != null)
        {

            //消耗材料
            InvGameItem costItem = new InvGameItem(changeCfg.costGoods[0].cfgId, 0);
            CommonItem costCommonItem = new CommonItem();
            costCommonItem.item = costItem;
            costCommonItem.isNeedTips = true;
            costCommonItem.isShowItemName = true;
            cast_recast.UpdateCommonItemSlot(costCommonItem);
            cast_recast.OnClickCommonItemSlot = OnClickMaterial;
            //材料提示
            cast_num.text = string.Empty;

            // Example: owning 2 of a required 5 gives a "2/5" label with the shortage colour and
            // hasEnoughCast false.
            var Count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(changeCfg.costGoods[0].cfgId);

            var num = changeCfg.costGoods[0].num;

            if (Count < num)
            {
                cast_num.text =  ColorConst.colorString07 + Count +"/"+ num;
                hasEnoughCast = false;
            }
            else
            {
                cast_num.text = ColorConst.colorStringA + Count + "/" + num;
                hasEnoughCast = true;
            }
        }
       
        

        //原特效
        var spcCfg = ManagerTemplate<CraftManager>.instance.GetSpecialEffectCfg(item.miteminfo.special_effect[0].id);
        if (spcCfg != null)
        {
            curItemDesc.text = "当前特效 ： " + ManagerTemplate<ItemManager>.instance.getEquipSpecialEffectDesc(spcCfg, item.miteminfo.special_effect[0].args);
        }

        canChangeAttrsParenet.SetActive(true);
        tmpAttrsParenet.SetActive(false);
        btnRecast.gameObject.SetActive(true);
        btnRecast_yes.gameObject.SetActive(false);
        btnRecast_no.gameObject.SetActive(false);
        moneyCost_Recast.SetActive(true);

        //预览改变特效
        var effectIds = getSpecialEffectIds(item.itemcfg.otherValue);
        // Rows left over from an earlier item with more ids are hidden before the current ids are
        // laid out.
        for (int i = effectIds.Count; i < attrsList.Count; i++)
        {
            attrsList[i].SetActive(false);
        }


        // Rows are pooled: extra rows are cloned from the template only when more ids exist than
        // rows, and existing rows are reused. Rows beyond the current id count are hidden above.
        for (int i = 0; i < effectIds.Count; i++)
        {
            GameObject tfs = null;
            if (i >= attrsList.Count)
            {
                Vector3 localPostion = attrTemplete.transform.localPosition;
                tfs = Instantiate(attrTemplete);
                tfs.transform.parent = attrTemplete.transform.parent;
                tfs.transform.localScale = attrTemplete.transform.localScale;
                tfs.transform.localPosition = localPostion;
                attrsList.Add(tfs);

            }
            else
            {
                tfs = attrsList[i];
            }
            tfs.SetActive(true);

            UILabel lab = tfs.GetComponentInChildren<UILabel>();
            if (null != lab)
            {
                // spcCfg is reused here for each possible effect; the row shows that config's
                // preview text.
                spcCfg = ManagerTemplate<CraftManager>.instance.GetSpecialEffectCfg(effectIds[i]);

                if (spcCfg != null)
                {
                    lab.text = spcCfg.preview;
                }

            }

            //处理消耗
            if (changeCfg != null && changeCfg.costCurrency.Count > 0)
            {
                var currentMoney = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(changeCfg.costCurrency[0].type);
                var moneyStrColor = string.Empty;
                if (currentMoney < changeCfg.costCurrency[0].value)
                {
                    moneyStrColor = ColorConst.colorString07;
                    _isMoneyEnogh = false;
                }
                else
                {
                    moneyStrColor = ColorConst.colorStringA;
                    _isMoneyEnogh = true;
                }
                //显示需求银钱
                txtRecastCost.text = moneyStrColor + SimpleCalculator.FormatNum_Tenthousand(changeCfg.costCurrency[0].value, "f2");


                spCurrency_Recast.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(changeCfg.costCurrency[0].type);

                RecastIsGold = changeCfg.costCurrency[0].type == ConfigGroup.PLAYER_CURRENCY_GOLD;

                RecastCost = changeCfg.costCurrency[0].value;

            }

        }
    }

    /// <summary>
    /// Stores the item, looks up its gradual recipe and, when one exists, shows the output, the
    /// material counts and the currency cost. isCanEvolution is set from the material counts only.
    /// </summary>
    public void UpdatePreview(InvGameItem item)
    {
        _evolutionItem = item;

        Config.Gradualecfg recipe = ManagerTemplate<CraftManager>.instance.GetGradualeRecipe(_evolutionItem.itemcfg.evolutionRecipe);
        _recipe = recipe;

        if (_recipe!=null)
        {
            InvGameItem newItem = ManagerTemplate<CraftManager>.instance.GetGradualeOutput(_recipe);

            CommonItem commonItem = new CommonItem();
            commonItem.item = newItem;
            commonItem.isNeedTips = true;
            commonItem.isShowItemName = true;

            // Replaces the material list that OnClickMeterialSlot indexes by cost slot position.
            myMeterialList = ManagerTemplate<CraftManager>.instance.CollectEvolutionMeterial(recipe);

            previewslot.UpdateCommonItemSlot(commonItem);
            previewslot.OnClickCommonItemSlot = ClickPreviwSlot;

            // With the tip toggle on, the source item's tip is shown with the output as a
            // comparison, strengthen and luck applied when either is above zero, and the arrow is
            // shown until the next TOUCH_UI event.
            if (showTipToggle.value)
            {
                var tips = ManagerTemplate<UIManager>.instance.CreateTips();

                if (_evolutionItem.miteminfo.strengthen > 0 || _evolutionItem.luck > 0)
                {
                    InvGameItem equipeItem = ManagerTemplate<AuctionManager>.instance.StrengthLuck(newItem.itemcfg.id, _evolutionItem.miteminfo.strengthen, (byte)item.luck);//1 是强化了一级 
                    tips.AddCompare(equipeItem, "进阶后属性");
                }
                else
                {
                    tips.AddCompare(newItem, "进阶后属性");
                }

                tips.ShowTips(_evolutionItem);
                nArrow.gameObject.SetActive(true);
            }

            // Starts as true and turns false on the first short material. For example, needing 5
            // with 3 owned gives a red "3/5" and blocks evolution.
            isCanEvolution = true;
            for (int i = 0; i < costslotlist.Count; i++)
            {
                // Cost slots beyond the recipe's cost goods, and null entries, are cleared so that
                // no earlier recipe's material stays visible.
                if (i < _recipe.costGoods.Count)
                {
                    if (_recipe.costGoods[i] != null)
                    {


                        InvGameItem tmpItem = new InvGameItem(_recipe.costGoods[i].cfgId, 0);
                        var itemCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(tmpItem.itemcfg.id);
                        string countStr = string.Empty;
                        int needNum = _recipe.costGoods[i].num;
                        if (needNum > itemCount)
                        {
                            countStr = ColorConst.colorString07 + itemCount.ToString() + "/" + needNum.ToString();
                            isCanEvolution = false;
                        }
                        else
                        {
                            countStr = ColorConst.colorStringA + itemCount.ToString() + "/" + needNum.ToString();
                        }
                        costslotlist[i].UpdateSlotInCostStyle(tmpItem, countStr, string.Empty);
                    }
                    else
                    {
                        costslotlist[i].UpdateSlotInCostStyle(null, string.Empty, string.Empty);
                    }
                }
                else
                {
                    costslotlist[i].UpdateSlotInCostStyle(null, string.Empty, string.Empty);
                }
            }



            CommonItem costcommonItem = new CommonItem();
            costcommonItem.item = item;
            costcommonItem.isNeedTips = true;
            costcommonItem.isShowItemName = true;

            costslot.UpdateCommonItemSlot(costcommonItem);

            // The colour reflects only whether the unit cost is affordable.
            if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(_recipe.costCurrency.type) >= _recipe.costCurrency.value)
            {
                txtEvolutionCost.text = ColorConst.colorStringA + SimpleCalculator.FormatNum_Tenthousand(_recipe.costCurrency.value, "f2");
            }
            else
            {

                txtEvolutionCost.text = ColorConst.colorString07 + SimpleCalculator.FormatNum_Tenthousand(_recipe.costCurrency.value, "f2");
            }
            spCurrency.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(_recipe.costCurrency.type);

        }

        // Runs even when no recipe was found, so the strengthen label always follows the stored
        // item.
        UpdatePreviewStrengthen();
    }

    public void nArrowDis(params object[] args)
    {
        nArrow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the source panel for coin with the same close parameters used for materials.
    /// </summary>
    void OnClickMoney(GameObject go)
    {
        var closeParam = new CloseParam();
        closeParam.name = "UI/Prefab/Craft/CraftPanel2";
        closeParam.funEx = "5";


        TipsManager.ShowMaterialOutPutPanel(ConfigGroup.CURRENCY_GOODS_ID_COIN, closeParam);//显示钱  隐藏仙玉
    }

    /// <summary>
    /// Opens the source panel for the clicked slot's item config; it returns quietly when there is
    /// no slot component, no item or no item config.
    /// </summary>
    void OnClickMaterial(GameObject go)
    {

        var commonSlot = go.GetComponent<CommonItemSlot>();

        if (commonSlot == null)
        {
            return;
        }
        if (commonSlot.Item == null)
        {
            return;
        }

        if (commonSlot.Item.mitemcfg == null)
        {
            return;
        }

        var cfgId = commonSlot.Item.mitemcfg.id;

        var closeParam = new CloseParam();
        closeParam.name = "UI/Prefab/Craft/CraftPanel2";
        closeParam.funEx = "5";

        

        TipsManager.ShowMaterialOutPutPanel(cfgId, closeParam);
    }

    /// <summary>
    /// Shows the rolled effect options stored in the item's effect_temp and switches to the yes/no
    /// buttons. It also refreshes the material count, as UpdatePreview_recast does, and hides the
    /// money cost.
    /// </summary>
    public void ShowSpecialEffect()
    {
        if (_recastItem == null)
            return;
        canChangeAttrsParenet.SetActive(false);
        tmpAttrsParenet.SetActive(true);
        btnRecast.gameObject.SetActive(false);
        btnRecast_yes.gameObject.SetActive(true);
        btnRecast_no.gameObject.SetActive(true);
        moneyCost_Recast.SetActive(false);
        //临时显示特效
        CommonItem commonItem = new CommonItem();
        commonItem.item = _recastItem;
        commonItem.isNeedTips = true;
        commonItem.isShowItemName = true;
        previewslot_recast.UpdateCommonItemSlot(commonItem);

        var changeCfg = ManagerTemplate<CraftManager>.instance.GetSpecialEffectChangeCfg(_recastItem.itemcfg.subtype, _recastItem.itemcfg.level);


        if (changeCfg != null)
        {

            //消耗材料
            InvGameItem costItem = new InvGameItem(changeCfg.costGoods[0].cfgId, 0);
            CommonItem costCommonItem = new CommonItem();
            costCommonItem.item = costItem;
            costCommonItem.isNeedTips = true;
            costCommonItem.isShowItemName = true;
            cast_recast.UpdateCommonItemSlot(costCommonItem);
            cast_recast.OnClickCommonItemSlot = OnClickMaterial;
            //材料提示
            cast_num.text = string.Empty;


            var Count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(changeCfg.costGoods[0].cfgId);

            var num = changeCfg.costGoods[0].num;

            if (Count < num)
            {
                cast_num.text = ColorConst.colorString07 + Count + "/" + num;
                hasEnoughCast = false;
            }
            else
            {
                cast_num.text = ColorConst.colorStringA + Count + "/" + num;
                hasEnoughCast = true;
            }
        }


        //变更特效
        for (int i = 0; i < _recastItem.miteminfo.effect_temp.Length; i++)
        {
            GameObject tfs = null;
            if (i >= tmpAttrsList.Count)
            {
                Vector3 localPostion = tmpAttrTemplete.transform.localPosition;
                tfs = Instantiate(tmpAttrTemplete);
                tfs.transform.parent = tmpAttrTemplete.transform.parent;
                tfs.transform.localScale = tmpAttrTemplete.transform.localScale;
                tfs.transform.localPosition = localPostion;
                tmpAttrsList.Add(tfs.GetComponent<UIToggle>());

            }
            else
            {
                tfs = tmpAttrsList[i].gameObject;
            }

            tfs.SetActive(true);


            UILabel lab = tfs.GetComponentInChildren<UILabel>();
            if (null != lab)
            {
                var spcCfg = ManagerTemplate<CraftManager>.instance.GetSpecialEffectCfg(_recastItem.miteminfo.effect_temp[i].id);
                if (spcCfg != null)
                {
                    lab.text = ManagerTemplate<ItemManager>.instance.getEquipSpecialEffectDesc(spcCfg, _recastItem.miteminfo.effect_temp[i].args);
                }

            }

        }
        
        // Only the first rolled option starts selected; this sets the startsActive flag and the
        // current toggle values, then hides rows beyond the rolled options.
        for (int i = 0; i < tmpAttrsList.Count; i++)
        {
            tmpAttrsList[i].startsActive = false;
        }
        if (tmpAttrsList.Count > 0) tmpAttrsList[0].startsActive = true;
        for (int i = 0; i < tmpAttrsList.Count; i++)
        {
            tmpAttrsList[i].value = i == 0;
        }
        for (int i = _recastItem.miteminfo.effect_temp.Length; i < tmpAttrsList.Count; i++)
        {
            tmpAttrsList[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Set by UpdatePreview_recast from the first currency cost; OnClickbtnRecast opens the coin
    /// source panel while it is false.
    /// </summary>
    bool _isMoneyEnogh = false;
    /// <summary>
    /// Stores the flag for PlaySuccessEffect; with true, the evolution effects are switched off and
    /// turned back on through Invoke, as is done for recasting.
    /// </summary>
    public void PlaySuccessAni(bool _playEvolution)
    {
        playEvolution = _playEvolution;
        if(playEvolution)
        {
            evolutionUIEffectPanel.SetActive(false);
            evolutionEffect.SetActive(false);
            Invoke("PlaySuccessEffect", 0f);
        }
    }

    /// <summary>
    /// Does nothing unless PlaySuccessAni stored true.
    /// </summary>
    private void PlaySuccessEffect()
    {
        if(playEvolution)
        {
            evolutionUIEffectPanel.SetActive(true);
            evolutionEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Called through Invoke after OnClickbtnRecast_yes has switched both recast effect objects
    /// off.
    /// </summary>
    private void PlayRecastEffect()
    {
        recastUIEffectPanel.SetActive(true);
        recastEffect.SetActive(true);
    }
}
