/*
 * Shows a running reward tally in the boss dungeon's scroll info panel. A
 * DUNGEON_REWARD_STATISTICS_UPDATE event from DungeonsManager only sets mIsUpdateReward. The next
 * UpdateData call then drops currency entries from the manager's reward list, sets the title line,
 * and gives each remaining reward id its own small item slot with an amount label. OnDisableView
 * unsubscribes, clears the manager's list, destroys the slots and resets the panel background
 * offset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NetProtocol;
using PureMVC.Interfaces;
using PrireLin.Managers;

public class DungeonBossView : DungeonSceneBase
{
    /// <summary>
    /// Starts true so the first UpdateData fills the tally; it is set again whenever setting the
    /// title fails.
    /// </summary>
    private bool mIsUpdateReward = true;

    void OnRewardChange(params object[] args)
    {
        mIsUpdateReward = true;
    }

    private Dictionary<int, CommonItemSlot> mDicSlot = new Dictionary<int, CommonItemSlot>();

    private int mSrcPosY = -140;

    private int mOffstY = 60;

    private int mLeftOffsetX = 60;

    private int mCenterOffstX = 136;

    private int mRightOffsetX = 208;

    private Vector3 mLabelPosition = new Vector3(48, -6, 0);

    private string mTittle = "奖励统计 : ";

    /// <summary>
    /// Each reward id gets one slot, created on first use and reused afterwards. The 1-based index
    /// picks the column by num % 3 (1 centre, 2 right, 0 left) and the row by num / 3. So slot 1
    /// sits at (136, -140), slot 2 at (208, -140) and slot 3 at (60, -200), and the background is
    /// pushed down by the same 60 per row.
    /// </summary>
    private CommonItemSlot GetCommonItemSlot(int id)
    {
        if (!mDicSlot.ContainsKey(id))
        {
            var slot = ManagerTemplate<UIManager>.instance.createItemSlot(GetScrollInfoView().GetSpriteBG().gameObject,UIManager.ObjectType.OT_ITEM);
            slot.transform.localScale = new Vector3(0.4f, 0.4f, 1.0f);
            int num = mDicSlot.Count + 1;
            Vector3 pos = new Vector3();
            switch (num % 3)
            {
                case 0:
                    pos.x = mLeftOffsetX;
                    break;
                case 1:
                    pos.x = mCenterOffstX;
                    break;
                case 2:
                    pos.x = mRightOffsetX;
                    break;
            }
            pos.y = mSrcPosY - mOffstY * (num / 3);
            slot.transform.localPosition = pos;
            GetScrollInfoView().SetBgOffsetY(mOffstY * (num / 3));
            mDicSlot.Add(id, slot);
        }
        return mDicSlot[id];
    }

    private UILabel GetCommonItemSlotLabel(int id)
    {
        var slot = GetCommonItemSlot(id);
        var label = slot.txtItemNum;
        // On this path the label is styled with font size 26, doubled scale, free resizing, a left
        // pivot and a fixed offset beside the icon.
        if (!slot.name.StartsWith("CommonItemSlotLabel"))
        {
            label.fontSize = 26;
            label.transform.localScale = new Vector3(2, 2, 0);
            label.overflowMethod = UILabel.Overflow.ResizeFreely;
            label.pivot = UIWidget.Pivot.Left;
            label.name = "CommonItemSlotLabel";
            label.transform.localPosition = mLabelPosition;
        }
        return label;
    }

    protected override void UpdateData()
    {
        if (GetScrollInfoView() == null)
            return;

        GetScrollInfoView().UpdateTime(0);

        GetScrollInfoView().UpdateMonster(1, 0);

        if (mIsUpdateReward)
        {
            mIsUpdateReward = false;
            var rewards = ManagerTemplate<DungeonsManager>.instance.nListDungeonReward;
            // Walks backwards so that RemoveAt does not shift entries still to be checked. The
            // removal edits the manager's list itself, so currency rewards are gone from it
            // afterwards.
            for (int i = rewards.Count - 1; i >= 0; --i)
            {
                if (ConstValue.CurrencyList.Find(e => e.currencyGoodsId == rewards[i].id) != null)
                {
                    rewards.RemoveAt(i);
                }
            }
            if (rewards.Count > 0)
            {
                if (!SetTimeBoCiEx(2,SetDefaultColor(mTittle)))
                {
                    //未设置成功标记再设置
                    mIsUpdateReward = true;
                    return;
                }
                // Slots are only filled after the title has been set; each amount is formatted by
                // FormatNum_Tenthousand and closed with the NGUI [-] colour end tag.
                ListUtils.ForEach(ref rewards, (data) =>
                {
                    var slot = GetCommonItemSlot(data.id);
                    if (slot == null)
                        return;

                    slot.UpdateSlot(data.id,null);
                    var label = GetCommonItemSlotLabel(data.id);
                    if (label == null)
                        return;

                    label.text = ColorConst.colorString06 + "X" + SimpleCalculator.FormatNum_Tenthousand(data.num) + "[-]";
                });
            }
            else
            {
                if (!SetTimeBoCiEx(2, SetDefaultColor(mTittle + "暂无奖励")))
                {
                    //未设置成功标记再设置
                    mIsUpdateReward = true;
                    return;
                }
            }
        }
    }

    protected override void OnEnableView()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, "DUNGEON_REWARD_STATISTICS_UPDATE", OnRewardChange);
    }

    protected override void OnDisableView()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, "DUNGEON_REWARD_STATISTICS_UPDATE", OnRewardChange);
        // Clearing the shared list here means the tally starts empty the next time the view is
        // enabled.
        ManagerTemplate<DungeonsManager>.instance.nListDungeonReward.Clear();
        foreach (var data in mDicSlot)
        {
            if (data.Value != null)
                GameObject.Destroy(data.Value.gameObject);
        }
        mDicSlot.Clear();
        GetScrollInfoView().SetBgOffsetY(0);
    }
}
