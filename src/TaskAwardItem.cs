/*
 * Shows one reward entry as an item slot with an optional name and count. Each SetData overload
 * turns a reward form (currency, goods, value or typed amount) into a goods id and a number in
 * showInfo, then calls Show. Show builds a CommonItem and draws it through the slot given by
 * clonePrefab. If the item's icon is in TaskManager's bare icon atlas, Show turns off tips and may
 * hide borders; in a main task view it also moves the count label.
 */
using Config;
using UnityEngine;
public class TaskAwardItem : UIViewBase
{
    /// <summary>
    /// Holds the goods id, name and count that Show draws; number starts at 1.
    /// </summary>
    private class ShowInfo
    {
        public long goods_id;
        public string name;
        public int number = 1;
    }

    public UILabel TxtName;
    public ClonePrefab clonePrefab;
    public GameObject tipsPos;
    public bool isInMainTask;

    public UILabel TxtNumber;
    public bool iconHasBg;

    private bool isShowName;

    /// <summary>
    /// Count label positions used only in a main task view: pos1 for bare atlas icons, pos2 for
    /// others.
    /// </summary>
    private UnityEngine.Vector3 pos1 = new UnityEngine.Vector3(22, -4, 0);
    private UnityEngine.Vector3 pos2 = new UnityEngine.Vector3(38, -30, 0);

    public string NumberPrefix = string.Empty;
    public bool isHideGoldOrExpBg = true;
    bool isShowNumber = true;
    bool isShowTips = true;

    ShowInfo showInfo = new ShowInfo();

    /// <summary>
    /// Looked up from clonePrefab on each access, not cached.
    /// </summary>
    CommonItemSlot icon { get { return clonePrefab.GetObject<CommonItemSlot>(); } }

    public bool IsShowNumber
    {
        get { return isShowNumber; }
        set { isShowNumber = value; }
    }

    public bool IsShowName
    {
        get { return isShowName; }
        set { isShowName = value; }
    }
    public bool IsShowTips
    {
        get { return isShowTips; }
        set { isShowTips = value; }
    }

    internal void SetData(TaskRewardDataCurrency taskRewardDataCurrency)
    {
        showInfo.goods_id = GetGoodsID(taskRewardDataCurrency);
        // Currencies map to goods ids through CurrencyUtil.P2G, except god armor and god weapon,
        // which use fixed goods ids from ConfigGroup.
        if (taskRewardDataCurrency.currency == ConfigGroup.PLAYER_CURRENCY_GOD_ARMOR)
        {
            showInfo.goods_id = ConfigGroup.CURRENCY_GOODS_ID_GOD_ARMOR;
        }
        else if (taskRewardDataCurrency.currency == ConfigGroup.PLAYER_CURRENCY_GOD_WEAPON)
        {
            showInfo.goods_id = ConfigGroup.CURRENCY_GOODS_ID_GOD_WEAPON;
        }
        showInfo.number = taskRewardDataCurrency.count;

        Show();
    }

    internal void SetBackHei(bool showBackground)
    {
        icon.SetBackHei(showBackground);
    }

    internal void SetData(TaskRewardDataGoods  taskRewardDataGoods)
    {
        showInfo.goods_id = taskRewardDataGoods.gid;
        showInfo.number = taskRewardDataGoods.number;

        Show();
    }

    internal void SetData(TaskRewardDataGuild taskRewardDataGuild)
    {
        showInfo.goods_id = GetGoodsID(taskRewardDataGuild);
        Show();
    }
            long GetGoodsID(TaskRewardDataGuild taskRewardDataGuild)
            {
                return 0;
            }

    internal void SetData(ItemReward  itemReward)
    {
        showInfo.number = itemReward.number;
        showInfo.goods_id = itemReward.gid;

        Show();
    }

    internal void SetData(ValueReward valueReward)
    {
        showInfo.goods_id = GetGoodsID(valueReward);
        showInfo.number = valueReward.number;

        Show();
    }

