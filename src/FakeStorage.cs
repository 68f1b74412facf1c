/*
 * Fills the row of fake slots. Slots before index loc are hidden. From loc on, the first slot
 * shows the add icon while the VIP cell count is below VIP_MAX_LV, and the remaining slots show a
 * lock and take their levels in order from levellist.
 */
using UnityEngine;
using System.Collections.Generic;

public class FakeStorage : CommonStorage
{
    public List<FakeSlot> _slotlist = new List<FakeSlot>();
    private bool isFirst = true;



    protected override void GetSlot (GameObject go)
    {
        FakeSlot fs = go.GetComponent<FakeSlot>();
        _slotlist.Add(fs);
    }

    protected override void ClearStorage()
    {
        _slotlist = new List<FakeSlot>();
    }

    public void Fill(List<int> levellist,int loc)
    {
        // Recomputed on each call, so only the first slot at or after loc can get the add icon.
        isFirst = ItemManager.backpackInfo.vip_cell < VipManager.VIP_MAX_LV ? true : false;

        int num = 0;
        for (int i = 0; i < _slotlist.Count; i++)
        {
            if (i >= loc)
            {
                _slotlist[i].content.SetActive(true);
                _slotlist[i].spAdd.gameObject.SetActive(isFirst);
                _slotlist[i].spLock.gameObject.SetActive(!isFirst);

                if (isFirst)
                {
                    isFirst = false;
                    _slotlist[i].ResetSlot();
                    continue;
                }

                // Once levellist runs out, the remaining slots are reset with no level. For
                // example, with loc 2, the add icon on and levellist {10, 20}, index 2 is reset
                // with the add icon, indices 3 and 4 get levels 10 and 20, and later indices are
                // reset.
                if (num < levellist.Count)
                {
                    _slotlist[i].UpdateSlot(levellist[num]);
                    num++;
                }
                else
                {
                    _slotlist[i].ResetSlot();
                }
            }
            else {
                _slotlist[i].content.SetActive(false);
            }
        }
    }
}
