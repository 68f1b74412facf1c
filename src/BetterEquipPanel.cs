/*
 * Pops up a hint for newly obtained better equipment, keeping at most one candidate per type and
 * subtype and showing the newest. Each incoming item restarts a countdown of smallHintPanelCd
 * seconds, after which Update closes the panel. The equip button equips the shown item and moves
 * on to the one before it, and the list is emptied whenever the panel is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;
using Config;
using PureMVC.Patterns;


/// <summary>
/// 最好装备提示弹窗
/// </summary>
public class BetterEquipPanel : Panel  {
    public UIButton btnClose;
    public UIButton btnEquip;

    public UILabel     txtEquipName;
    public UILabel     txtEquipScore;
    public GameObject  ico;

    /// <summary>
    /// Candidates in arrival order; the last entry is the one displayed and equipped.
    /// </summary>
    List<InvGameItem> mBetterEquipList = new List<InvGameItem>();

    #region [monobehavior]

    /// <summary>
    /// Seconds left before auto-close; reset on enable and on every incoming item, even one that is
    /// filtered out.
    /// </summary>
    float disappearInterval;
    void Update()
    {
        disappearInterval -= Time.deltaTime;
        if (disappearInterval < 0)
        {
            OnClickbtnClose(gameObject);
        }
    }

    protected override void _Init()
    {
        UIEventListener.Get(btnClose).onClick = OnClickbtnClose;
        UIEventListener.Get(btnEquip).onClick	 = OnClickbtnEquip;
    }

    protected override void _OnEnable()
    {
        disappearInterval = ConfigDataManage.getInstance().DataContant.smallHintPanelCd;
    }

    protected override void _OnDisable()
    {
        mBetterEquipList = new List<InvGameItem>();
    }

    #endregion

    #region [id listener]

    void OnClickbtnEquip(GameObject go)
    {
        // Equips and removes the displayed last entry, then closes the panel when none remain or
        // shows the new last entry.
        ItemManager.EquipItem(mBetterEquipList[mBetterEquipList.Count - 1]);
        mBetterEquipList.RemoveAt(mBetterEquipList.Count-1);
        if (mBetterEquipList.Count == 0)
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/Backpack/BetterEquipPanel", true);       
        }
        else
        {
            UpdateBetterEquipInfo();
        }
        
    }

    void OnClickbtnClose(GameObject go)
    {
        UIManager.instance.CloseUIPanel("UI/Prefab/Backpack/BetterEquipPanel", true);       
    }
    #endregion

    CommonItemSlot showslot;
    /// <summary>
    /// Shows the last list entry, so the list must hold at least one item. The item slot is created
    /// once and reused on later calls.
    /// </summary>
    public void UpdateBetterEquipInfo()
    {
        int count = mBetterEquipList.Count-1;
        
        InvGameItem item = mBetterEquipList[count];
        if (showslot == null)
        {
            showslot = UIManager.instance.createItemSlot(ico, UIManager.ObjectType.OT_ITEM);
            showslot.gameObject.transform.localPosition = ico.transform.localPosition;
            showslot.gameObject.transform.localScale = ico.transform.localScale;
            showslot.gameObject.transform.parent = ico.transform.parent;
        }
        showslot.UpdateSlot(item.miteminfo.goods_id, null);
        showslot.SetBetterScore();
        txtEquipName.text = item.itemcfg.goodsName;
        txtEquipScore.text = item.score.ToString();
    }

    public void UpdateBetterEquipInfo(InvGameItem item)
    {
        // A null item closes the panel at once.
        if (item == null)
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/Backpack/BetterEquipPanel", true);
            return;
        }
        if (_FilterEquips(item))
        {
            mBetterEquipList.Add(item);
            UpdateBetterEquipInfo();
        }
        disappearInterval = ConfigDataManage.getInstance().DataContant.smallHintPanelCd;
    }

    /// <summary>
    /// 去除分数低的装备
    /// </summary>
    /// <param name="item"></param>
    /// <returns>true, 表示item加入List</returns>
    bool _FilterEquips(InvGameItem item)
    {
        // Compares only against entries with the same type and subtype. A lower-scoring match is
        // removed and the check restarts on the shorter list; an equal or higher score rejects the
        // new item. Example: with a helmet scored 100 in the list, a helmet scored 120 replaces
        // it, while another helmet scored 100 is discarded.
        for (int i = 0; i < mBetterEquipList.Count; i++)
        {
            if (mBetterEquipList[i].itemcfg.type == item.itemcfg.type
                && mBetterEquipList[i].itemcfg.subtype == item.itemcfg.subtype)
            {
                if (mBetterEquipList[i].score < item.score)
                {
                    mBetterEquipList.RemoveAt(i);//有相同部位装备，但分数低于当前获取装备
                    return _FilterEquips(item);//继续匹配装备列表
                }
                else if (mBetterEquipList[i].score >= item.score)
                {
                    return false;//已有相同部位此需装备，且分数大于新获取装备
                }
            }
        }
        return true;
    }

    protected override void _AutoDo()
    {
        base._AutoDo();
        // Auto-wear happens only when the player's level lies within autoWearCond, both ends
        // included; otherwise the hint just closes.
        MinMax autoCond = ConfigDataManage.getInstance().DataContant.autoWearCond;
        if (PlayerManager.me.lv >= autoCond.min && PlayerManager.me.lv <= autoCond.max)
        {
            OnClickbtnEquip(gameObject);
        }
        else
        {
            OnClickbtnClose(gameObject);
        }
    }
}
