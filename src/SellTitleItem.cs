/*
 * Sortable column header: each click cycles its state and sends GET_AUCTION_INFO_BY_SORT with
 * itself, from which the mediator reads SortWay and SortType. A static field holds the last
 * clicked header, so switching headers or starting a new query resets that header's arrow and
 * count.
 */
using UnityEngine;
using PureMVC.Patterns;

public class SellTitleItem : MonoBehaviour {

	public GameObject objBorder;
	public UILabel txtTitleName;
	public UIButton btnTitle;
	public GameObject spSort;

	public int upperCount = 0;
	
	void Start() 
	{
		spSort.SetActive(false);
		
		Pool.GetComponent<UIEventListener>(btnTitle).onClick = OnClickedTitle;
	}
	
	public static SellTitleItem lastClickTitle;
	
	public static void CleanTitleSortView()
	{
		if (SellTitleItem.lastClickTitle != null)
		{
			SellTitleItem.lastClickTitle.spSort.gameObject.SetActive(false);
			SellTitleItem.lastClickTitle.upperCount = 0;
		}
	}
	
	private void OnClickedTitle(GameObject go)
	{
		if (SellTitleItem.lastClickTitle != null && SellTitleItem.lastClickTitle != this)
		{
			SellTitleItem.CleanTitleSortView();
		}
		
		SellTitleItem.lastClickTitle = this;
		
		
		
		// upperCount cycles 0, 1, 2, 0: at 1 the arrow shows at -90 degrees, at 2 at 90 degrees,
		// and at 0 it is hidden; SortWay maps these to 0, 1 and -1.
		++upperCount;
		upperCount = upperCount % 3;
		
		spSort.SetActive(upperCount != 0);
		
		if (upperCount != 1)
		{
			spSort.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 90);
		}
		else
		{
			spSort.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, -90);
		}
		
		Facade.Instance.SendNotification("GET_AUCTION_INFO_BY_SORT", this);
	}
	
	public int SortWay
	{
		get { return upperCount == 0 ? -1 : upperCount - 1; }
	}
	
	public int SortType
	{
		get
		{
			// The sort type is the number after the first underscore in the header's GameObject
			// name.
			string[] split = gameObject.name.Split('_');
			
			return int.Parse(split[1]);
		}
	}
}
