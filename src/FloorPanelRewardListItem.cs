/*
 * One floor reward row: the label shows the floor number with 层 appended, and a single item slot
 * is made on first use and placed at the nPos marker. Later calls only update that slot's item id.
 */
using UnityEngine;
using Config;

public class FloorPanelRewardListItem : MonoBehaviour
{
    public UILabel nFloorLabel;
    public GameObject nPos;
    CommonItemSlot nItemSlot;

    public void SetInfo(int floor, Goodscfg cfg)
    {
        nFloorLabel.text = floor.ToString() + "层";
        if (nItemSlot == null)
        {
            // The slot is moved to the marker's parent and given its position and scale, so it
            // stands in for nPos.
            nItemSlot = ManagerTemplate<UIManager>.instance.createItemSlot(nPos, UIManager.ObjectType.OT_ITEM);
            nItemSlot.transform.parent = nPos.transform.parent;
            nItemSlot.transform.localPosition = nPos.transform.localPosition;
            nItemSlot.transform.localScale = nPos.transform.localScale;
        }
        nItemSlot.UpdateSlotWithNum(cfg.id, Vector3.zero, -1, null);
    }
}
