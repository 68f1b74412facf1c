/*
 * Reward rows per floor. SetInfo activates one row per goods entry, reusing rows by index and
 * cloning the hidden template 115 units further along y for each new index. Each row is filled
 * from the matching floor number and goods entry. A row with no floor entry is shown but left
 * unfilled.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;

public class FloorPanelRewaedListView : MonoBehaviour {

	public GameObject Item;

    List<FloorPanelRewardListItem> ItemList = new List<FloorPanelRewardListItem>();

	void Start () {
        Item.gameObject.SetActive(false);
	}

    public void SetInfo(List<int> floorList, List<Goodscfg> cfgList)
    {

        for (int i = 0; i < cfgList.Count; i++)
        {

            GameObject go = null;
            FloorPanelRewardListItem item = null;

            Vector3 pos = Item.transform.localPosition;

            if (i >= ItemList.Count)
            {
                go = Instantiate(Item);
                item = go.GetComponent<FloorPanelRewardListItem>();
                pos.y += 115 * i;

                go.transform.parent = Item.transform.parent;
                go.transform.localScale = Item.transform.localScale;
                go.transform.localPosition = pos;

                ItemList.Add(item);
            }
            else
            {
                go = ItemList[i].gameObject;
                item = ItemList[i];
            }

            go.SetActive(true);
            // Fills the row only when floorList has an entry at this index.
            if (floorList.Count > i)
            {
                item.SetInfo(floorList[i], cfgList[i]);
            }
        }
    }
}
