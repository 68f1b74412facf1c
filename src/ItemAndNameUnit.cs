/*
 * Shows one item: it fills the slot on the cloned prefab instance with type, count and bind flag,
 * then sets the label to the configured goods name.
 */
using UnityEngine;

public class ItemAndNameUnit : MonoBehaviour
{

    public ClonePrefab itemClone;
    public UILabel nameTxt;
    public void UpdateContent(long typeId, int num = 1, bool isBind = false)
    {
        itemClone.instance.GetComponent<CommonItemSlot>().UpdateSlot(typeId, null, true, num, -1, isBind);
        Config.Goodscfg goodsCfg = ItemManager.instance.GetGoodsCfg(typeId);

        nameTxt.text = goodsCfg.goodsName;
    }

    

}
