/*
 * Fills and sizes an NGUI item tooltip. ShowTips and ShowTipsGuildStorage call _UpdateTips, which
 * gets a TipsExData from TipsManager and fills in the title, slot, price or recycle text and
 * header lines. It then walks the sorted property entries, using TotalHeight as a downward layout
 * cursor. Begin clears the layout state from the previous item. End turns the summed heights into
 * a background height for SetBack, which positions the tip, mask, frame, scroll view and
 * colliders. Setters such as SetTipsType, SetStone, SetCompute and AddCompare are read by
 * _UpdateTips, so they must be called before ShowTips.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;
using System.Linq;
using System;
using NetProtocol;
using PrireLin.Managers;

public class NewNormalTips : UIViewBase {
    public UIScrollView scroView;
    public UIPanel scroViewPanel;
    public UISprite MoneyIcon;
    public GameObject goMoney;
    public GameObject RecycleObj;
    public UILabel TxtRecycleStatus;
    public UILabel TxtContributeStatus;
    public UILabel EquipStage;
    public UISprite spPriceIcon;
    public UILabel txtPrice;
    public UISprite ImgPriceBg;
    public GameObject goPrice;
    public UILabel zhulingLabel;
    public UISprite Frame;
    public UISlider ZhulingSlider;
    public UISprite QualtySprite;

    public GameObject nNoraml;
    public UILabel nTitle;
    public UILabel nItemDec0;
    public UILabel nItemDec1;
    public UILabel txtBind;
    public UILabel txtType;

    public GameObject nNoraml1;
    public UILabel nLabPowr;
    public UILabel nTypeLab;
    public UILabel nLvLab;
    public UILabel nCarreLab;
    public GameObject equippedIcon;

    public GameObject nItemPos;
    public UISprite nBack;
    /// <summary>
    /// Created on the first _UpdateTips under nItemPos and reused after that. When it exists and
    /// the tip is equipment, End adds a flat 50 pixels instead of the price-row height.
    /// </summary>
    private CommonItemSlot mSlot;

    public List<UISprite> nStoneList = new List<UISprite>();

    public UILabel nEndLab;
    public GameObject nEndObject;

    public UIWidget nStoneWid;
    public UILabel nMoney;
    public UIButton nNewTempButton;

    //新的数据
    public Action<string, NewNormalTips> nTempBtEvent;
    /// <summary>
    /// Buttons reused across InitTipBt calls. Entries beyond the current dictionary are hidden, not
    /// removed. End still keeps the background at least 60 pixels per entry, whether the entry is
    /// hidden or not.
    /// </summary>
    private List<UIButton> nNewButtonList = new List<UIButton>();
    /// <summary>
    /// Keyed by btKey, so adding a second entry with an existing key replaces the first.
    /// </summary>
    private Dictionary<string, MyBtData> mMyBtDataList = new Dictionary<string, MyBtData>();
    public class MyBtData {
        public string btName;
        public string btKey;
        public MyBtData(string name,string key) {
            btName = name;
            btKey = key;
        }
    }


    /// <summary>
    /// Stays 0 until InitTipBt shows at least one button, then becomes 320. End uses it as a
    /// minimum height for equipment tips.
    /// </summary>
    float mMinHeight;//默认高度

    public UIWidget nComputeWid;
    public UILabel txtBasicProperty;
    public UILabel txtSpecialDesc;
    public UILabel txtRandProperty;
    public UILabel txtZhulinProperty;
    public UILabel txtSuitProperty;
    public UILabel txtGemstoneProperty;
    public UILabel txtSuitList;
    public UILabel txtSuitPropertyDetail;
    public UILabel txtLucky;
    public UILabel txtDonateName;
    public UISprite line;
    public GameObject itemBody;

    //数量计算
    public UIButton nAddBt;
    public UIButton nJianBt;
    public UIButton nMaxBt;
    public UIInput nItemValue;
    /// <summary>
    /// Chosen quantity. UpdateItemValue keeps it between 1 and mMaxValue. _UpdateTips sets
    /// mMaxValue to the stack total when the compute widget is shown.
    /// </summary>
    private int mCurValue = 1;
    private int mMaxValue = 1;
    /// <summary>
    /// Filled through AddCompare. When it is non-empty, _UpdateTips shows the first item in the
    /// nComputTips clone and passes the second item, if any, as that clone's next item. mKeyName
    /// holds the key strings in the same index order.
    /// </summary>
    private List<InvGameItem> mCompareInvGameItem = new List<InvGameItem>();
    private List<string> mKeyName = new List<string>();

    private bool mIsShowCompute;
    
    /// <summary>
    /// Clones of nTempPkTips, sized to TipsExData.nProPk. SetBack shifts the tip left when this
    /// list is non-empty and sets a fixed y of 310 when it has more than one entry.
    /// </summary>
    private List<PkTips> mPkTipsList = new List<PkTips>();


    public UILabel nIsBindLab;

    public TipsExData nCurTipsExData;

    private int mTouBaoTimes;
    private GemstoneColumnInfo mGemStoneColumnInfo;

    private bool mIsActive;

    public PkTips nTempPkTips;

    public GameObject nMask;

    private TIPS_TYPE mTipsType;

    public ClonePrefab nComputTips;

    public UIButton nCloseBt;

    /// <summary>
    /// The item ChangeBt shows next. It is set by SetCompareTip and may be null when only one
    /// compare item was added.
    /// </summary>
    private InvGameItem nNextInvGameItem;


    /// <summary>
    /// Set by SetCompareTip. SetBack then leaves this tip's position and its mask position as they
    /// are.
    /// </summary>
    private bool mCompareTip;

    public UISprite nIsEquip;

    public bool isShow = true;
    /// <summary>
    /// Copied from TipsExData.isEquip in _UpdateTips. setBasicProperty can later set it to true for
    /// type 1 items, and End and SetBack read the final value.
    /// </summary>
    public bool isEquip = false;


    private void Awake() {
        // AdjustDepth shifts the depth of every widget under this object by 300, which places the
        // tooltip's widgets above lower-depth UI.
        NGUITools.AdjustDepth(gameObject, 300);
    }

    public void SetTipsType(TIPS_TYPE tt)
    {
        mTipsType = tt;
    }

    public void AddItem()
    {
        mCurValue += 1;
        UpdateItemValue();
    }

    public void JianItem()
    {
        mCurValue -= 1;
        UpdateItemValue();
    }

    public void MaxItem()
    {
        mCurValue = mMaxValue;
        UpdateItemValue();
    }

    public int GetCurSelectNum()
    {
        return mCurValue;
    }

    /// <summary>
    /// Clamps first, then sets the button states. For example, with mMaxValue 5 and mCurValue 6,
    /// the value becomes 5 and both nAddBt and nMaxBt are disabled. With mMaxValue 1, nJianBt,
    /// nAddBt and nMaxBt are all disabled.
    /// </summary>
    private void UpdateItemValue()
    {
        if (mCurValue <= 1)
        {
            mCurValue = 1;
        }
        if (mCurValue > mMaxValue)
        {
            mCurValue = mMaxValue;
        }
        nJianBt.isEnabled = mCurValue != 1;
        nAddBt.isEnabled = mCurValue != mMaxValue;
        nMaxBt.isEnabled = mCurValue != mMaxValue;
        nItemValue.value = mCurValue.ToString();
    }

    public void SetIsActive(bool isAcitve)
    {
        mIsActive = isAcitve;
    }

    public void SetCompute(bool show = true)
    {
        mIsShowCompute = show;
        nComputeWid.gameObject.SetActive(show);
    }


    /// <summary>
    /// Drives AddBtLis as a small command sequence. An empty name with an empty key clears the
    /// dictionary. Each name/key pair is then added. An empty name with a non-empty key builds the
    /// buttons. The callback is stored last. keys must be at least as long as name.
    /// </summary>
    public void CreateBtList(string[] name, string[] keys, Action<string, NewNormalTips> nEventBt)
    {
        AddBtLis(string.Empty, string.Empty);
        for (int s = 0; s < name.Length; s++)
        {
            AddBtLis(name[s], keys[s]);
        }
        AddBtLis(string.Empty, "xxxx");
        nTempBtEvent = nEventBt;
    }

    /// <summary>
    /// An empty name is a command, not data. With an empty key it clears the dictionary; otherwise
    /// it rebuilds the buttons from the dictionary. For a real name, isAdd false removes the key if
    /// it is present, and missing keys are ignored.
    /// </summary>
    public void AddBtLis(string name,string key,bool isAdd = true) {
        if (name == string.Empty) {
            if (key == string.Empty) {
                mMyBtDataList.Clear();
            } else {
                InitTipBt(mMyBtDataList);
            }
            return;
        }
        if (isAdd) {
            mMyBtDataList[key] = new MyBtData(name, key);
        } else {
            if (mMyBtDataList.ContainsKey(key)) {
                mMyBtDataList.Remove(key);
            }
        }
    }



    void ClickNewButton(GameObject go)
    {
        if (nTempBtEvent != null)
        {
            // go.name was set to the button's key in InitTipBt, so the callback receives the key,
            // not the visible label.
            nTempBtEvent(go.name,this);
        }
    }

    /// <summary>
    /// Button order follows the enumeration order of mbs.Keys. Each visible button is renamed to
    /// its key so ClickNewButton can report it. mHBt counts the buttons made visible.
    /// </summary>
    void InitTipBt(Dictionary<string, MyBtData> mbs) {
        ManagerTemplate<UIManager>.instance.getCloneList<UIButton>(nNewTempButton, nNewTempButton.gameObject, new Vector3(8, 64, 0), 1, mbs.Count, nNewButtonList);
        nNewTempButton.gameObject.SetActive(false);
        List<string> mKeys = new List<string>(mbs.Keys);
        int mHBt = 0;
        for (int k = 0; k < nNewButtonList.Count; k++)
        {
            // Plain assignment replaces any handler left from an earlier build, so repeated
            // InitTipBt calls do not stack click handlers.
            Pool.GetComponent<UIEventListener>(nNewButtonList[k]).onClick = ClickNewButton;
            if (k < mbs.Count) {
                nNewButtonList[k].gameObject.name = mKeys[k];
                nNewButtonList[k].SetButtonLabel(mbs[mKeys[k]].btName);
                nNewButtonList[k].gameObject.SetActive(true);
                mHBt+=1;
            } else {
                nNewButtonList[k].gameObject.SetActive(false);
            }
        }
        // If at least one button is shown, the minimum height becomes 320, and the background
        // grows right away if it is currently shorter.
        if (mHBt > 0) {
            mMinHeight = 320;
            if (mMinHeight > nBack.height) {
                SetBack((int)mMinHeight);
            }
        }
    }

    

    /// <summary>
    /// TotalHeight is the running y cursor for sections, offsetHeight adds extra height for
    /// descriptions and special effects, and subPropertyHeight is a single 27-pixel correction End
    /// subtracts. frameStartYPosi is a one-time downward shift that SetBack applies to the frame
    /// and scroll view.
    /// </summary>
    float TotalHeight;
    float descHeight;
    float offsetHeight;
    float MAXLINE = 6;
    float subPropertyHeight;
    float frameStartYPosi;
    float xStartPos = 5;

    List<UIWidget> mWidgetList = new List<UIWidget>();
    List<GameObject> mPropertyRows = new List<GameObject>();
    /// <summary>
    /// Must run before any layout in _UpdateTips. It resets every height accumulator and destroys
    /// the property rows cloned for the previous item, so rows do not pile up across calls.
    /// </summary>
    private void Begin()
    {
        mWidgetList.Clear();
        TotalHeight = 0;
        descHeight = 0;
        offsetHeight = 0;
        subPropertyHeight = 0;
        frameStartYPosi = 0;
        for (int i = 0; i < mPropertyRows.Count; i++)
        {
            Destroy(mPropertyRows[i]);
        }
        mPropertyRows.Clear();
    }

    /// <summary>
    /// Example: TotalHeight 200, offsetHeight 0, not equipment, and goPrice active with
    /// txtPrice.height 20 give 200+24+20+34 = 278. Subtracting a subPropertyHeight of 27 gives 251.
    /// That is under the 576 cap and over 3 buttons × 60, so SetBack(251) is called.
    /// </summary>
    private void End()
    {
        float mHeight = TotalHeight + offsetHeight;
        if (mSlot != null&&isEquip) {
            mHeight += 50;
        } else {
            if (goPrice.activeInHierarchy)
            {
                mHeight += 24 + txtPrice.height + 34;
            }
            else
            {
                mHeight += 54;
            }
        }

        if (mHeight < mMinHeight&&isEquip)
        {
            mHeight = (int)mMinHeight;
        }
        // The subtraction comes after the minimum-height check, so an equipment tip can end up up
        // to 27 pixels below mMinHeight.
        mHeight -= subPropertyHeight;

        if (mHeight > 576)
        {
            mHeight = 576;
        }
        if (mHeight<nNewButtonList.Count*60) {
            mHeight = nNewButtonList.Count *60;
        }
        SetBack((int)mHeight);
    }

    /// <summary>
    /// For equipment, heights of 396 or more become 576, and smaller heights gain 180. So 300
    /// becomes 480, giving nBack.height 498, while 400 gives 594. Non-equipment tips just add the
    /// 18-pixel margin.
    /// </summary>
    private void SetBack(int height) {
        if (isEquip) {
            if (height >= 396) {
                height = 576;
            } else {
                height += 180;
            }
        }
        nBack.height = height + 18;

        int mXPosi = nBack.width / 2;
        int mYPosi = nBack.height / 2;
        // When PK comparison tips exist, the tip moves a third of its width to the left. With more
        // than one, the vertical offset is fixed at 310 instead of half the height.
        if (mPkTipsList.Count > 0)
        {
            mXPosi -= nBack.width / 3;
            if (mPkTipsList.Count > 1)
            {
                mYPosi = 310;
            }
        }
        if (!mCompareTip)
        {
            // The mask gets the negated offset of the tip.
            gameObject.transform.localPosition = new Vector3(-mXPosi, mYPosi, 0);
            nMask.gameObject.transform.localPosition = new Vector3(mXPosi, -mYPosi, 0);
        }
        nEndObject.transform.localPosition = nBack.gameObject.transform.localPosition + new Vector3(nBack.width / 2 - 11, 26 - nBack.height, 0);

        if (isEquip) {
            // The shift is applied once and then reset to 0. Later SetBack calls, such as the one
            // from InitTipBt, therefore do not move the frame, scroll view or clip region again.
            if (frameStartYPosi != 0) {
                Frame.gameObject.transform.localPosition = new Vector3(Frame.gameObject.transform.localPosition.x, Frame.gameObject.transform.localPosition.y - frameStartYPosi, 0);
                scroView.gameObject.transform.localPosition = new Vector3(scroView.gameObject.transform.localPosition.x, scroView.gameObject.transform.localPosition.y - frameStartYPosi / 2, 0);
                scroView.panel.baseClipRegion = new Vector4(scroView.panel.baseClipRegion.x, scroView.panel.baseClipRegion.y, scroView.panel.baseClipRegion.z, scroView.panel.baseClipRegion.w - frameStartYPosi);
                frameStartYPosi = 0;
            }
            // The frame height is derived from the final background height and the frame's own y
            // offset, so it must be set after nBack.height.
            Frame.height = nBack.height + (int)Frame.transform.localPosition.y - 38;
        }
        Frame.gameObject.SetActive(isEquip);
        scroView.enabled = isEquip;

        BoxCollider bc = null;
        bc = nBack.GetComponent<BoxCollider>();
        // Both colliders are rebuilt from the current widget sizes, with their centers placed half
        // a size down and to the right of the widget origin.
        bc.center = new Vector2(nBack.width / 2, -nBack.height / 2);
        bc.size = new Vector2(nBack.width, -nBack.height);

        bc = Frame.GetComponent<BoxCollider>();
        bc.center = new Vector2(Frame.width / 2, -Frame.height / 2);
        bc.size = new Vector2(Frame.width, -Frame.height);
        scroView.ResetPosition();
        // Added after positioning and collider sizing, so the 27-pixel recycle row extends the
        // background but not the collider, frame or end-label placement.
        nBack.height += _addToBackHeigh;
    }

    void AddWidget(UIWidget go) {
        mWidgetList.Add(go);
    }


    /// <summary>
    /// Returns go's local position moved down by its height, which is where a widget stacked right
    /// below it would go.
    /// </summary>
    Vector3 AutoNextPos(UIWidget go) {
        Vector3 mV = go.gameObject.transform.localPosition;
        mV.y -= go.height;
        return mV;
    }

    public void SetTouBaoTimece(int times)
    {
        mTouBaoTimes = times;
    }

    public void SetStone(GemstoneColumnInfo stone) {
        mGemStoneColumnInfo = stone;
    }

    public void CloseTips() {
        ManagerTemplate<UIManager>.instance.CloseTips();
    }

    public void AddCompare(InvGameItem item,string keyName) {
        mCompareInvGameItem.Add(item);
        mKeyName.Add(keyName);
    }

    /// <summary>
    /// Stores the caller's list reference, so later swaps in ChangeBt change that same list. Hiding
    /// the mask and close button leaves those controls to the main tip.
    /// </summary>
    public void SetCompareTip(InvGameItem igi, List<string> keyName)
    {
        mCompareTip = true;
        mKeyName = keyName;
        nNextInvGameItem = igi;
        nMask.SetActive(false);
        nCloseBt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Swaps the first two keys, then trades places between the shown item and the queued one. The
    /// current item becomes the next item, and the previously queued item is shown.
    /// </summary>
    public void ChangeBt()
    {
        if (mKeyName.Count > 1)
        {
            string s = mKeyName[0];
            mKeyName[0] = mKeyName[1];
            mKeyName[1] = s;
        }
        InvGameItem mLast = nNextInvGameItem;
        SetCompareTip(nCurTipsExData.nItem, mKeyName);
        ShowTips(mLast, null);
    }

    public void ShowTips(long id) {
        // Builds a bare InvGameItem from the id with zero for the other two constructor arguments,
        // then takes the normal path.
        ShowTips(new InvGameItem(id, 0, 0));
    }

    public void ShowTips(InvGameItem item, List<InvGameItem> allEquips = null) {
        _UpdateTips(item, false, allEquips);
    }
    public void ShowTipsGuildStorage(InvGameItem item, bool isDonate = false) {
        _UpdateTips(item, false, null, true, isDonate);
    }

    int _addToBackHeigh = 0;
    /// <summary>
    /// The order matters. Begin clears the previous layout, the header and price blocks set widget
    /// states that End reads (goPrice active), the property loop advances TotalHeight, and End
    /// sizes the background before any compare tip is shown.
    /// </summary>
    private void _UpdateTips(InvGameItem item, bool isActive = false, List<InvGameItem> allEquips = null, bool isFromGuildStorage = false, bool isDonate = false) {
        isShow = true;
        Begin();

        ZhulingSlider.gameObject.SetActive(false);
        zhulingLabel.text = string.Empty;

        // Every setter value collected so far (tips type, TouBao times, active flag, gem column,
        // compare items) goes into the content lookup.
        TipsExData mTempData = ManagerTemplate<TipsManager>.instance.GetAllTipsContentForSunny(mTipsType, item, mTouBaoTimes, mIsActive, mGemStoneColumnInfo, mCompareInvGameItem, allEquips);
        mTempData.nItem = item;
        nCurTipsExData = mTempData;
        isEquip = mTempData.isEquip;
        mTempData.gCfg = item.itemcfg;

        if (mSlot == null) {
            mSlot = ManagerTemplate<UIManager>.instance.createItemSlot(nItemPos);
        }

        // level stays 0 for items without miteminfo. When allEquips is passed, the level comes
        // from checkingPlayerStrenInfo by equip part; otherwise it comes from the local lookup.
        int level = 0;
        bool isPlayer = false;
        if (item.miteminfo != null)
        {
            StrenInfo sInfo;
            if (allEquips != null)
            {
                sInfo = ManagerTemplate<PlayerManager>.instance.GetOtherPlayerStrenInfoByLoc(ManagerTemplate<PlayerManager>.instance.checkingPlayerStrenInfo, (byte)item.EquipPart);
            }
            else
            {
                sInfo = ManagerTemplate<PlayerManager>.instance.GetStrenInfoByLoc((byte)item.EquipPart);
            }
            level = sInfo == null ? 0 : sInfo.lv;
        }
        else
        {
            mSlot.txtItemLv.text = string.Empty;
        }
        
        if (item.miteminfo != null && level != 0)
        {
            // A non-zero level is shown as "+level" after the name, wrapped in the color prefix
            // from GetColorRandomProperty and closed by "[-]".
            nTitle.text = item.itemcfg.goodsName + ManagerTemplate<ItemManager>.instance.GetColorRandomProperty(item.itemcfg.color) + "  +" + level + "[-] ";
        }
        else
        {
            nTitle.text = item.itemcfg.goodsName;
        }

        RecycleObj.SetActive(false);
        _addToBackHeigh = 0;
        TxtContributeStatus.text = ColorConst.colorString05 + "捐献：" + (item.itemcfg.donatePrice <= 0 ? "不可捐献" : item.itemcfg.donatePrice + " 公会币");
        // An item counts as not recyclable when it cannot be sold or decomposed and gives no exp,
        // unless it comes from guild storage. Type 1 items then show the recycle row, which adds
        // 27 to the background; others keep the price row with only the text.
        if (item.itemcfg.sell == 0 && item.itemcfg.canDecompose == 0 && item.itemcfg.exp <= 0 && !isFromGuildStorage)
        {
            goMoney.SetActive(false);
            spPriceIcon.gameObject.SetActive(false);
            txtPrice.text = "该物品不可回收";
            int mPriceX = -txtPrice.width / 2;
            txtPrice.gameObject.transform.localPosition = new Vector3(mPriceX, 0, 0);
            if (item.itemcfg.type == 1)
            {
                TxtRecycleStatus.text = ColorConst.colorString05 + "回收：不可回收";
                RecycleObj.SetActive(true);
                _addToBackHeigh = 27;
                goPrice.SetActive(false);
            }
            else
            {
                goPrice.SetActive(true);
            }
        }
        else
        {
            MoneyIcon.spriteName = "JS_gold";
            if (item.itemcfg.type == 1 || isFromGuildStorage)
            {
                // Guild storage shows the total over the whole stack. For example, a
                // guildDonateReward of 5 with total 3 shows 15 in donate mode; otherwise
                // donatePrice × total is shown.
                if (isFromGuildStorage)
                {
                    goMoney.SetActive(true);
                    MoneyIcon.spriteName = "299996";
                    if (isDonate)
                    {
                        nMoney.text = "捐献价格 : " + (item.itemcfg.guildDonateReward * item.total);
                    }
                    else
                    {
                        nMoney.text = (item.itemcfg.donatePrice * item.total).ToString();
                    }
                }
                else
                {
                    goMoney.SetActive(false);
                    RecycleObj.SetActive(true);
                    _addToBackHeigh = 27;
                    // Chooses what to show for recycling: exp first, then sellPrice, otherwise a
                    // fixed fallback label.
                    if (item.itemcfg.exp > 0)
                    {
                        TxtRecycleStatus.text = ColorConst.colorString05 + "回收：" + item.itemcfg.exp + " 经验";
                    }
                    else if (item.itemcfg.sellPrice > 0)
                    {
                        TxtRecycleStatus.text = ColorConst.colorString05 + "回收：" + item.itemcfg.sellPrice + " 金币";
                    }
                    else
                    {
                        TxtRecycleStatus.text = ColorConst.colorString05 + "回收：特殊道具";
                    }
                }
                goPrice.SetActive(false);
            }
            else
            {
                goMoney.SetActive(false);
                goPrice.SetActive(true);
                txtPrice.text = "价格：" + item.itemcfg.sellPrice;
                // Centers the label and icon as a pair. A label 80 wide and an icon 20 wide put
                // the label at x -50 and the icon at -50+80 = 30.
                int mPriceX = -(txtPrice.width + spPriceIcon.width) / 2;
                txtPrice.gameObject.transform.localPosition = new Vector3(mPriceX, 0, 0);
                spPriceIcon.gameObject.SetActive(true);
                spPriceIcon.gameObject.transform.localPosition = new Vector3(mPriceX + txtPrice.width, 0, 0);
            }
        }
        nIsEquip.gameObject.SetActive(mTempData.isEquip);
        scroView.enabled = isEquip;

        int mSlotTotal = -1;
        // Passes -1 instead of the count for stacks of one or fewer.
        if (item.total > 1)
        {
            mSlotTotal = item.total;
        }
        mSlot.UpdateSlot(item.itemcfg.id, null, false, mSlotTotal, -1, item.miteminfo != null ? item.miteminfo.bind == ConfigGroup.GOOD_BIND_TYPE_BIND : false);

        // Starts red and switches to blue when the player's career matches the item or the item
        // allows any career.
        string mCarreText = "[ff0000]" + OTManager.instance.GetOT(item.requireJob.ToString()) + "[-]";
        if (PlayerManager.me.career == item.itemcfg.career || item.itemcfg.career == ConfigGroup.CAREER_UNLIMITED) {
            mCarreText = "[6bcefe]" + OTManager.instance.GetOT(item.requireJob.ToString()) + "[-]";
        }
        if (item.itemcfg.goodsStage == "0") {
            item.itemcfg.goodsStage = "";
        }
        bool mHaveSpceiEX = item.mitemcfg.otherValue.Length > 2;
        bool mHaveItemExEx = item.miteminfo != null && item.miteminfo.special_effect != null && item.miteminfo.special_effect.Length > 0;
        string nColorType = "COLOR_C_" + item.itemcfg.color;
        nColorType = OTManager.instance.GetOT(nColorType);
        // A zero ItemPower selects the plain-item layout (nNoraml). Otherwise the equipment header
        // (nNoraml1) with score, color type, level and career is used.
        if (mTempData.ItemPower == 0)
        {
            line.gameObject.SetActive(true);
            nNoraml.SetActive(true);
            nNoraml1.SetActive(false);
            nItemDec0.color = Color.white;
            if (PlayerManager.me.lv < item.itemcfg.level || PlayerManager.me.inner_lv < item.itemcfg.innerLevel)
            {
                nItemDec0.text = "[ff0000]使用等级：" + (item.itemcfg.innerLevel > 0 ? item.itemcfg.innerLevel + "转" : "") + (item.itemcfg.level > 0 ? item.itemcfg.level + "级" : "") + "[-]";
            }
            else
            {
                nItemDec0.text = "[6bcefe]使用等级：" + (item.itemcfg.innerLevel > 0 ? item.itemcfg.innerLevel + "转" : "") + (item.itemcfg.level > 0 ? item.itemcfg.level + "级" : "") + "[-]";
            }
            nItemDec0.text += "\n[6bcefe]适用职业：[-]" + mCarreText;
            nItemDec1.text = item.itemcfg.intro;
            // Without extra property entries, the line sits under the level/career text and the
            // intro goes below it. Otherwise the line goes under the intro and the heights are
            // seeded so the property sections start below both.
            if (mTempData.nProEx.Count == 0)
            {
                line.gameObject.transform.localPosition = new Vector3(line.gameObject.transform.localPosition.x, nItemDec0.gameObject.transform.localPosition.y - nItemDec0.height, line.gameObject.transform.localPosition.z);
                nItemDec1.gameObject.transform.localPosition = new Vector3(nItemDec1.gameObject.transform.localPosition.x, line.gameObject.transform.localPosition.y - 15, nItemDec1.gameObject.transform.localPosition.z);
            }
            else
            {
                line.gameObject.transform.localPosition = new Vector3(line.gameObject.transform.localPosition.x, nItemDec1.gameObject.transform.localPosition.y - nItemDec1.height, line.gameObject.transform.localPosition.z);
                TotalHeight = nItemDec1.height - 15;
                offsetHeight = nItemDec0.height + 70;
            }

            // descHeight is added to, not assigned; Begin resets it for each item shown.
            descHeight += 20;
            descHeight += line.height + nItemDec1.height + 15 + nItemDec0.height;
            // Keeps a TotalHeight already seeded by the nProEx branch; otherwise uses descHeight.
            TotalHeight = TotalHeight == 0 ? descHeight : TotalHeight;
        }
        else
        {
            line.gameObject.SetActive(false);
            nNoraml.SetActive(false);
            nNoraml1.SetActive(true);
            nLabPowr.text = "评分 :  " + ManagerTemplate<ItemManager>.instance.GetEquipScore(mTempData.gCfg.id, mHaveItemExEx ? item.miteminfo.special_effect[0].id : -1);
            nTypeLab.text = nColorType;
            nLvLab.color = Color.white;
            if (PlayerManager.me.lv < item.itemcfg.level || PlayerManager.me.inner_lv < item.itemcfg.innerLevel)
            {
                nLvLab.text = "[6bcefe]等级：[-][ff0000]" + (item.itemcfg.innerLevel > 0 ? item.itemcfg.innerLevel + "转" : "") + (item.itemcfg.level > 0 ? item.itemcfg.level + "级" : "") + "[-]";
            }
            else
            {
                nLvLab.text = "[6bcefe]等级：[-][6bcefe]" + (item.itemcfg.innerLevel > 0 ? item.itemcfg.innerLevel + "转" : "") + (item.itemcfg.level > 0 ? item.itemcfg.level + "级" : "") + "[-]";
            }
            nCarreLab.color = Color.white;
            nCarreLab.text = "[6bcefe]职业：[-]" + mCarreText;
            // Shown only for items that have miteminfo and are in ItemManager.EquipList.
            equippedIcon.gameObject.SetActive((item.miteminfo != null && ManagerTemplate<ItemManager>.instance.EquipList.Contains(item)));
        }
        if (mHaveSpceiEX)
        {
            if (mHaveItemExEx)
            {
                // Each effect rewrites the same label and frameStartYPosi, while offsetHeight
                // grows by 0.8 of the label height per effect.
                List<NetProtocol.EquipSpecialEffect> mListExex = item.miteminfo.special_effect.ToList();

                for (int k = 0; k < mListExex.Count; k++)
                {
                    Config.SpecialEffectCfg sec = ManagerTemplate<CraftManager>.instance.GetSpecialEffectCfg(mListExex[k].id);
                    txtSpecialDesc.text = "[fff072]" + ManagerTemplate<ItemManager>.instance.getEquipSpecialEffectDesc(sec, mListExex[k].args)+"【可重铸】";
                    txtSpecialDesc.transform.localPosition = new Vector3(nTypeLab.gameObject.transform.localPosition.x+10, nTypeLab.gameObject.transform.localPosition.y - nTypeLab.height-12, 0);
                    frameStartYPosi = nTypeLab.height + txtSpecialDesc.height * 0.8f;
                    offsetHeight += (txtSpecialDesc.height * 0.8f);
                }

            }
            else
            {
                // Without rolled effects, a fixed placeholder line is shown at the same spot with
                // the same height bookkeeping.
                txtSpecialDesc.text = "[fff072]将获得一条传奇特效【可重铸】[-]";
                txtSpecialDesc.transform.localPosition = new Vector3(nTypeLab.gameObject.transform.localPosition.x+10, nTypeLab.gameObject.transform.localPosition.y - nTypeLab.height-12, 0);
                frameStartYPosi = nTypeLab.height + txtSpecialDesc.height*0.8f;
                offsetHeight += (txtSpecialDesc.height*0.8f);
            }
        }
        isShow = false;

        nNewTempButton.gameObject.SetActive(false);
        nStoneWid.gameObject.SetActive(false);
        // Sections are laid out in SortPro order, each placed at -TotalHeight before advancing it.
        // For example, a base title at 0 moves the cursor to 30, and three property rows then land
        // at -30, -57 and -84, ending at 111.
        mTempData.SortPro();
        for (int s = 0; s < mTempData.nProEx.Count; s++)
        {
            TipsExData.TipPro mTp = mTempData.nProEx[s];
            string nColor = string.Empty;
            float baseHeight = 30;
            float endHeight = 10;
            float XStartPos = -3;

            switch (mTp.nkey)
            {
                case "property_title_base":
                    {
                        nColor = ColorConst.colorStringA;
                        txtBasicProperty.text = nColor + OTManager.instance.GetOT(mTp.nkey);
                        txtBasicProperty.transform.localPosition = new Vector3(XStartPos, -TotalHeight, 0);
                        TotalHeight += baseHeight;

                        //强化翻倍
                        int addPersent = 0;
                        // For a strengthened item, the propertyRate of that strengthening level is
                        // passed down to each base property row as addPersent.
                        if (level > 0)
                        {
                            NewStrengthen ns = ManagerTemplate<PlayerManager>.instance.GetNewStrengthenByLv(level);
                            if (ns != null)
                            {
                                addPersent = ns.propertyRate;
                            }
                        }
                        setBasicProperty(mTp, item, nColor, addPersent);
                        break;
                    }
                case "property_title_random":
                    {
                        nColor = ColorConst.colorString04;
                        TotalHeight += endHeight;
                        txtRandProperty.text = nColor + OTManager.instance.GetOT(mTp.nkey);
                        txtRandProperty.transform.localPosition = new Vector3(XStartPos, -TotalHeight, 0);
                        TotalHeight += baseHeight;
                        // Without a property list, the random section shows ndec as a single row.
                        if (mTp.properties == null || mTp.properties.Count == 0)
                        {
                            ItemManager.ItemProperty mRandPro = new ItemManager.ItemProperty();
                            mRandPro.key = mTp.ndec;
                            cloneTipsPropertyView(mRandPro);
                        }
                        else
                        {
                            setTipsPropertyView(mTp);
                        }
                        break;
                    }
                case "property_zhuling":
                    {
                        nColor = ColorConst.colorString02;
                        TotalHeight += endHeight;
                        txtZhulinProperty.text = nColor + OTManager.instance.GetOT(mTp.nkey);
                        txtZhulinProperty.transform.localPosition = new Vector3(XStartPos, -TotalHeight, 0);
                        TotalHeight += baseHeight - 5;
                        setZhulinProperty(mTempData);
                        setTipsPropertyView(mTp);
                        break;
                    }
                case "suit_list":
                    {
                        nColor = ColorConst.colorString06;
                        TotalHeight += endHeight;
                        txtSuitProperty.text = nColor + ("【套装属性】" + mTempData.suitNum + "/" + mTempData.suitTotal);
                        txtSuitProperty.transform.localPosition = new Vector3(XStartPos, -TotalHeight, 0);
                        TotalHeight += baseHeight;
                        txtSuitList.text = (mTp.ndec);
                        txtSuitList.transform.localPosition = new Vector3(xStartPos + 10, -TotalHeight, 0);
                        TotalHeight += txtSuitList.height;

                        break;
                    }
                case "suit_active_properties":
                    {
                        // Placed directly after the suit list with no extra spacing; its height is
                        // the label's own height.
                        nColor = ColorConst.colorString06;
                        txtSuitPropertyDetail.text = mTp.ndec;
                        txtSuitPropertyDetail.transform.localPosition = new Vector3(xStartPos, -TotalHeight, 0);
                        TotalHeight += txtSuitPropertyDetail.height;
                        break;
                    }
                case "mosaic_title_stone":
                    {
                        setTipsPropertyView(mTp);
                        break;
                    }
                case "equip_gmestone_list":
                    {
                        nColor = ColorConst.colorString03;
                        TotalHeight += endHeight;
                        txtGemstoneProperty.text = nColor + ("【宝石镶嵌】");
                        txtGemstoneProperty.transform.localPosition = new Vector3(XStartPos, -TotalHeight, 0);
                        TotalHeight += baseHeight - 5;
                        setGemstone(mTp);
                        break;
                    }
                default:
                    {
                        // Unknown keys only reserve 30 pixels and draw nothing.
                        TotalHeight += baseHeight;
                        nColor = "[ffffff]";
                        break;
                    }
            }
        }

        nComputeWid.gameObject.SetActive(mIsShowCompute);
        if (mIsShowCompute)
        {
            // A stack larger than one starts the selector at its maximum. Otherwise
            // SetCompute(false) hides the widget and clears mIsShowCompute for later calls.
            if (item.total > 1)
            {
                mCurValue = 1;
                mMaxValue = item.total;
                MaxItem();
                
                int mPosiY = 158;
                // Discards the property cursor and places the widget from the description height.
                // For example, descHeight 150 gives TotalHeight 210 and a y of 158-210 = -52.
                TotalHeight = descHeight + 40 + 20;
                nComputeWid.gameObject.transform.localPosition = new Vector3(nComputeWid.gameObject.transform.localPosition.x, mPosiY - TotalHeight, nComputeWid.gameObject.transform.localPosition.z);
            }
            else
            {
                SetCompute(false);
            }
        }
        else
        {
            // Gives non-equipment tips with no content height a fallback from the description
            // block.
            if (!isEquip&& TotalHeight==0) {
                TotalHeight = descHeight + 20;
            }
        }

        if (item.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_EQUIP_WEAPON)
        {
            // For weapons, the luck label is shown only when luck is non-zero; other subtypes hide
            // it.
            if (item.luck != 0)
            {
                txtLucky.text = "幸运+" + item.luck;
                txtLucky.gameObject.SetActive(true);
            }
        }
        else
        {
            txtLucky.gameObject.SetActive(false);
        }

        // Begins with a green color tag and appends luck and strengthening parts only when they
        // are positive.
        nEndLab.text = "[00ff00]";
        if (mTempData.luck > 0)
        {
            nEndLab.text += "幸运: +" + mTempData.luck + " ";
        }
        if (mTempData.qiangHualv > 0)
        {
            nEndLab.text += "强化: +" + mTempData.qiangHualv;
        }
        txtBind.text = (mTempData.isBind ? "（绑定）" : "");
        txtType.text = (mTempData.gCfg.type == 1 ? "[a3bed1]" + mTempData.gCfg.typeDes + "[-]" : "");


        nTempPkTips.gameObject.SetActive(false);
        // Fills mPkTipsList to nProPk.Count before End, because SetBack reads its count to place
        // the tip.
        ManagerTemplate<UIManager>.instance.getCloneList<PkTips>(nTempPkTips, nTempPkTips.gameObject, Vector3.zero, 1, mTempData.nProPk.Count,mPkTipsList);
        Vector3 mPkTipV = nTempPkTips.gameObject.transform.localPosition;


        End();

        // The compare tip is a separate NewNormalTips. It gets the key list and the second item
        // before showing the first, so its own SetBack leaves its position alone.
        if (mCompareInvGameItem.Count > 0)
        {
            NewNormalTips nntips = (NewNormalTips)nComputTips.instance;
            InvGameItem mNextItem = null;
            if (mCompareInvGameItem.Count > 1)
            {
                mNextItem = mCompareInvGameItem[1];
            }
            nntips.SetCompareTip(mNextItem, mKeyName);
            nntips.ShowTips(mCompareInvGameItem[0]);
        }

        // Called again after End and any compare tip so the scroll view starts from its reset
        // position for the new content.
        scroView.ResetPosition();
    }

    /// <summary>
    /// Each row is parented to itemBody, tracked so Begin can destroy it, and advances the cursor
    /// by 27. subPropertyHeight is assigned, not added, so End subtracts 27 once no matter how many
    /// rows exist.
    /// </summary>
    void cloneTipsPropertyView(ItemManager.ItemProperty tp, int addPersent = 0)
    {
        GameObject obj = Instantiate(Pool.GetPrefab("UI/Prefab/Common/TipsProperty")) as GameObject;
        TipsPropertyView tpv = obj.GetComponent<TipsPropertyView>();
        tpv.addPersent = addPersent;
        tpv.setInfo(tp, 17, NGUIText.Alignment.Left);
        obj.gameObject.transform.parent = itemBody.gameObject.transform;
        mPropertyRows.Add(obj);
        obj.gameObject.transform.localPosition = new Vector3(xStartPos, -TotalHeight, 0);
        obj.gameObject.transform.localScale = Vector3.one;
        TotalHeight += 27;
        subPropertyHeight = 27;
    }

    void setTipsPropertyView(TipsExData.TipPro tp, int addPersent = 0)
    {
        // A null or empty property list adds no rows and no height.
        if (tp.properties != null && tp.properties.Count > 0)
        {
            for (int s = 0; s < tp.properties.Count; s++)
            {
                cloneTipsPropertyView(tp.properties[s], addPersent);
            }
        }
    }

    /// <summary>
    /// 设置基础属性
    /// </summary>
    void setBasicProperty(TipsExData.TipPro tp, InvGameItem item, string color, int addPersent = 0)
    {
        // Only type 1 items and gemstones get base property rows. Type 1 also forces isEquip true,
        // overriding the value from TipsExData for End and SetBack.
        if (item.itemcfg.type == 1 || item.itemcfg.type == ConfigGroup.GOODS_TYPE_GEMSTONE)
        {
            if (item.itemcfg.type == 1)
            {
                isEquip = true;
            }
            setTipsPropertyView(tp, addPersent);
        }
    }
    /// <summary>
    /// 设置注灵
    /// </summary>
    void setZhulinProperty(TipsExData ted)
    {
        // The slider shows the ratio, so 3 of 10 gives 0.3. A maximum of 0 gives 0 instead of
        // dividing by zero.
        ZhulingSlider.value = ted.maxzhulingLevel != 0 ? ted.zhulingLevel / (float)ted.maxzhulingLevel : 0;
        zhulingLabel.text = ted.zhulingLevel + "/" + ted.maxzhulingLevel;
        ZhulingSlider.gameObject.SetActive(true);
        TotalHeight += 15;
        ZhulingSlider.gameObject.transform.localPosition = new Vector3(ZhulingSlider.gameObject.transform.localPosition.x, -TotalHeight, 0);
        TotalHeight += 20;
    }

    void setGemstone(TipsExData.TipPro tp)
    {
        // Tokens are split on '#', and up to five stone sprites are filled while the rest are
        // hidden. A token containing '@' uses the fixed sprite. A token containing '$' keeps its
        // name but is tinted gray. Both markers are stripped before the sprite name is set.
        string[] mGemstoneList = tp.ndec.Split('#');
        for (int k = 0; k < nStoneList.Count && k < 5; k++)
        {
            if (mGemstoneList.Length > k)
            {
                nStoneList[k].gameObject.SetActive(true);
                string mStoneName = mGemstoneList[k];
                nStoneList[k].color = Color.white;
                if (mStoneName.IndexOf('@') != -1)
                {
                    mStoneName = "TB_TB_4";
                }
                else if (mStoneName.IndexOf('$') != -1)
                {
                    nStoneList[k].color = Color.gray;
                }
                else
                {
                    nStoneList[k].color = Color.white;
                }
                mStoneName = mStoneName.Replace("@", "");
                mStoneName = mStoneName.Replace("$", "");
                nStoneList[k].spriteName = mStoneName;

            }
            else
            {
                nStoneList[k].gameObject.SetActive(false);
            }
        }
        // Reserves 10 pixels above the stone row and 70 for the row itself.
        TotalHeight += 10;
        nStoneWid.gameObject.transform.localPosition = new Vector3(nStoneWid.gameObject.transform.localPosition.x, -TotalHeight, 0);
        nStoneWid.gameObject.SetActive(true);
        TotalHeight += 70;
    }
}