    internal void SetData(TypeNumIsbind typeNumIsbind, int rate = 1)
    {
        showInfo.goods_id = typeNumIsbind.type;
        // The amount is multiplied by rate; the default of 1 leaves it unchanged.
        showInfo.number = typeNumIsbind.num * rate;

        Show();
    }

    void Show()
    {
        var commonItem = new CommonItem(showInfo.goods_id);
        commonItem.itemNameLabel = TxtName;
        commonItem.isShowItemName = IsShowName;
        commonItem.showTipsPlace = this.tipsPos;

        // This local shadows the iconHasBg field. It is true only when the goods config exists,
        // the bare atlas is loaded and it has a sprite named by the config's icon.
        bool iconHasBg = false;
        var goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(showInfo.goods_id);
        if (goodsCfg != null)
        {
            var iconAtlas = ManagerTemplate<TaskManager>.instance.BareIconAtlas;
            if (null != iconAtlas)
            {
                iconHasBg = null != iconAtlas.GetSprite(goodsCfg.icon);
            }
        }
        commonItem.isNeedTips = !iconHasBg;

        // The common atlas flag is set only when a bare icon was found and the field iconHasBg is
        // false.
        icon.isIconAtlasInCommon = (iconHasBg && !this.iconHasBg);

        icon.isShowCountOne = true;
        icon.UpdateCommonItemSlot(commonItem, CommonItemSlot.ShowLevelType.strength);

        icon.goldenEffect.transform.parent.gameObject.SetActive(false);
        icon.stren6_Effect.transform.parent.gameObject.SetActive(false);
        icon.txtItemLv.gameObject.SetActive(false);
        
        if (iconHasBg && isHideGoldOrExpBg)
        {
            icon.HideBorders();
            if ((bool)icon.spItemColor)
            {
                icon.spItemColor.gameObject.SetActive(false);
            }
        }

        if(null != TxtName)
        {
            TxtName.text = showInfo.name;
            TxtName.gameObject.SetActive(IsShowName);

        }

        gameObject.SetActive(true);

        // A count of zero or less hides the number label and returns before any layout.
        if (showInfo.number <= 0)
        {
            TxtNumber.gameObject.SetActive(false);
            return;
        }

        // Stackable and stack-horse items set isShowOne false, so a count of exactly 1 shows an
        // empty string; other types show "1".
        bool isShowOne = !(icon.slotitem.mitemcfg.type == UIConstant.STACKABLE || icon.slotitem.mitemcfg.type == UIConstant.STACK_HORSE);
        TxtNumber.text = NumberPrefix + GetNumStr(showInfo.number, isShowOne);

        TxtNumber.gameObject.SetActive(IsShowNumber);
        if (isInMainTask && IsShowNumber)
        {
            // Bare atlas icons get a left pivot at pos1; others a right pivot at pos2.
            TxtNumber.pivot = iconHasBg ? UIWidget.Pivot.Left : UIWidget.Pivot.Right;
            TxtNumber.transform.localPosition = iconHasBg ? pos1 : pos2;
        }
    }

    /// <summary>
    /// Counts below 10000 are plain digits (9999 gives "9999"); 12345 gives "1.2万" because "#0.0"
    /// keeps one decimal.
    /// </summary>
    private string GetNumStr(int number, bool isShowOne)
    {
        if (number >= 10000)
        {
            // Floating-point division happens before formatting, so 15000 shows "1.5万".
            return (number / 10000.0).ToString("#0.0")+ "万";
        }
        else if(number == 1 && !isShowOne)
        {
            return string.Empty;
        }
        else
        {
            return number.ToString();
        }
    }

            long GetGoodsID(TaskRewardDataCurrency taskRewardDataCurrency)
            {
                return GetGoodsID(taskRewardDataCurrency.currency);
            }

            long GetGoodsID(ValueReward valueReward)
            {
                return GetGoodsID(valueReward.valueType);
            }

            /// <summary>
            /// Both currency and value rewards resolve their type string to a goods id through
            /// CurrencyUtil.P2G.
            /// </summary>
            private static long GetGoodsID(string valueType)
            {
                return CurrencyUtil.P2G(valueType);
            }
}
