/*
 * Plain holder of display options for one item: the item itself, its name and count labels, where
 * its tips appear, and flags for what to show. It can be built empty, from an item id and count,
 * or around an existing item with a tips position, a tips flag and a name label.
 */
using UnityEngine;


public class CommonItem
{
	public InvGameItem item;
	public UILabel itemNameLabel;
	public GameObject showTipsPlace;
	public UILabel itemNumLabel;

	public bool isGradientItemName = false;
	public bool isShowItemName = false;

	public bool isShowLevelLimit = false;

	public bool isPopup = false;

	public Vector3 tipsPos = Vector3.zero;
	public bool isNeedTips = true;

	public string specialShow = string.Empty;

	public bool hasBorder = true;
    public float popOutTime = 0.3f;
    
    public CommonItem()
    {
        
    }
    
    public CommonItem(long itemID, int num = 1) 
	{
		item = new InvGameItem(itemID, 0, num);
	}


	public CommonItem(InvGameItem showitem, Vector3 showtipspos, bool showtips, UILabel namelable)
	{
		item = showitem;
		tipsPos = showtipspos;
		isNeedTips = showtips;
		itemNameLabel = namelable;
	}
}
