/*
 * Fills the sky-chest activity info view with fixed level, time and description text and with
 * reward slots from chest config 101. EnterSecne opens the dungeon panel. As in the other activity
 * views, all cached slots are hidden first, then up to five are filled and shown.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using NetProtocol;
using Config;
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// 天降宝箱
/// </summary>
public class SkyBoxView : UIViewBase {
    public UILabel nLV, nTime, nContent;
    public GameObject nTempTrasPos, nTipsPos;
    private List<CommonItemSlot> mTrasCommonItemSlotList = new List<CommonItemSlot>();

    /// <summary>
    /// 设置信息
    /// </summary>
    public void SetInfo() {
        nLV.text = "[20ff00]无限制[-]";
        nTime.text = "[20ff00]全天[-]";
        nContent.text = "击杀怪物达到一定数量即活动开启\n活动开启后，每隔一段时间刷出宝箱\n" + "宝箱有大量宝物奖励，同时杀怪4倍经验";
        // 获利
        int slotIndex = 0;
        for (int j = 0; j < mTrasCommonItemSlotList.Count; j++) {
            mTrasCommonItemSlotList[j].gameObject.SetActive(false);
        }

        Config.SceneChestInfo chestCfg = ManagerTemplate<MapChestManager>.instance.GetChestCfgInfo(101);
        for (int i = 0; i < chestCfg.rewardID.Count; i++) {
            if (mTrasCommonItemSlotList.Count <= slotIndex) {
                Vector3 temptrasPos = nTempTrasPos.transform.localPosition;
                // New slots are 107 units apart, starting from the template position.
                temptrasPos.x += slotIndex * 107;
                CommonItemSlot trasItem = ManagerTemplate<UIManager>.instance.createItemSlot(nTempTrasPos, UIManager.ObjectType.OT_ITEM);
                trasItem.gameObject.transform.localPosition = temptrasPos;
                mTrasCommonItemSlotList.Add(trasItem);
            }

            // Type 1 rewards use the value as an item id. Type 2 rewards show the honor currency
            // item with the value as its amount.
            if (chestCfg.rewardID[i].type == 1) {
                mTrasCommonItemSlotList[slotIndex].UpdateSlotWithNum(chestCfg.rewardID[i].valve, nTipsPos.transform.localPosition, -1, mTrasCommonItemSlotList[slotIndex].txtItemName, true);
            } else if (chestCfg.rewardID[i].type == 2) {
                mTrasCommonItemSlotList[slotIndex].UpdateSlotWithNum(ConfigGroup.CURRENCY_GOODS_ID_HONOR, nTipsPos.transform.localPosition + Vector3.left * 100, chestCfg.rewardID[i].valve, mTrasCommonItemSlotList[slotIndex].txtItemName, true);
            }
            mTrasCommonItemSlotList[slotIndex].gameObject.SetActive(true);
            // Returns once index 4 is filled, capping the view at five rewards.
            if (slotIndex >= 4) { return; }
            ++slotIndex;
        }
    }

    /// <summary>
    /// 进入场景
    /// </summary>
    public void EnterSecne() {
        // The highest normal dungeon chapter is passed to the dungeon panel as "chapter#11", e.g.
        // "7#11".
        int maxChapter = ManagerTemplate<DungeonsManager>.instance.GetMaxChpaterFunEx((int)DungeonType.eDungeonNormal, 999);
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonsPanel", true, (maxChapter + "#11"));
    }
}
