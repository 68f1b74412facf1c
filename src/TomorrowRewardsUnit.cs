/*
 * Shows one reward goods entry with its count in the cloned item slot, with its name in
 * itemNameTxt.
 */
using NetProtocol;
using UnityEngine;

public class TomorrowRewardsUnit : MonoBehaviour
{
    public ClonePrefab clonePrefab;

    public UILabel itemNameTxt;
    public void SetData(Config.RewardGoods data)
    {
        clonePrefab.GetObject<CommonItemSlot>().UpdateSlotWithNum(data.goodsId, Vector3.zero, data.number, itemNameTxt);
    }
}
