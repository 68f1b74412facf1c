/*
 * Shows one wheel cell's goods: the first SetInfo creates an item slot with the iso object's
 * parent, scale and position, and later calls only update its goods id and count.
 */
using UnityEngine;

public class NewBigWheelItem : MonoBehaviour 
{
	/// <summary>
	/// 转盘物品展示
	/// </summary>
	public GameObject iso;
	
	private CommonItemSlot nItem;

	public void SetInfo(long id,short num)
	{
		if(nItem == null)
		{
			nItem = ManagerTemplate<UIManager>.instance.createItemSlot(iso,UIManager.ObjectType.OT_ITEM);
			nItem.gameObject.transform.parent = iso.transform.parent;
			nItem.gameObject.transform.localScale = iso.transform.localScale;
			nItem.gameObject.transform.localPosition = iso.transform.localPosition;
		}
		nItem.UpdateSlotWithNum(id, Vector3.zero, num,null,true,-1,false);
	}
	
}
