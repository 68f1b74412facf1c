/*
 * Picks how many of one item to trade. UpdatePanelInfo shows the item with a count of 1. The plus,
 * minus and max buttons go through CurrentCount: its getter parses and clamps the input, and its
 * setter rewrites the input and button states. Confirm writes the count into the item's total and
 * passes the item to TransactionPanel.SelectItem.
 */
using System;
using UnityEngine;

public class TransactionSelectItemPage : MonoBehaviour {

    #region 编辑器声明

    public TransactionPanel TransactionMainPanel;

    public UIButton CancelButton;

    public UIButton CheckButton;

    public UIButton AddCountButton;

    public UIButton MinusCountButton;

    public UIButton MaxCountButton;

    public UIInput InputCount;

    public UILabel SelectItemName;

    public UILabel SelectItemDesc;

    public CommonItemSlot ItemSlot;
    #endregion

    /// <summary>
    /// 当前交易的物品数量
    /// </summary>
    public int CurrentCount
    {
        get
        {
            int cnt;
            try
            {
                // Parses the input and clamps it to between 1 and the item's total. With total 5,
                // "12" gives 5 and "0" gives 1. A parse failure such as "abc" is caught and
                // returns -1.
                cnt = int.Parse(InputCount.value);
                //物品数量不能大于拥有的最大数量
                if (cnt > ItemSlot.Item.total)
                {
                    cnt = ItemSlot.Item.total;
                }
                else if (cnt < 1)
                {
                    cnt = 1;
                }
            }
            catch (Exception)
            {
                cnt = -1;
            }
           
            return cnt;
        }
        set
        {
            // The assigned value is not stored; it only drives UpdateButtonState, which rewrites
            // the input text.
            UpdateButtonState(value);
        }
    }

    /// <summary>
    /// 更新按钮状态
    /// </summary>
    /// <param name="count"></param>
    public void UpdateButtonState(int count)
    {
        // 只要一个的时候直接确定数量
        if (ItemSlot.slotitem.total == 1)
        {
            InputCount.value = 1.ToString();
            MinusCountButton.isEnabled = false;
            AddCountButton.isEnabled = false;
            MaxCountButton.isEnabled = false;
            return;
        }
        // Covers the minus button at 1: get returns 1, minus gives 0, and the input is reset to 1.
        // A -1 parse failure plus 1 also lands here.
        if (count < 1) //数量小于1
        {
            InputCount.value = 1.ToString();
            MinusCountButton.isEnabled = false;
            AddCountButton.isEnabled = true;
            MaxCountButton.isEnabled = true;
            return;
        }
        // With total 5 and input 5, the add button gives 6 and is clamped back to 5 here,
        // disabling add and max.
        if (count >= ItemSlot.slotitem.total)  //数量大于等于最大数量
        {
            InputCount.value = ItemSlot.slotitem.total.ToString();
            MinusCountButton.isEnabled = true;
            AddCountButton.isEnabled = false;
            MaxCountButton.isEnabled = false;
            return;
        }
        MinusCountButton.isEnabled = true;
        AddCountButton.isEnabled = true;
        MaxCountButton.isEnabled = true;
        InputCount.value = count.ToString();
    }

    private void Start()
    {
        UIEventListener.Get(AddCountButton.gameObject).onClick = go =>
            {
                CurrentCount += 1;
            };
        UIEventListener.Get(MinusCountButton.gameObject).onClick = go =>
            {
                CurrentCount -= 1;
            };
        UIEventListener.Get(MaxCountButton.gameObject).onClick = go =>
            {
                CurrentCount = ItemSlot.slotitem.total;
            };
        UIEventListener.Get(CancelButton.gameObject).onClick = go =>
            {
                // Cancelling only hides the page; the panel's pending item stays set.
                this.gameObject.SetActive(false);
            };
        UIEventListener.Get(CheckButton.gameObject).onClick = OnClickCheckButton;
        InputCount.keyboardType = UIInput.KeyboardType.NumberPad;
    }
    /// <summary>
    /// 传入交易物品
    /// </summary>
    /// <param name="item"></param>
    public void UpdatePanelInfo(InvGameItem item)
    {
        ItemSlot.ResetSlotStyle();
        ItemSlot.UpdateCommonItemSlot(item, true, false, false, CommonItemSlot.ShowLevelType.strength, true);
        SelectItemName.text = item.itemcfg.goodsName;
        SelectItemDesc.text = item.itemcfg.typeDes;
        // Runs UpdateButtonState(1), which reads the slot's total, so the slot must be filled
        // first.
        CurrentCount = 1;
        this.gameObject.SetActive(true);
    }

    private void OnClickCheckButton(GameObject go)
    {
        int cnt = CurrentCount;
        // -1 is the getter's parse-failure marker; valid counts are always at least 1.
        if (cnt == -1)
        {
            TipsManager.ShowTip("请输入正确数值");
            return;
        }
        // The chosen count replaces the slot item's total before SelectItem uses the item to mark
        // the list rows.
        ItemSlot.slotitem.total = cnt;// 设置当前物品交易数量
        TransactionMainPanel.SelectItem(ItemSlot.slotitem);
        this.gameObject.SetActive(false);
    }

}
