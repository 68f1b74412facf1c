/*
 * Fills one reward row by setting the description and creating the first item slot under
 * nItemTempPos on first use. It then clones slots 155 units apart to match the reward count and
 * sets each slot's type and amount.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodBossItem : MonoBehaviour {
    public UILabel nDec;
    public GameObject nItemTempPos;
    List<CommonItemSlot> mSlot = new List<CommonItemSlot>();
    public void setInfo(Config.KillSepcialBossRewardCfg ksbrc) {
        nDec.text = ksbrc.desc;
        if (mSlot.Count == 0) {
            mSlot.Add(ManagerTemplate<UIManager>.instance.createItemSlot(nItemTempPos, UIManager.ObjectType.OT_ITEM));
            mSlot[0].transform.localScale = nItemTempPos.transform.localScale;
        }
        ManagerTemplate<UIManager>.instance.getCloneList(mSlot[0], mSlot[0].gameObject, new Vector3(155, 0, 0), ksbrc.reward.Count, 1, mSlot);
        // Indexes reward by slot position, so it relies on getCloneList leaving mSlot as long as
        // ksbrc.reward.
        for (int i = 0; i < mSlot.Count; i++) {
            mSlot[i].UpdateCommonItemSlot(ksbrc.reward[i].type, ksbrc.reward[i].num);
        }
    }
}
