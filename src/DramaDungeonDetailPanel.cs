/*
 * Shows item slots in a row from a string array of item ids. Slots in mItemList are reused by
 * index, and new ones are created under itemPos and added to the list. Nothing happens when
 * itemPos or the array is null or the array is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class DramaDungeonDetailPanel : Panel
{
    public UILabel txtMyPower;
    public UILabel txtOpenLv;
    public UILabel txtRecommandPower;
    public UILabel txtRequire;

    public UILabel txtMyTime;
    public UILabel txtQuickestTime;

    public GameObject itemPos;
    public DramaDungeonLevelDetail normalLevel;
    public DramaDungeonLevelDetail eliteLevel;
    public DramaDungeonLevelDetail infernoLevel;

    public UIButton btnEnter;
    public UIButton btnWrap;

    public void ShowItems(GameObject itemPos, float spaceX, List<CommonItemSlot> mItemList, string[] itemArray)
    {
        if (itemPos != null && itemArray != null && itemArray.Length > 0)
        {
            for (int rI = 0, rLen = itemArray.Length; rI < rLen; ++rI)
            {
                CommonItemSlot item;
                if (rI > mItemList.Count - 1)
                {
                    item = ManagerTemplate<UIManager>.instance.createItemSlot(itemPos, UIManager.ObjectType.OT_ITEM);
                    mItemList.Add(item);
                }
                else
                {
                    item = mItemList[rI];
                }

                // Each entry must parse as an integer; int.Parse throws otherwise.
                int itemId = int.Parse(itemArray[rI]);
                item.UpdateSlotWithNum(itemId);

                // itemPos is shifted by spaceX after every item and is not moved back. Three ids
                // with spaceX 80 leave it 240 further along, and a later call starts from there.
                Vector3 vector3Temp = itemPos.transform.localPosition;
                vector3Temp.x += spaceX;
                itemPos.transform.localPosition = vector3Temp;
            }
           
        }

        
    }
}
