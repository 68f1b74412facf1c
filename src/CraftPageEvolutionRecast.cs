/*
 * Drives the recast tab of the crafting panel, where an equipment item's special effect is
 * rerolled and one of the rolled candidates is kept. UpdatePreview_recast takes the chosen item
 * into _recastItem. It lists the effects the item's config can roll and works out whether the
 * player holds enough material and currency. The recast button sends GET_RANDOM_SPECIAL_EFFECT
 * through the PureMVC facade. ShowSpecialEffect then lists the candidates held in the item's
 * effect_temp as toggles, the confirm button sends CHANGE_SPECIAL_EFFECT with the picked position,
 * and the cancel button returns to the earlier view. ResetPreview_recast runs on enable and in
 * PreparePage_recast, clearing the selection and hiding everything that depends on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Config;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class CraftPageEvolutionRecast : UIViewBase
{
    public UIButton btnHelp;
    public GameObject moneyCost_Recast;
    public UILabel txtRecastCost;
    public UISprite spCurrency_Recast;
    
    public UIButton MoneyButton;

    /// <summary>
    /// Static so other code can read the last computed recast price. It stays -1 until
    /// UpdatePreview_recast finds a currency cost in the config, and it keeps the previous item's
    /// value until another cost is found.
    /// </summary>
    public static int RecastCost = -1;

    public UIToggle evolutionToggle;
    public UIToggle recastToggle;
    public UIToggle showTipToggle;

    public GameObject recastGroup;
    private Gradualecfg _recipe;
    private InvGameItem _evolutionItem;
    public InvGameItem evolutionItem
    {
        get
        {
            return this._evolutionItem;
        }
    }

    public UIButton btnRecast;
    public UIButton btnRecast_yes;
    public UIButton btnRecast_no;
    public CommonItemSlot previewslot_recast;
    public CommonItemSlot cast_recast;
    public UILabel cast_num;
    public UILabel curItemDesc;

    
    private InvGameItem _recastItem;
    public InvGameItem recastItem
    {
        get
        {
            return _recastItem;
        }
        set
        {
            _recastItem = value;
        }
    }

    public UIItemStorage storage_recast;

    /// <summary>
    /// canChangeAttrsParenet holds the effects the item can roll, and tmpAttrsParenet holds the
    /// rolled candidates waiting for a choice. The handlers below show only one of the two at a
    /// time.
    /// </summary>
    public GameObject canChangeAttrsParenet;
    public GameObject tmpAttrsParenet;

    public GameObject attrTemplete;
    public GameObject tmpAttrTemplete;
    /// <summary>
    /// Pools of cloned rows reused across items. Rows beyond the current count are hidden, not
    /// destroyed.
    /// </summary>
    private List<GameObject> attrsList = new List<GameObject>();
    private List<UIToggle> tmpAttrsList = new List<UIToggle>();
    /// <summary>
    /// Gates the recast button together with _isMoneyEnogh. Both are written only when a cost
    /// config is found, so otherwise they keep the last result.
    /// </summary>
    private bool hasEnoughCast = false;

    public GameObject recastEffect;
    public GameObject recastUIEffectPanel;

    public UIGrid SpecialEffectDescGrid;
    public UIScrollView SpecialEffectDescScrollView;

    /// <summary>
    /// Set together with RecastCost. It is true when the recast currency type is gold.
    /// </summary>
    public static bool RecastIsGold;
    private bool _isMoneyEnogh;
    /// <summary>
    /// Runs when the evolution toggle flips. In either state it shows the recast button and group
    /// and reloads the page through PreparePage_recast.
    /// </summary>
    private void onChangeToggle()
    {
        if(evolutionToggle.value)
        {
            btnRecast.gameObject.SetActive(true);
            recastGroup.SetActive(true);
            PreparePage_recast();
        }
            
        else
        {
            btnRecast.gameObject.SetActive(true);
            recastGroup.SetActive(true);
            PreparePage_recast();
        }
    }


    void OnEnable()
    {
        // Resetting first means no item from a previous visit is shown while the storage is being
        // refilled.
        ResetPreview_recast();
        // The fill request goes through DelayCallManager instead of being sent at once. Which
        // storage is filled depends on the evolution toggle's value when the callback runs.
        DelayCallManager.Instance().AddDelay(msg => { 

            if(evolutionToggle.value)
            {
                Facade.Instance.SendNotification("CRAFT_FILL_EVOLUTION_STORAGE");
            }
            else
            {
                Facade.Instance.SendNotification("CRAFT_FILL_RECAST_STORAGE");
            }
        
        }, null, 1, true, false, true);
    }

    // Use this for initialization
    void Start()
    {
            
        // onChangeToggle is added as an EventDelegate here and is removed again in OnDestroy.
        Pool.GetComponent<UIEventListener>(btnRecast).onClick = OnClickbtnRecast;
        Pool.GetComponent<UIEventListener>(btnRecast_yes).onClick = OnClickbtnRecast_yes;
        Pool.GetComponent<UIEventListener>(btnRecast_no).onClick = OnClickbtnRecast_no;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick = OnClickbtnHelp;
        Pool.GetComponent<UIEventListener>(MoneyButton).onClick = OnClickMoney;
        EventDelegate.Add(evolutionToggle.onChange, onChangeToggle);

        // The templates stay hidden, so only their clones appear as rows.
        attrTemplete.gameObject.SetActive(false);
        tmpAttrTemplete.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        EventDelegate.Remove(evolutionToggle.onChange, onChangeToggle);
    }


    void OnDisable()
    {
        // Dropping the selection on disable keeps the recast and confirm buttons from acting on an
        // item left over from the last visit.
        _recastItem = null;
    }

    private void OnClickbtnHelp(GameObject go)
    {
        // The help text shown depends on which tab the evolution toggle selects.
        if (evolutionToggle.value)
        {
            TextTip.show(7);
        }
        else
        {
            TextTip.show(19);
        }
    }

    private void OnClickbtnRecast_yes(GameObject go)
    {
        if (_recastItem == null)
        {
            TipsManager.ShowTip("请选择重铸的物品");
            return;
        }

        // pos is the 1-based index of the chosen candidate and defaults to 1 when no active toggle
        // is on. If several are on, the loop keeps the last one. For example, if the third row's
        // toggle is on, pos becomes 3.
        NetProtocol.EquipSpecialEffectChangeReq req = new NetProtocol.EquipSpecialEffectChangeReq();
        req.id = _recastItem.miteminfo.id;
        req.pos = 1;
        for (int i = 0; i < tmpAttrsList.Count; ++i)
        {
            if (tmpAttrsList[i].value && tmpAttrsList[i].gameObject.activeSelf)
            {
                req.pos = (byte)(i + 1);
            }
        }

        Facade.Instance.SendNotification(CraftCommand.NAME, req, "CHANGE_SPECIAL_EFFECT");
        MusicManager.instance.craftOperateSuccessMusic();
        // The effect objects are switched off before PlayRecastEffect switches them on. This makes
        // them run their OnEnable again even if they are still showing from an earlier confirm.
        recastUIEffectPanel.SetActive(false);
        recastEffect.SetActive(false);
        PlayRecastEffect();
    }

    private void OnClickbtnRecast_no(GameObject go)
    {
        // Cancel only changes visibility. No request is sent, and the item's effect_temp is left
        // as it is.
        canChangeAttrsParenet.SetActive(true);
        tmpAttrsParenet.SetActive(false);
        btnRecast.gameObject.SetActive(true);
        btnRecast_yes.gameObject.SetActive(false);
        btnRecast_no.gameObject.SetActive(false);
    }

    /// <summary>
    /// The checks run in order: item chosen, then material, then currency. The first one that fails
    /// opens the source panel for what is missing instead of sending the request.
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

        if (!_isMoneyEnogh)
        {
            OnClickMoney(null);
            return;
        }

        // Only the item id is sent. The candidates are read later by ShowSpecialEffect from the
        // item's effect_temp.
        NetProtocol.EquipSpecialEffectRandomReq req = new NetProtocol.EquipSpecialEffectRandomReq();
        req.id = _recastItem.miteminfo.id;
        Facade.Instance.SendNotification(CraftCommand.NAME, req, "GET_RANDOM_SPECIAL_EFFECT");
    }

    public void PreparePage_recast()
    {
        // If the parent panel is inactive, both it and this object are activated so the page can
        // be seen.
        if(!transform.parent.gameObject.activeInHierarchy)
        {
            transform.parent.gameObject.SetActive(true);
            gameObject.SetActive(true);
        }
        Facade.Instance.SendNotification("CRAFT_FILL_RECAST_STORAGE");
        ResetPreview_recast();
    }

    /// <summary>
    /// Needs _recastItem to be set, because UpdatePreview_recast reads the item's config and info
    /// right away.
    /// </summary>
    public void ChangeSpecialEffect()
    {
        UpdatePreview_recast(_recastItem);
    }

    private void OnClickMoney(GameObject go)
    {
        // Opens the source panel for coins. The close parameter names the craft panel prefab to
        // return to.
        int itemId = ConfigGroup.CURRENCY_GOODS_ID_COIN;
        CloseParam closeParam = new CloseParam();
        closeParam.name = "UI/Prefab/Craft/CraftPanel2";
        closeParam.funEx = "6";

        TipsManager.ShowMaterialOutPutPanel(itemId, closeParam);
    }

    private void OnClickMaterial(GameObject go)
    {
        // If the slot component, its item or the item's config is missing, the method returns
        // without opening anything.
        CommonItemSlot slot = go.GetComponent<CommonItemSlot>();
        if (slot == null)
        {
            return;
        }
        if (slot.Item == null)
        {
            return;
        }
        if (slot.Item.mitemcfg == null)
        {
            return;
        }
        int itemId = slot.Item.mitemcfg.id;
        CloseParam closeParam = new CloseParam();
        closeParam.name = "UI/Prefab/Craft/CraftPanel2";
        closeParam.funEx = "6";
        TipsManager.ShowMaterialOutPutPanel(itemId, closeParam);
    }

    public void ShowSpecialEffect()
    {
        if (_recastItem == null)
        {
            return;
        }
        // Switches to the candidate view. The rolled list is shown, confirm and cancel replace the
        // recast button, and the currency cost is hidden.
        canChangeAttrsParenet.SetActive(false);
        tmpAttrsParenet.SetActive(true);
        btnRecast.gameObject.SetActive(false);
        btnRecast_yes.gameObject.SetActive(true);
        btnRecast_no.gameObject.SetActive(true);
        moneyCost_Recast.SetActive(false);

        CommonItem item = new CommonItem();
        item.item = _recastItem;
        item.isNeedTips = true;
        item.isShowItemName = true;
        previewslot_recast.UpdateCommonItemSlot(item, CommonItemSlot.ShowLevelType.strength);

        // The cost config is found by item subtype and level, and only the first costGoods entry
        // is used. This repeats the material check from UpdatePreview_recast, so hasEnoughCast is
        // refreshed here too.
        SpecialEffectChangeCfg cfg = ManagerTemplate<CraftManager>.instance.GetSpecialEffectChangeCfg(_recastItem.itemcfg.subtype, _recastItem.itemcfg.level);
        if (cfg != null)
        {
            InvGameItem cgItem = new InvGameItem(cfg.costGoods[0].cfgId, 0, 0);
            CommonItem cItem = new CommonItem();
            cItem.item = cgItem;
            cItem.isNeedTips = true;
            cItem.isShowItemName = true;
            cast_recast.UpdateCommonItemSlot(cItem, CommonItemSlot.ShowLevelType.strength);
            cast_recast.OnClickCommonItemSlot = OnClickMaterial;

            cast_num.text = string.Empty;
            int ownCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.costGoods[0].cfgId);
            int costCount = cfg.costGoods[0].num;
            if (ownCount < costCount)
            {
                cast_num.text = ColorConst.colorString07 + ownCount + "/" + costCount;
                hasEnoughCast = false;
            }
            else
            {
                cast_num.text = ColorConst.colorStringA + ownCount + "/" + costCount;
                hasEnoughCast = true;
            }
        }

        // Rows are reused by index. Clones are made only when effect_temp has more entries than
        // the pool already holds.
        tmpAttrsList.ForEach((e) => e.gameObject.SetActive(false));
        for (int i = 0; i < _recastItem.miteminfo.effect_temp.Length; ++i)
        {
            GameObject attrTemp = null;
            if (i >= tmpAttrsList.Count)
            {
                Vector3 pos = tmpAttrTemplete.transform.localPosition;
                attrTemp = Instantiate(tmpAttrTemplete);
                attrTemp.transform.parent = tmpAttrTemplete.transform.parent;
                attrTemp.transform.localScale = tmpAttrTemplete.transform.localScale;
                attrTemp.transform.localPosition = pos;
                tmpAttrsList.Add(attrTemp.GetComponent<UIToggle>());
            }
            else
            {
                attrTemp = tmpAttrsList[i].gameObject;
            }
            attrTemp.SetActive(true);
            UILabel attrLabel = attrTemp.GetComponentInChildren<UILabel>();
            if (null != attrLabel)
            {
                SpecialEffectCfg effCfg = ManagerTemplate<CraftManager>.instance.GetSpecialEffectCfg(_recastItem.miteminfo.effect_temp[i].id);
                if (effCfg != null)
                {
                    string desc = ManagerTemplate<ItemManager>.instance.getEquipSpecialEffectDesc(effCfg, _recastItem.miteminfo.effect_temp[i].args);

                    // Regex.Match gives Index 0 when there is no digit, so a description without
                    // digits goes wholly into the value colour. For "Attack +15%", idx is 8,
                    // giving "Attack +" in colorStringA and "15%" in colorString06.
                    int idx = System.Text.RegularExpressions.Regex.Match(desc, @"\d").Index;

                    string namePart = ColorConst.colorStringA + desc.Substring(0, idx) + "[-]";
                    string valuePart = ColorConst.colorString06 + desc.Substring(idx);

                    // Closing the value colour right after each % with [-] and reopening
                    // colorStringA shows any text after the percent in the name colour again.
                    valuePart = valuePart.Replace("%", "%[-]" + ColorConst.colorStringA);


                    attrLabel.text = namePart + valuePart;
                }
                
            }

        }

        // startsActive only takes effect when a toggle initialises. The first candidate is marked
        // as the default choice, and the others are cleared from any earlier roll. value is set as
        // well for toggles that have already initialised.
        foreach(UIToggle t in tmpAttrsList)
        {
            t.startsActive = false;
            t.value = false;
        }
        if(tmpAttrsList.Count > 0)
        {
            tmpAttrsList[0].startsActive = true;
            tmpAttrsList[0].value = true;
        }
    }


    private void ResetPreview_recast()
    {
        // Clears both slots, shows the hint text and hides both lists and confirm/cancel, leaving
        // only the recast button.
        previewslot_recast.ResetSlotStyle();
        cast_recast.ResetSlotStyle();
        curItemDesc.text = OTManager.instance.GetOT("CRAFT_RECAST_HINT1", new string[0]);
        canChangeAttrsParenet.SetActive(false);
        tmpAttrsParenet.gameObject.SetActive(false);

        btnRecast.gameObject.SetActive(true);
        btnRecast_yes.gameObject.SetActive(false);
        btnRecast_no.gameObject.SetActive(false);
        _recastItem = null;

        recastUIEffectPanel.SetActive(false);
        moneyCost_Recast.SetActive(false);
    }

    private void ClickPreviwSlot(GameObject go)
    {
        // The tip is shown only when showTipToggle is on. If the evolution item has strengthening
        // or luck, StrengthLuck builds an item carrying those values, so the tip shows them.
        InvGameItem item = ManagerTemplate<CraftManager>.instance.GetGradualeOutput(_recipe);

        if (showTipToggle.value)
        {
            if (_evolutionItem.miteminfo.strengthen > 0 || _evolutionItem.luck > 0)
            {
                InvGameItem newItem = ManagerTemplate<AuctionManager>.instance.StrengthLuck(item.itemcfg.id, _evolutionItem.miteminfo.strengthen, (byte)_evolutionItem.luck, 1);
                NewNormalTips normalTips = ManagerTemplate<UIManager>.instance.CreateTips();
                normalTips.ShowTips(newItem, null);
            }
            else
            {
                NewNormalTips normalTips = ManagerTemplate<UIManager>.instance.CreateTips();
                normalTips.ShowTips(item, null);
            }
        }
    }

    private List<int> _specialEffectIds = new List<int>();
    /// <summary>
    /// The separator string becomes the character set '}' and ','. So "{12},{34}" splits into
    /// "{12", "", "{34", "" and yields 12 and 34. Pieces without '{' are skipped. Text after '{'
    /// that is not an integer makes int.Parse throw.
    /// </summary>
    private List<int> getSpecialEffectIds(string otherValue)
    {
        // The same list instance is cleared and returned on every call, so the next call
        // overwrites the caller's result.
        _specialEffectIds.Clear();
        string[] specialEffectStrs = otherValue.Split("},".ToCharArray());
        for (int i = 0; i < specialEffectStrs.Length; ++i)
        {
            int start = specialEffectStrs[i].IndexOf('{');
            if (start == -1)
            {
                continue;
            }
            int id = int.Parse(specialEffectStrs[i].Substring(start + 1, specialEffectStrs[i].Length - start - 1));
            _specialEffectIds.Add(id);
        }
        return _specialEffectIds;
    }

    public void UpdatePreview_recast(InvGameItem item)
    {
        // Stored first because every other handler reads _recastItem.
        _recastItem = item;
        CommonItem cItem = new CommonItem();
        cItem.item = _recastItem;
        cItem.isNeedTips = true;
        cItem.isShowItemName = true;
        previewslot_recast.UpdateCommonItemSlot(cItem, CommonItemSlot.ShowLevelType.strength);

        SpecialEffectChangeCfg cfg = ManagerTemplate<CraftManager>.instance.GetSpecialEffectChangeCfg(_recastItem.itemcfg.subtype, _recastItem.itemcfg.level);
        if (cfg != null)
        {
            InvGameItem cgItem = new InvGameItem(cfg.costGoods[0].cfgId, 0, 0);
            CommonItem cItem2 = new CommonItem();
            cItem2.item = cgItem;
            cItem2.isNeedTips = true;
            cItem2.isShowItemName = true;
            cast_recast.UpdateCommonItemSlot(cItem2, CommonItemSlot.ShowLevelType.strength);
            cast_recast.OnClickCommonItemSlot = OnClickMaterial;

            cast_num.text = string.Empty;
            int ownCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.costGoods[0].cfgId);
            int costCount = cfg.costGoods[0].num;
            if (ownCount < costCount)
            {
                cast_num.text = ColorConst.colorString07 + ownCount + "/" + costCount;
                hasEnoughCast = false;
            }
            else
            {
                cast_num.text = ColorConst.colorStringA + ownCount + "/" + costCount;
                hasEnoughCast = true;
            }
        }

        SpecialEffectCfg effCfg = null;
        // The current-effect label uses only the first special_effect entry. When that entry is
        // missing or has no config, the label keeps its earlier text.
        if (item.miteminfo.special_effect != null && item.miteminfo.special_effect.Length > 0)
        {
            effCfg = ManagerTemplate<CraftManager>.instance.GetSpecialEffectCfg(item.miteminfo.special_effect[0].id);
        }
        if (effCfg != null)
        {
            curItemDesc.text = "当前特效 ： " + ManagerTemplate<ItemManager>.instance.getEquipSpecialEffectDesc(effCfg, item.miteminfo.special_effect[0].args);
        }
        canChangeAttrsParenet.SetActive(true);
        tmpAttrsParenet.SetActive(false);

        btnRecast.gameObject.SetActive(true);
        btnRecast_yes.gameObject.SetActive(false);
        btnRecast_no.gameObject.SetActive(false);
        moneyCost_Recast.SetActive(true);

        // The rollable effects come from the item config's otherValue, not from the item instance.
        List<int> effIds = getSpecialEffectIds(item.itemcfg.otherValue);
        attrsList.ForEach((e) => e.gameObject.SetActive(false));
        for (int i = 0; i < effIds.Count; ++i)
        {
            GameObject attrTemp = null;
            if (i >= attrsList.Count)
            {
                Vector3 pos = attrTemplete.transform.localPosition;
                attrTemp = Instantiate(attrTemplete);
                attrTemp.transform.parent = attrTemplete.transform.parent;
                attrTemp.transform.localScale = attrTemplete.transform.localScale;
                attrTemp.transform.localPosition = pos;
                attrsList.Add(attrTemp);
            }
            else
            {
                attrTemp = attrsList[i].gameObject;
            }
            attrTemp.SetActive(true);
            UILabel attrLabel = attrTemp.GetComponentInChildren<UILabel>();
            if (null != attrLabel)
            {
                effCfg = ManagerTemplate<CraftManager>.instance.GetSpecialEffectCfg(effIds[i]);
                if (effCfg != null)
                {
                    string desc = effCfg.preview;
                    // Square brackets are swapped for full-width ones so NGUI does not read the
                    // config text as colour or markup tags.
                    string newdesc = desc.Replace('[', '【');
                    newdesc = newdesc.Replace(']', '】');

                    // This subtracts one so the character before the first digit also gets the
                    // value colour, such as a sign or an opening bracket. If the digit is the
                    // first character, or there is no digit at all, idx is kept at 0.
                    int idx = Math.Max(System.Text.RegularExpressions.Regex.Match(newdesc, @"\d").Index - 1, 0);

                    string namePart = ColorConst.colorStringA + newdesc.Substring(0, idx) + "[-]";
                    string valuePart = ColorConst.colorString06 + newdesc.Substring(idx);

                    valuePart = valuePart.Replace("%", "%[-]" + ColorConst.colorStringA);

                    attrLabel.text = namePart + valuePart;
                }
            }

            // This check sits inside the effect loop, so it runs once per listed effect with the
            // same result, using only the first costCurrency entry. When otherValue yields no ids,
            // the cost label, _isMoneyEnogh, RecastIsGold and RecastCost keep their earlier
            // values.
            if (cfg != null && cfg.costCurrency.Count > 0)
            {
                int own = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(cfg.costCurrency[0].type);
                string color = string.Empty;
                if (own < cfg.costCurrency[0].value)
                {
                    color = ColorConst.colorString07;
                    _isMoneyEnogh = false;
                }
                else
                {
                    color = ColorConst.colorStringA;
                    _isMoneyEnogh = true;
                }

                // The amount is formatted by SimpleCalculator, and the currency icon comes from
                // ItemManager by currency type.
                txtRecastCost.text = color + SimpleCalculator.FormatNum_Tenthousand(cfg.costCurrency[0].value, "f2");
                spCurrency_Recast.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(cfg.costCurrency[0].type);

                RecastIsGold = cfg.costCurrency[0].type == ConfigGroup.PLAYER_CURRENCY_GOLD;
                RecastCost = cfg.costCurrency[0].value;
            }
        }


        // Repositioned after rows are shown or hidden, so the grid lays out only the active rows
        // and the scroll view returns to its start.
        SpecialEffectDescGrid.Reposition();
        SpecialEffectDescScrollView.ResetPosition();
    }

    private void PlayRecastEffect()
    {
        // Shows the effect panel and the effect. OnClickbtnRecast_yes hides both just before
        // calling this.
        recastUIEffectPanel.SetActive(true);
        recastEffect.SetActive(true);
    }

}
