/*
 * Shows a popup grid of the items in a lucky-draw config, chosen by the player's career and level,
 * and hides it when the mask is clicked. SetInfo picks the list for the player's career, and
 * ShowItemList finds the first tier above the player's level. DelayBu then lays out one slot per
 * frame, reusing slots made on earlier calls and creating new ones as needed. Disabling the object
 * stops the layout and hides every slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Config;
using NetProtocol;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine.UI;
using PureMVC;

public class LuckyShowItemView : MonoBehaviour {
    public GameObject Item;
    public GameObject mask;
    public GameObject nTempTrasPos;
    public UIScrollView nScrollView;
    private List<CommonItemSlot> ItemList = new List<CommonItemSlot>();
    
    void Start() {
        Item.SetActive(false);
        Pool.GetComponent<UIEventListener>(mask).onClick = Closethis;
    }
    private void Closethis(GameObject go) {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 将所有道具摆放开
    /// </summary>
    /// <param name="cfg"></param>
    public void SetInfo(LuckyBaseConfig cfg) {
        // Stops a layout that is still running from an earlier call, so two coroutines never fill
        // the same slots.
        this.StopAllCoroutines();
        if (null != cfg) {
            // A career other than the three checked shows nothing.
            if (ConfigGroup.CAREER_WARRIOR == PlayerManager.me.career) {
                ShowItemList(cfg.showItemWarrior);
            } else if (ConfigGroup.CAREER_MAGE == PlayerManager.me.career) {
                ShowItemList(cfg.showItemMagic);
            } else if (ConfigGroup.CAREER_TAOIST == PlayerManager.me.career) {
                ShowItemList(cfg.showItemTaoist);
            }
        }
    }

    /// <summary>
    /// 展现物品
    /// </summary>
    private void ShowItemList(List<ShowItem> itemlist) {
        if (itemlist.Count > 0) {
            int index = -1;
            // Picks the first tier whose lv is greater than the player's level. With tiers at 10,
            // 30 and 60, a level-25 player gets the level-30 tier. A player at or above every tier
            // sees nothing.
            for (int i = 0; i < itemlist.Count; ++i) {
                if (PlayerManager.me.lv < itemlist[i].lv) {
                    index = i;
                    break;
                }
            }
            if (index >= 0) {
                nScrollView.ResetPosition();
                StartCoroutine(DelayBu(itemlist[index].itemlist));
            }
        }
    }

    /// <summary>
    /// 延迟布置
    /// </summary>
    /// <param name="itemlist"></param>
    /// <returns></returns>
    private IEnumerator DelayBu(List<int> itemlist) {
        bool hasR = false;
        for (int i = 0; i < itemlist.Count; i++) {
            CommonItemSlot cis = null;
            GameObject go = null;
            // Slots beyond the pooled count are placed in a six-column grid starting from the
            // template position. For example, i = 7 lands one column right and one row down, at
            // +112 x and -106 y.
            if (i >= ItemList.Count) {//创造新的Item
                Vector3 pos = nTempTrasPos.transform.localPosition;
                pos.x += ((i % 6) * 112);
                pos.y -= ((i / 6) * 106);

                cis =  ManagerTemplate<UIManager>.instance.createItemSlot(nTempTrasPos, UIManager.ObjectType.OT_ITEM);
                cis.transform.localPosition = pos;
                go = cis.gameObject;
                ItemList.Add(cis);
            } else {
                cis = ItemList[i];
                go = ItemList[i].gameObject;
            }
            go.SetActive(true);
            cis.UpdateSlotWithNum(itemlist[i], Vector3.zero);
            // The scroll view is reset after the first slot appears and again after all slots are
            // placed, so its bounds match the content.
            if (!hasR) {
                nScrollView.ResetPosition();
                hasR = true;
            }
            // Yields one frame per item, so a long list is spread over several frames.
            yield return 0;
        }
        nScrollView.ResetPosition();
    }


    #region   内部处理
    /// <summary>
    /// 内部处理方法
    /// </summary>
    private void RestAll() {
        this.StopAllCoroutines();
        foreach (var item in ItemList) {
            item.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hiding every slot here means the next SetInfo starts with all pooled slots inactive until it
    /// reuses them.
    /// </summary>
    private void OnDisable() {
        RestAll();
        gameObject.SetActive(false);
    }
    #endregion
}
