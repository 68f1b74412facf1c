/*
 * Drives one item slot widget built from NGUI parts: it fills an icon, quality frame, cooldown
 * overlay, count, level, strengthen text, status badges and glow effects from an InvGameItem, and
 * opens item tips on click or long press. Several entry points feed it. The UpdateSlot family
 * builds or reuses the scratch item field from a goods id. UpdateSlotInCostStyle shows a caller's
 * item with a preformatted cost string. The UpdateCommonItemSlot overloads load an item into the
 * reusable citem and pass it to the CommonItem overload, which paints every part. mitem is the
 * item that click, long press and cooldown act on, while mycitem records the CommonItem last
 * painted so the same object is not painted twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Config;

public class CommonItemSlot : UIViewBase
{
    public const string COLOR_CODE_RED = "[a3bed1]";
    /// <summary>
    /// UpdateSlot puts this in front of the owned count when hasNum covers num, and the count is
    /// then closed with [-].
    /// </summary>
    public const string COLOR_CODE_GREEN = "[44fd6c]";

    /// <summary>
    /// Passed negated as the third argument of SetItemIcon. When true, UpdateSlotColor hides the
    /// quality frame instead of showing it.
    /// </summary>
    public bool isIconAtlasInCommon;
    public UIButton btnSlot;
    public GameObject tipsPlace;
    public UISprite spItemIcon;
    public UISprite spItemColor;
    public UILabel txtItemName;
    public UILabel txtItemNum;
    public UILabel txtStrengthen;
    public GameObject iconBind;
    public GameObject iconCantUse;
    public GameObject iconLvLimit;
    public GameObject iconWillEquip;
    public GameObject icoNewAdd;
    public UIToggle togScoreMark;
    public UISprite border;
    public UISprite spItemCd;
    public UILabel txtItemLv;
    public GameObject equippedIcon;

    /// <summary>
    /// When false, UpdateSlot and UpdateSlotNum leave a count of exactly 1 blank. A count of 0 and
    /// any other positive count still print.
    /// </summary>
    public bool isShowCountOne;     //是否显示背包扩展的数量1 刷新显示数量

    private long mitemid;
    /// <summary>
    /// Decides whether a click opens the default tips popup. Every update entry point overwrites
    /// it, and UpdateSlotInCostStyle always sets it to false.
    /// </summary>
    private bool isShowTips = true;
    /// <summary>
    /// The item currently shown. The click, long-press, cooldown and frame helpers all read it, so
    /// UpdateSlotColor and ItemisCD must only run after it has been set.
    /// </summary>
    private InvGameItem mitem;

    /// <summary>
    /// Dark tint given to the icon copy on the cooldown sprite. The fill of that sprite then shows
    /// the remaining cooldown.
    /// </summary>
    private Color cdDefaultColor = new Color(45f / 255f, 2f / 255f, 2f / 255f);
    /// <summary>
    /// UpdateSlotName uses this white for the label color and the gradient top, so only the bottom
    /// of the gradient takes the item's color.
    /// </summary>
    private Color normalColor = new Color(1, 1, 1);

    /// <summary>
    /// Long-press tips run only when this is true. Ordinary clicks do not depend on it.
    /// </summary>
    public bool isNeedPress;

    public UILabel nTeShuLab;
    /// <summary>
    /// When set, a click calls this with the slot's GameObject in place of the default tips popup,
    /// and isShowTips is then ignored.
    /// </summary>
    public UIEventListener.VoidDelegate OnClickCommonItemSlot;
    /// <summary>
    /// The CommonItem that was last painted, compared by reference in
    /// UpdateCommonItemSlot(CommonItem). The wrapper overloads set it to null first so that the
    /// reused citem is always painted again.
    /// </summary>
    private CommonItem mycitem;
    /// <summary>
    /// One wrapper object that the id and item overloads mutate and reuse. Fields they do not set
    /// keep the values from earlier calls.
    /// </summary>
    private CommonItem citem = new CommonItem();

    public GameObject stren6_Effect;
    public GameObject stren10_Effect;
    public GameObject stren15_Effect;

    public GameObject goldenEffect;
    public GameObject greenEffect;
    private bool isGoldenEffect = false;
    private bool isGreenEffect = false;

    private bool isPress;
    /// <summary>
    /// Counts long-press ticks. PressTimeGrow adds 1 about once a second, and a release sets it
    /// back to 0.
    /// </summary>
    private float deltaTime;

    /// <summary>
    /// Waits one frame, then grows the slot from small to full size over mycitem.popOutTime seconds
    /// when mycitem.isPopup is set. Each frame it samples EaseUtil.easeOutBack between 0.3 and 1 by
    /// the elapsed fraction.
    /// </summary>
    IEnumerator _Popup()
    {
        // The isPopup check runs only after this wait, so it reads mycitem as it stands one frame
        // after the coroutine was started.
        yield return new WaitForEndOfFrame();

        if (this.mycitem.isPopup)
        {
            float time = 0;
            float scale = 1f;
            while (time < this.mycitem.popOutTime)
            {
                yield return new WaitForEndOfFrame();

                // The fraction is taken before time advances. With popOutTime 0.5 and 0.1 s
                // frames, the samples are 0, 0.2, 0.4, 0.6 and 0.8, and the scale is set to one
                // exactly after the loop ends.
                scale = EaseUtil.easeOutBack(0.3f, 1f, time / this.mycitem.popOutTime);
                time += Time.deltaTime;

                base.transform.localScale = new Vector3(scale, scale, 1f);
            }

            base.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Reads mycitem, which only UpdateCommonItemSlot sets. It therefore does not follow the
    /// UpdateSlot family and can differ from Item, which returns mitem.
    /// </summary>
    public InvGameItem slotitem
    {
        get
        {
            if (this.mycitem != null)
                return this.mycitem.item;

            return null;
        }
    }

    /// <summary>
    /// Hides nTeShuLab for an empty string and shows it with the text otherwise. A null argument
    /// does not equal string.Empty, so null shows the label.
    /// </summary>
    public void SetTeShuEx(string ex = "")
    {
        if (ex == string.Empty)
        {
            nTeShuLab.gameObject.SetActive(false);
        }
        else
        {
            nTeShuLab.gameObject.SetActive(true);
            nTeShuLab.text = ex;
        }
    }

    public void SetBackHei(bool isShow = true)
    {
        border.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Clears mitem and mycitem, blanks every assigned widget and turns off all effects. Because
    /// mycitem becomes null, the next UpdateCommonItemSlot call with any CommonItem paints in full.
    /// </summary>
    public void ResetSlotStyle()
    {
        mitem = null;
        mycitem = null;
        if (spItemIcon != null)
        {
            // The sprite name empty is used everywhere in this class as the blank icon.
            spItemIcon.spriteName = "empty";
        }
        if (spItemCd != null)
        {
            spItemCd.spriteName = "empty";
            spItemCd.gameObject.SetActive(false);
        }
        if (spItemColor != null)
        {
            spItemColor.gameObject.SetActive(false);
        }
        if (txtItemName != null)
        {
            txtItemName.text = string.Empty;
        }
        if (txtItemNum != null)
        {
            txtItemNum.text = string.Empty;
        }
        if (txtItemLv != null)
        {
            txtItemLv.text = string.Empty;
        }
        if (txtStrengthen != null)
        {
            txtStrengthen.text = string.Empty;
        }
        if (iconBind != null)
        {
            iconBind.SetActive(false);
        }
        if (iconCantUse != null)
        {
            iconCantUse.SetActive(false);
        }
        if (iconLvLimit != null)
        {
            iconLvLimit.SetActive(false);
        }
        if (iconWillEquip != null)
        {
            iconWillEquip.SetActive(false);
        }
        if (icoNewAdd != null)
        {
            icoNewAdd.SetActive(false);
        }
        if (togScoreMark != null)
        {
            togScoreMark.gameObject.SetActive(false);
        }
        if (border != null)
        {
            // The border is shown, not hidden, so an empty slot keeps its frame while the badges
            // go away.
            border.gameObject.SetActive(true);
        }
        if (equippedIcon != null)
        {
            equippedIcon.gameObject.SetActive(false);
        }

        EffectSetActive(false);
    }

    /// <summary>
    /// Sets all five effect objects to the same state. The implicit bool test on a Unity object
    /// also treats a destroyed object as missing.
    /// </summary>
    private void EffectSetActive(bool active)
    {
        if (stren6_Effect != null)
        {
            stren6_Effect.SetActive(active);
        }

        if (goldenEffect)
        {
            goldenEffect.SetActive(active);
        }

        if (stren10_Effect)
        {
            stren10_Effect.SetActive(active);
        }

        if (stren15_Effect)
        {
            stren15_Effect.SetActive(active);
        }

        if (greenEffect)
        {
            greenEffect.SetActive(active);
        }
    }

    public InvGameItem Item
    {
        get
        {
            return mitem;
        }
    }

    void Awake()
    {
        // Hides the cooldown overlay before any update runs, so slots without a cooldown never
        // show a stale overlay.
        if (spItemCd != null)
        {
            spItemCd.spriteName = "empty";
            spItemCd.gameObject.SetActive(false);
        }
        if (togScoreMark != null)
        {
            togScoreMark.transform.localPosition = Vector3.zero;
        }
    }

    void Start()
    {
        // Assigning onClick and onPress replaces any handler that was set before on that listener.
        Pool.GetComponent<UIEventListener>(btnSlot).onClick = OnClickbtnSlot;
        Pool.GetComponent<UIEventListener>(btnSlot).onPress = OnPressbtnSlot;
    }
    private void OnPressbtnSlot(GameObject go, bool state)
    {
        if (isNeedPress)
        {
            if (state)
            {
                // Runs the first tick at once and then once a second. The method is named by
                // string, so renaming PressTimeGrow breaks this call without a compile error.
                InvokeRepeating("PressTimeGrow", 0, 1);
            }
            else
            {
                // Only the long-press tick is cancelled, so any UpdateCDValue countdown started by
                // ItemisCD on this component keeps running.
                CancelInvoke("PressTimeGrow");
                deltaTime = 0;
            }
        }
    }

    /// <summary>
    /// Ticks at 0, 1 and 2 seconds raise deltaTime to 1, 2 and 3. Only the third tick passes the
    /// test, so tips open about two seconds after the press and the repeating stops.
    /// </summary>
    private void PressTimeGrow()
    {
        deltaTime++;
        if (deltaTime > 2)
        {
            if (mitem != null)
            {
                NewNormalTips nTip = ManagerTemplate<UIManager>.instance.CreateTips();
                nTip.ShowTips(this.mitem, null);

            }
            // deltaTime stays at 3 after this and is reset only on release.
            CancelInvoke("PressTimeGrow");
        }
    }

    /// <summary>
    /// Hiding btnSlot also removes the click and press handling until the button is shown again.
    /// </summary>
    public void HideBorders()
    {
        if (btnSlot)
        {
            btnSlot.gameObject.SetActive(false);
        }
        if (border)
        {
            border.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Works in three steps: first the special goods check, then the custom callback or the default
    /// tips, and last the new-item badge is hidden.
    /// </summary>
    void OnClickbtnSlot(GameObject go)
    {
        if (mitem != null)
        {
            // When any of these three panels is open, the special item below is treated like any
            // other item.
            bool quickShopPanelIsOpen = ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/BackPack/QuickShopPanel") ||
                ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Trade/TradBackPanel") ||
                ManagerTemplate<UIManager>.instance.isPanelShow(ResConfig.SELL_HALL_PANEL);
        
            // For goods id 291001 with none of those panels open, the panel at that path opens and
            // the method returns early. The callback, the tips and the hiding of the badge are
            // then skipped.
            if (mitem.itemcfg.id == 291001 && !quickShopPanelIsOpen)
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Role/ChangeNamePanel", false, string.Empty, 0, null, 100);
                return;
            }
        }

        // A custom callback takes priority, and with one set no tips open from here.
        if (OnClickCommonItemSlot != null)
        {
            OnClickCommonItemSlot(base.gameObject);
        }
        else if (mitem != null && isShowTips)
        {
            NewNormalTips nTip = ManagerTemplate<UIManager>.instance.CreateTips();
            nTip.ShowTips(this.mitem, null);
        }

        // This only hides the badge on this slot. NewGetGoodsList is not changed here.
        if (icoNewAdd != null)
        {
            icoNewAdd.SetActive(false);
        }
    }

    /// <summary>
    /// Scratch item for the id-based updates. The first call builds it from the id, and later calls
    /// replace its config in place. Because mitem and citem.item can refer to it, a later id update
    /// also changes what they show.
    /// </summary>
    InvGameItem item;

    public void setUILable(int si)
    {
        this.txtItemName.fontSize = si;
    }

    /// <summary>
    /// The badge is shown when NewGetGoodsList holds an entry with the same miteminfo.id. When
    /// miteminfo is null the badge is left as it was, but the glow is still updated from the config
    /// color.
    /// </summary>
    private void UpdateIsNewAdd(InvGameItem item)
    {
        if (item != null)
        {
            if (item.miteminfo != null)
            {
                int index = ManagerTemplate<ItemManager>.instance.NewGetGoodsList.FindIndex(e => e.miteminfo.id == item.miteminfo.id);
                if (index != -1)
                {
                    if (icoNewAdd != null)
                    {
                        icoNewAdd.SetActive(true);
                    }
                }
                else
                {
                    if (icoNewAdd != null)
                    {
                        icoNewAdd.SetActive(false);
                    }
                }
            }
            updateSoltColorEffect(item.itemcfg.color);
        }
    }

    /// <summary>
    /// Updates the usability badges from a config alone. The Goodscfg overload always applies the
    /// level-limit rules and has no isShowLevelLimit switch.
    /// </summary>
    public void ShowEx(Config.Goodscfg goodCfg)
    {
        if (this.iconCantUse != null)
        {
            UpdateUseStatus(goodCfg);
        }
    }

    /// <summary>
    /// Main id-based update. num -1 hides the count, and hasNum -1 drops the owned part. The bind
    /// badge comes from isBind, and tips follow isNeedTips.
    /// </summary>
    public void UpdateSlot(long id, UILabel nameLabel = null, bool isNeedTips = true, int num = -1, int hasNum = -1, bool isBind = false)
    {
        isShowTips = isNeedTips;

        // An id of 0 means an empty slot and takes the clearing branch below.
        if (id != 0)
        {
            if (item == null)
            {
                item = new InvGameItem(id, 0, 0);
            }
            else
            {
                // When the item is reused, an unknown id falls back to DefaultCfg, so a config is
                // always assigned and the later itemcfg reads have a value.
                Config.Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(id);
                if (cfg == null)
                {
                    cfg = ManagerTemplate<ItemManager>.instance.DefaultCfg();
                }
                item.mitemcfg = cfg;
                item.location = 0;
                item.total = 0;
            }
            mitem = item;

            // The icon is set before the other steps. UpdateIsNewAdd then sets the badge and the
            // glow for the same item.
            ManagerTemplate<AniResManager>.instance.SetItemIcon(spItemIcon, mitem.itemcfg.icon, !isIconAtlasInCommon);
            //item头像
            UpdateIsNewAdd(item);//是否最近获得

            // Here the bind badge follows the argument, not item info as in UpdateSlotBindStatus.
            if (iconBind)
            {
                iconBind.SetActive(isBind);
            }
            //物品cd
            if (mitem.itemcfg.cd > 0)
            {
                // Items with a configured cd get a dark copy of the icon on the overlay, and
                // ItemisCD later drives the fill of that overlay.
                if (spItemCd != null)
                {
                    ManagerTemplate<AniResManager>.instance.SetItemIconWithColor(spItemCd, mitem.itemcfg.icon, cdDefaultColor);
                    spItemCd.gameObject.SetActive(true);
                }
            }
            else
            {
                if (spItemCd != null)
                {
                    spItemCd.spriteName = "empty";
                    spItemCd.gameObject.SetActive(false);
                }
            }
            //物品名称
            if (nameLabel != null)
            {
                nameLabel.text = mitem.itemcfg.goodsName;
            }
            //道具品质
            if (spItemColor != null)
            {
                // UpdateSlotColor reads mitem, which was set above, and also updates the glow.
                UpdateSlotColor(isIconAtlasInCommon);
            }
            //物品数量
            if (txtItemNum != null)
            {
                // Stays blank only when no owned amount is given. Example: num 1, hasNum -1 and
                // isShowCountOne false give an empty text, but hasNum 3 with num 1 gives the green
                // 3 followed by a slash and 1.
                if ((num <= -1 || (num == 1 && !isShowCountOne)) && hasNum <= -1)
                {
                    txtItemNum.text = string.Empty;
                }
                else if (num == 0)
                {
                    // Zero prints as 0, and any owned amount is left out in that case.
                    txtItemNum.text = num.ToString();
                }
                else
                {
                    string needcountString = num.ToString();
                    string finalCost = string.Empty;
                    //数值大于万的 用万表示
                    if (num >= 10000)
                    {
                        // Example: num 25000 becomes 2.5 and formats with #0.0 to 2.5 plus the 万
                        // suffix. 12345 rounds to 1.2 with the same suffix.
                        float needs = num / 10000f;
                        needcountString = needs.ToString("#0.0") + "万";
                    }

                    string cFirst = string.Empty;
                    // The green prefix is added only when the owned amount covers the need.
                    // Otherwise no color code goes in front of it.
                    if (hasNum >= num)
                    {
                        cFirst = COLOR_CODE_GREEN;
                    }

                    // Example: hasNum 15000 with num 20000 gives 1.5万[-] / 2.0万 with no color
                    // prefix, because 15000 is less than 20000.
                    if (hasNum != -1)
                    {
                        if (hasNum >= 10000)
                        {
                            finalCost = cFirst + (hasNum / 10000f).ToString("#0.0") + "万[-] / ";
                        }
                        else
                        {
                            finalCost = cFirst + hasNum + "[-] / ";
                        }

                    }
                    else
                    {
                        finalCost = string.Empty;
                    }

                    txtItemNum.text = finalCost + needcountString;
                }
            }

            UpdateSlotLv(item);
            // The glow is also set inside UpdateIsNewAdd and UpdateSlotColor. This last call
            // decides its final state.
            updateSoltColorEffect(item.itemcfg.color);
            //只显示强化等级
            if (item.miteminfo != null)
            {
                UpdateSlotStrengthen(item.miteminfo);
            }
        }
        else
        {
            // Unlike ResetSlotStyle, this branch leaves mycitem, the bind and new badges, the
            // strengthen text and the border as they were. It clears nameLabel only when one is
            // passed.
            mitem = null;
            if (spItemIcon != null)
            {
                spItemIcon.spriteName = "empty";
            }
            if (spItemCd != null)
            {
                spItemCd.spriteName = "empty";
                spItemCd.gameObject.SetActive(false);
            }
            if (nameLabel != null)
            {
                nameLabel.text = string.Empty;
            }
            if (spItemColor != null)
            {
                spItemColor.gameObject.SetActive(false);
            }
            if (txtItemNum != null)
            {
                txtItemNum.text = string.Empty;
            }
            if (txtItemLv != null)
            {
                txtItemLv.text = string.Empty;
            }

            EffectSetActive(false);
        }
    }

    /// <summary>
    /// Differs from UpdateSlot in four ways: the name goes to txtItemName, tipsPlace is replaced,
    /// the count is colored instead of formatted, and there is no owned amount or bind flag.
    /// </summary>
    public void UpdateSlotWithLocalNameLabel(long id, int num, GameObject showtipsplace, bool isNeedTips = true)
    {
        isShowTips = isNeedTips;

        if (id != 0)
        {
            // tipsPlace is replaced only for a non-zero id, so an empty slot keeps the earlier
            // anchor.
            tipsPlace = showtipsplace;

            if (item == null)
            {
                item = new InvGameItem(id, 0, 0);
            }
            else
            {
                Config.Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(id);
                if (cfg == null)
                {
                    cfg = ManagerTemplate<ItemManager>.instance.DefaultCfg();
                }
                item.mitemcfg = cfg;
                item.location = 0;
                item.total = 0;
            }
            mitem = item;

            if (spItemIcon != null)
            {
                ManagerTemplate<AniResManager>.instance.SetItemIcon(spItemIcon, mitem.itemcfg.icon, !isIconAtlasInCommon);
                //item头像
                UpdateIsNewAdd(item);//是否最近获得
            }

            updateSoltColorEffect(item.itemcfg.color);

            //物品cd
            if (mitem.itemcfg.cd > 0)
            {
                if (spItemCd != null)
                {
                    ManagerTemplate<AniResManager>.instance.SetItemIconWithColor(spItemCd, mitem.itemcfg.icon, new Color(45f / 255f, 2f / 255f, 2f / 255f));
                    spItemCd.gameObject.SetActive(true);
                }
            }
            else
            {
                if (spItemCd != null)
                {
                    spItemCd.spriteName = "empty";
                    spItemCd.gameObject.SetActive(false);
                }
            }

            //物品名称
            if (txtItemName != null)
            {
                txtItemName.text = mitem.itemcfg.goodsName;
            }
            //道具品质
            if (spItemColor != null)
            {
                UpdateSlotColor(isIconAtlasInCommon);
            }
            //物品数量
            if (txtItemNum != null)
            {
                // -1 hides the count, 0 prints in red and positive counts print raw in green, so
                // 25000 shows as 25000. UpdateSlot and UpdateSlotNum set only the text, so this
                // color stays on the label afterwards.
                if (num <= -1)
                {
                    txtItemNum.text = string.Empty;
                }
                else if (num == 0)
                {
                    txtItemNum.text = num.ToString();
                    txtItemNum.color = Color.red;
                }
                else
                {
                    txtItemNum.text = num.ToString();
                    txtItemNum.color = Color.green;
                }
            }
            UpdateSlotLv(item);
            //只显示强化等级

            if (item.miteminfo != null)
            {
                UpdateSlotStrengthen(item.miteminfo);
            }
        }
        else
        {
            // Clears the same widgets as the empty branch of UpdateSlot, but clears txtItemName
            // instead of a passed label.
            mitem = null;
            if (spItemIcon != null)
            {
                spItemIcon.spriteName = "empty";
            }
            if (spItemCd != null)
            {
                spItemCd.spriteName = "empty";
                spItemCd.gameObject.SetActive(false);
            }
            if (txtItemName != null)
            {
                txtItemName.text = string.Empty;
            }
            if (spItemColor != null)
            {
                spItemColor.gameObject.SetActive(false);
            }
            if (txtItemNum != null)
            {
                txtItemNum.text = string.Empty;
            }
            if (txtItemLv != null)
            {
                txtItemLv.text = string.Empty;
            }

            EffectSetActive(false);
        }
    }

    /// <summary>
    /// Reading this property adds a SpriteAtlasLoader to the icon object the first time and returns
    /// the existing one after that. spItemIcon must be assigned.
    /// </summary>
    public SpriteAtlasLoader SpItemAtlasLoader
    {
        get
        {
            if (spItemIcon.GetComponent<SpriteAtlasLoader>() == null)
                return spItemIcon.gameObject.AddComponent<SpriteAtlasLoader>();
            else
                return spItemIcon.gameObject.GetComponent<SpriteAtlasLoader>();
        }
    }

    public void UpdateEquippedIconShow(bool isShow)
    {
        if (equippedIcon != null)
        {
            equippedIcon.gameObject.SetActive(isShow);
        }
    }

    public void UpdateSlot(long id, Vector3 pos, UILabel nameLabel = null, bool isNeedTips = true)
    {
        // tipsPlace is moved even when the id is 0, so it must be assigned on every call.
        this.UpdateSlot(id, nameLabel, isNeedTips);
        tipsPlace.transform.localPosition = pos;
    }

    //显示数量的
    public void UpdateSlotWithNum(long id, Vector3 tipspos = default(Vector3), int num = -1, UILabel nameLabel = null, bool isNeedTips = true, int hasNum = -1, bool bind = false)
    {
        // Passes on the count, the owned amount and the bind flag. Without tipspos the default
        // zero vector moves tipsPlace to its parent's origin.
        this.UpdateSlot(id, nameLabel, isNeedTips, num, hasNum, bind);
        tipsPlace.transform.localPosition = tipspos;
    }

    //花费类型显示 此时情况 item不为空  当item 为空的时候默认物品名为 defaultItemname
    public void UpdateSlotInCostStyle(InvGameItem item, string coststring, string defaultItemname = "")
    {
        // A cost display never opens tips on click. mitem becomes the caller's own item rather
        // than the scratch item, and the count label shows coststring exactly as given.
        isShowTips = false;

        if (item != null)
        {
            mitem = item;

            if (spItemIcon != null)
            {
                ManagerTemplate<AniResManager>.instance.SetItemIcon(spItemIcon, mitem.itemcfg.icon, !isIconAtlasInCommon);
                //item头像
                UpdateIsNewAdd(item);//是否最近获得
            }

            if (mitem.itemcfg.cd > 0)
            {
                if (spItemCd != null)
                {
                    ManagerTemplate<AniResManager>.instance.SetItemIconWithColor(spItemCd, mitem.itemcfg.icon, cdDefaultColor);
                    spItemCd.gameObject.SetActive(true);
                }
            }
            else
            {
                if (spItemCd != null)
                {
                    spItemCd.spriteName = "empty";
                    spItemCd.gameObject.SetActive(false);
                }
            }

            //道具品质
            if (spItemColor != null)
            {
                UpdateSlotColor(isIconAtlasInCommon);
            }
            //花费
            if (txtItemNum != null)
            {
                txtItemNum.text = coststring;
            }
            //花费物品名称
            if (txtItemName != null)
            {
                txtItemName.text = item.itemcfg.goodsName;
            }
            UpdateSlotLv(item);
            //只显示强化等级

            if (item.miteminfo != null)
            {
                UpdateSlotStrengthen(item.miteminfo);
            }

            updateSoltColorEffect(item.itemcfg.color);
        }
        else //显示默认
        {
            // On a null item the name label shows defaultItemname instead of being cleared, so a
            // cost row can still name what it asks for.
            mitem = null;

            if (spItemIcon != null)
            {
                spItemIcon.spriteName = "empty";
            }
            if (spItemCd != null)
            {
                spItemCd.spriteName = "empty";
            }
            if (spItemColor != null)
            {
                spItemColor.gameObject.SetActive(false);
            }
            if (txtItemNum != null)
            {
                txtItemNum.text = string.Empty;
            }
            if (txtItemLv != null)
            {
                txtItemLv.text = string.Empty;
            }
            if (txtItemName != null)
            {
                txtItemName.text = defaultItemname;
            }

            EffectSetActive(false);
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name, and callers pass the field. Needs mitem and
    /// spItemColor to be set. When false, the frame sprite comes from mitem.colorsprite and is
    /// sized to its pixels.
    /// </summary>
    void UpdateSlotColor(bool isIconAtlasInCommon = false)
    {
        if (!isIconAtlasInCommon)
        {
            spItemColor.gameObject.SetActive(true);
            spItemColor.spriteName = mitem.colorsprite;
            spItemColor.MakePixelPerfect();
        }
        else
        {
            spItemColor.gameObject.SetActive(false);

        }

        this.updateSoltColorEffect(mitem.itemcfg.color);
    }

    /// <summary>
    /// Used by the CommonItem path. It ignores isIconAtlasInCommon and always shows the frame for a
    /// non-null item, while a null item leaves the frame unchanged.
    /// </summary>
    void UpateSlotColorNew(InvGameItem item)
    {
        if (item != null)
        {
            this.spItemColor.gameObject.SetActive(true);
            spItemColor.spriteName = item.colorsprite;
            spItemColor.MakePixelPerfect();
        }
    }
    /// <summary>
    /// For the strength type it shows strengthen in orange, or else stone_lv without color, or else
    /// nothing. For the spirt type it shows spirit_lv in blue. Example: strengthen 12 gives the
    /// orange +12 and turns on stren10_Effect.
    /// </summary>
    void UpdateSlotStrengthen(ClientGoodsInfo iteminfo, ShowLevelType levelType = ShowLevelType.strength)
    {
        if (txtStrengthen != null)
        {
            switch (levelType)
            {
                case ShowLevelType.strength:
                    if (iteminfo.strengthen > 0)
                    {
                        txtStrengthen.text = "[ffa024]+" + iteminfo.strengthen + "[-]";
                    }
                    else if (iteminfo.stone_lv > 0)
                    {
                        txtStrengthen.text = "+" + iteminfo.stone_lv;
                    }
                    else
                    {
                        txtStrengthen.text = string.Empty;
                    }
                    break;
                case ShowLevelType.spirt:
                    if (iteminfo.spirit_lv > 0)
                    {
                        txtStrengthen.text = "[6bcfff]+" + iteminfo.spirit_lv + "[-]";
                    }
                    else
                    {
                        txtStrengthen.text = string.Empty;
                    }
                    break;
            }

            // A tier turns on only its own effect and leaves the other two as earlier calls set
            // them. Only the branch below 6 turns off all three. All of this runs only when
            // txtStrengthen is assigned.
            if (iteminfo.strengthen >= 15)
            {
                if (stren15_Effect)
                {
                    stren15_Effect.SetActive(true);
                }
            }
            else if (iteminfo.strengthen >= 10)
            {
                if (stren10_Effect)
                {
                    stren10_Effect.SetActive(true);
                }
            }
            else if (iteminfo.strengthen >= 6)
            {
                if (stren6_Effect)
                {
                    stren6_Effect.SetActive(true);
                }
            }
            else
            {
                if (stren6_Effect)
                {
                    stren6_Effect.SetActive(false);
                }
                if (stren10_Effect)
                {
                    stren10_Effect.SetActive(false);
                }
                if (stren15_Effect)
                {
                    stren15_Effect.SetActive(false);
                }
            }
        }
    }

    public void UpdateCommonItemSlot(long itemid, int itemnum, bool showtips = true, bool isShowLevelLimit = false, ShowLevelType levelType = ShowLevelType.strength)
    {
        // Setting mycitem to null makes the reference check in the CommonItem overload pass even
        // though citem is the same object.
        this.mycitem = null;
        if (citem == null)
        {
            citem = new CommonItem();
        }
        else
        {
            if (item == null)
            {
                item = new InvGameItem(itemid, 0, itemnum);
            }
            else
            {
                Config.Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(itemid);
                if (cfg == null)
                {
                    cfg = ManagerTemplate<ItemManager>.instance.DefaultCfg();
                }
                item.mitemcfg = cfg;
                item.location = 0;
                // total carries itemnum. For example, 5 reaches UpdateSlotNum and is formatted
                // there.
                item.total = itemnum;
            }
        }
        // This overload does not set isShowItemName, hasBorder or the label overrides, so they
        // keep the values earlier calls gave citem.
        citem.item = item;
        citem.isNeedTips = showtips;
        citem.isShowLevelLimit = isShowLevelLimit;
        //只显示强化等级
        UpdateCommonItemSlot(citem, ShowLevelType.strength);
    }

    /// <summary>
    /// Sets only the item and the tips flag on citem. The level-limit, name and border flags keep
    /// their earlier values.
    /// </summary>
    public void UpdateCommonItemSlot(InvGameItem item, bool showtips, ShowLevelType type = ShowLevelType.strength)
    {
        this.mycitem = null;
        this.citem.item = item;
        this.citem.isNeedTips = showtips;

        UpdateCommonItemSlot(citem, type);
    }

    /// <summary>
    /// Fill fraction at the start of the current cooldown. Each UpdateCDValue tick removes one
    /// hundredth of it.
    /// </summary>
    private float mPrecet;
    // 显示cd状态
    public void ItemisCD(float time)
    {
        // CancelInvoke with no arguments stops every Invoke on this component, including the
        // long-press PressTimeGrow tick.
        this.CancelInvoke();

        // time is scaled by 1000 against cd. Example: time 3 with cd 10000 gives 0.3. Needs mitem
        // to be set, and a cd of 0 gives a float infinity or NaN instead of an exception.
        mPrecet = time * 1000 / mitem.itemcfg.cd;
        this.spItemCd.fillAmount = mPrecet;
        ManagerTemplate<AniResManager>.instance.SetItemIconWithColor(spItemCd, mitem.itemcfg.icon, new Color(45f / 255f, 2f / 255f, 2f / 255f));
        // Splits the countdown into 100 ticks. For time 3 the tick is 0.03 s, each tick removes
        // 0.003, and 0.3 reaches 0 after about 3 seconds.
        float td = time / 100;
        this.InvokeRepeating("UpdateCDValue", 0, td);
    }

    /// <summary>
    /// Stops all invokes once the fill reaches 0 or less. Float rounding can make the last step go
    /// slightly below 0.
    /// </summary>
    private void UpdateCDValue()
    {
        this.spItemCd.fillAmount -= mPrecet / 100;
        if (this.spItemCd.fillAmount <= 0f)
        {
            this.CancelInvoke();
        }
    }

    /// <summary>
    /// The only wrapper that sets every citem flag. Its isShowLevelLimit defaults to true, while
    /// the id overload defaults it to false.
    /// </summary>
    public void UpdateCommonItemSlot(InvGameItem item, bool showtips, bool showname, bool showborder = true, ShowLevelType type = ShowLevelType.strength, bool isShowLevelLimit = true)
    {
        this.mycitem = null;
        this.citem.item = item;
        this.citem.isNeedTips = showtips;
        this.citem.isShowLevelLimit = isShowLevelLimit;
        this.citem.isShowItemName = showname;
        this.citem.hasBorder = showborder;
        UpdateCommonItemSlot(citem, type);
    }

    /// <summary>
    /// Calls SetHighestGrade on the first random property whose is_best equals 4. This overwrites
    /// the level text, which is why it runs after UpdateSlotLv.
    /// </summary>
    void CheckRandQuality()
    {
        if (mitem.miteminfo != null && mitem.miteminfo.rand_property_list != null && mitem.miteminfo.rand_property_list.Length > 0)
        {
            for (int i = 0; i < mitem.miteminfo.rand_property_list.Length; i++)
            {
                if (mitem.miteminfo.rand_property_list[i].is_best == 4)
                {
                    SetHighestGrade();

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Public and unguarded: txtItemLv must be assigned. It replaces any level text with this fixed
    /// marked text.
    /// </summary>
    public void SetHighestGrade()
    {
        txtItemLv.text = "[ffff00]极品";
        txtItemLv.enabled = true;
    }

    public void UpdateCommonItemSlot(CommonItem citem, ShowLevelType type = ShowLevelType.strength)
    {
        // Passing the same CommonItem again does nothing. A null argument only sets mycitem to
        // null and paints nothing.
        if (this.mycitem != citem)
        {
            this.mycitem = citem;
            if (this.mycitem != null)
            {
                isShowTips = this.mycitem.isNeedTips;

                if (this.mycitem.item != null)
                {
                    InvGameItem item = this.mycitem.item;
                    // 物品icon
                    this.mitem = item;
                    if (spItemIcon != null)
                    {
                        ManagerTemplate<AniResManager>.instance.SetItemIcon(spItemIcon, this.mitem.itemcfg.icon, !isIconAtlasInCommon);
                        //item头像
                        UpdateIsNewAdd(item);//是否最近获得
                    }

                    //物品cd
                    if (this.mitem.itemcfg.cd > 0)
                    {
                        if (this.spItemCd != null)
                        {
                            ManagerTemplate<AniResManager>.instance.SetItemIconWithColor(this.spItemCd, this.mitem.itemcfg.icon, cdDefaultColor);
                            this.spItemCd.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (this.spItemCd != null)
                        {
                            this.spItemCd.spriteName = "empty";
                            this.spItemCd.gameObject.SetActive(false);
                        }
                    }

                    // 物品品质
                    if (spItemColor != null)
                    {
                        // This path uses UpateSlotColorNew, so the quality frame shows even when
                        // isIconAtlasInCommon is true.
                        UpateSlotColorNew(item);
                    }
                    // 物品数量
                    UpdateSlotNum(item);
                    // 物品名
                    UpdateSlotName(item);
                    // item 等级
                    UpdateSlotLv(item);

                    //检查2个额外属性是否满足极品数量
                    CheckRandQuality();

                    // 物品强化
                    if (item.miteminfo != null)
                    {
                        // Strengthen runs after the count, name, level and rand-quality steps, and
                        // type chooses between the strengthen and spirit text.
                        UpdateSlotStrengthen(item.miteminfo, type);
                    }
                    // 展示提示
                    if (this.mycitem.showTipsPlace != null)
                    {
                        // tipsPlace changes only when the CommonItem supplies an anchor. Otherwise
                        // the earlier anchor stays.
                        tipsPlace = this.mycitem.showTipsPlace;
                    }
                    //是否绑定
                    if (iconBind != null && item.miteminfo != null)
                    {
                        UpdateSlotBindStatus(item);
                    }
                    //是否可用
                    if (iconCantUse != null)
                    {
                        // The argument is the same object as mycitem here, which UpdateUseStatus
                        // reads for its item.
                        UpdateUseStatus(citem);
                    }
                    //是否可装备，装备是否更优
                    if (togScoreMark != null)
                    {
                        UpdateEquipCompareScore();
                    }
                    //是否有边框
                    if (border != null)
                    {
                        border.gameObject.SetActive(this.mycitem.hasBorder);
                    }
                    //是否有弹动动画
                    if (gameObject.activeInHierarchy)
                    {
                        // Unity cannot start a coroutine on an inactive object, so hidden slots
                        // skip the pop animation.
                        StartCoroutine(_Popup());
                    }
                    // Called last so that the glow for this item's color decides the final state.
                    this.updateSoltColorEffect(this.mycitem.item.itemcfg.color);
                }
                else
                {
                    // ResetSlotStyle also sets mycitem to null, so painting the same CommonItem
                    // again after it gets an item paints in full.
                    ResetSlotStyle();//空时初始化
                }
            }
        }
    }

    /// <summary>
    /// Colors 4 and 6 turn on only the golden effect, 5 turns on only the green one, and any other
    /// value turns both off, so at most one is on.
    /// </summary>
    void updateSoltColorEffect(int Color)
    {
        switch (Color)
        {
            case 4:
            case 6:
                {
                    if (goldenEffect)
                    {
                        goldenEffect.SetActive(true);
                    }
                    if (greenEffect)
                    {
                        greenEffect.SetActive(false);
                    }
                    break;
                }
            case 5:
                {
                    if (greenEffect)
                    {
                        greenEffect.SetActive(true);
                    }
                    if (goldenEffect)
                    {
                        goldenEffect.SetActive(false);
                    }
                    break;
                }
            default:
                {

                    if (goldenEffect)
                    {
                        goldenEffect.SetActive(false);
                    }

                    if (greenEffect)
                    {
                        greenEffect.SetActive(false);
                    }

                    break;
                }
        }
    }
    void UpdateSlotBindStatus(InvGameItem item)
    {
        // The caller has already checked that miteminfo and iconBind are not null.
        if (item.miteminfo.bind == ConfigGroup.GOOD_BIND_TYPE_BIND)
        {
            iconBind.SetActive(true);
        }
        else
        {
            iconBind.SetActive(false);
        }
    }

    void UpdateSlotLv(InvGameItem item)
    {
        // The text is cleared first, so items without specialShow show nothing. The literal string
        // null counts as missing, and otherwise the text is wrapped in the item's color code and
        // closed with [-].
        if (txtItemLv != null)
        {
            txtItemLv.text = string.Empty;
            if (!string.IsNullOrEmpty(item.itemcfg.specialShow) && item.itemcfg.specialShow != "null")
            {
                string itemColorCode = ManagerTemplate<ItemManager>.instance.GetColorCode(item.itemcfg);
                txtItemLv.text = "[" + itemColorCode + "]" + item.itemcfg.specialShow + "[-]";
            }
        }
    }

    /// <summary>
    /// Prefers mycitem.itemNameLabel over txtItemName and hides the chosen label when
    /// isShowItemName is false. The gradient runs from white to GetItemColor only when
    /// isGradientItemName is set.
    /// </summary>
    void UpdateSlotName(InvGameItem item)
    {   
        UILabel nameLabel;
        if (this.mycitem.itemNameLabel != null)
        {
            nameLabel = this.mycitem.itemNameLabel;
        }
        else
        {
            nameLabel = txtItemName;
        }

        if (nameLabel != null)
        {
            if (this.mycitem.isShowItemName)
            {
                nameLabel.text = item.itemcfg.goodsName;
                nameLabel.gameObject.SetActive(true);
                if (this.mycitem.isGradientItemName)
                {
                    nameLabel.applyGradient = true;
                    nameLabel.color = normalColor;
                    nameLabel.gradientTop = normalColor;
                    nameLabel.gradientBottom = GetItemColor(item.itemcfg);
                }
            }
            else
            {
                nameLabel.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// An override label hides the built-in txtItemNum. The rules are: -1 or less is blank, 1 is
    /// blank unless isShowCountOne, and 0 prints as 0. A non-zero overtotal then replaces the text
    /// with the colorStringA prefix.
    /// </summary>
    void UpdateSlotNum(InvGameItem item)
    {
        UILabel numLabel;
        if (this.mycitem.itemNumLabel != null)
        {
            numLabel = this.mycitem.itemNumLabel;
            this.txtItemNum.gameObject.SetActive(false);
        }
        else
        {
            numLabel = txtItemNum;
            this.txtItemNum.gameObject.SetActive(true);
        }

        if (numLabel != null)
        {
            if (item.total <= -1 || (item.total == 1 && !isShowCountOne))
            {
                numLabel.text = string.Empty;
            }
            else if (item.total == 0)
            {
                numLabel.text = item.total.ToString();
            }
            else
            {
                numLabel.text = SimpleCalculator.FormatNum_Tenthousand_NoPoint(item.total);
            }

            if (item.overtotal != 0)
            {
                numLabel.text = ColorConst.colorStringA + SimpleCalculator.FormatNum_Tenthousand_NoPoint(item.overtotal);
            }
        }        
    }
    Color GetItemColor(Config.Goodscfg goodscfg)
    {
        return InvGameItem.GetColor(goodscfg);
    }

    // 使用状态
    void UpdateUseStatus(Config.Goodscfg itemcfg)
    {
        // CanUse is checked first and clears all three badges. CanUse_S shows will-equip and adds
        // the level badge when LevelEnoughUse fails. Anything else shows can't-use and will-equip.
        if (ManagerTemplate<ItemManager>.instance.CanUse(itemcfg))
        {
            if (iconCantUse != null)
            {
                iconCantUse.SetActive(false);
            }

            if (iconWillEquip != null)
            {
                iconWillEquip.SetActive(false);
            }
            if (iconLvLimit != null)
            {
                iconLvLimit.SetActive(false);
            }
        }
        else if (ManagerTemplate<ItemManager>.instance.CanUse_S(itemcfg))
        {
            if (iconWillEquip != null)
            {
                iconWillEquip.SetActive(true);
            }

            if (iconCantUse != null)
            {
                iconCantUse.SetActive(false);
            }

            if (iconLvLimit != null)
            {
                iconLvLimit.SetActive(!ManagerTemplate<ItemManager>.instance.LevelEnoughUse(itemcfg));
            }
        }
        else
        {
            if (iconCantUse != null)
            {
                iconCantUse.SetActive(true);
            }

            if (iconWillEquip != null)
            {
                iconWillEquip.SetActive(true);
            }
            if (iconLvLimit != null)
            {
                iconLvLimit.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same three states as the config overload, but only when isShowLevelLimit is set, and false
    /// clears every badge. It reads mycitem.item rather than cit.item, and its only caller passes
    /// the same object.
    /// </summary>
    void UpdateUseStatus(CommonItem cit)
    {
        if (cit.isShowLevelLimit)
        {
            if (ManagerTemplate<ItemManager>.instance.CanUse(mycitem.item.itemcfg))
            {
                if (iconCantUse != null)
                {
                    iconCantUse.SetActive(false);
                }

                if (iconWillEquip != null)
                {
                    iconWillEquip.SetActive(false);
                }
                if (iconLvLimit != null)
                {
                    iconLvLimit.SetActive(false);
                }
            }
            else if (ManagerTemplate<ItemManager>.instance.CanUse_S(mycitem.item.itemcfg))
            {
                if (iconWillEquip != null)
                {
                    iconWillEquip.SetActive(true);
                }

                if (iconCantUse != null)
                {
                    iconCantUse.SetActive(false);
                }

                if (iconLvLimit != null)
                {
                    iconLvLimit.SetActive(!ManagerTemplate<ItemManager>.instance.LevelEnoughUse(mycitem.item.itemcfg));
                }
            }
            else
            {
                if (iconCantUse != null)
                {
                    iconCantUse.SetActive(true);
                }

                if (iconWillEquip != null)
                {
                    iconWillEquip.SetActive(true);
                }
                if (iconLvLimit != null)
                {
                    iconLvLimit.SetActive(false);
                }
            }
        }
        else
        {
            if (iconCantUse != null)
            {
                iconCantUse.SetActive(false);
            }

            if (iconWillEquip != null)
            {
                iconWillEquip.SetActive(false);
            }
            if (iconLvLimit != null)
            {
                iconLvLimit.SetActive(false);
            }
        }                
    }

    /// <summary>
    /// Only type 1 is compared, and the item must also pass CanEquip. GreaterThanEquip returning -1
    /// leaves the mark visible and off, 0 hides it and 1 turns it on. Any other value keeps it
    /// visible with its earlier value.
    /// </summary>
    void UpdateEquipCompareScore()
    {
        //只有装备类型的需要显示比较
        if (mycitem.item.itemcfg.type != 1)
        {
            togScoreMark.gameObject.SetActive(false);
        }
        else if (ManagerTemplate<ItemManager>.instance.CanEquip(mycitem.item.itemcfg))	//是否能装备
        {
            togScoreMark.gameObject.SetActive(true);
            int greatThan = ManagerTemplate<ItemManager>.instance.GreaterThanEquip(mycitem.item);
            switch (greatThan)
            {
                case -1:
                    {
                        togScoreMark.value = false;
                        break;
                    }
                case 0:
                    {
                        togScoreMark.gameObject.SetActive(false);
                        break;
                    }
                case 1:
                    {
                        togScoreMark.value = true;
                        break;
                    }
            }
        }  
        else
        {
            togScoreMark.gameObject.SetActive(false);
        }
    }

    public void UpdateEquipCompare()
    {
        // UpdateEquipCompareScore reads mycitem.item, so there is nothing to compare before a
        // CommonItem has been painted.
        if (mycitem != null)
        {
            UpdateEquipCompareScore();
        }
    }

    /// <summary>
    /// Turns the better mark on without any comparison, and does nothing when togScoreMark is not
    /// assigned.
    /// </summary>
    public void SetBetterScore()
    {
        if (togScoreMark)
        {
            togScoreMark.gameObject.SetActive(true);
            togScoreMark.value = true;
        }
    }

    /// <summary>
    /// strength shows the strengthen or stone level, and spirt shows the spirit level. The
    /// strengthen-tier effects follow strengthen either way.
    /// </summary>
    public enum ShowLevelType
    {
        strength,
        spirt
    }
}
