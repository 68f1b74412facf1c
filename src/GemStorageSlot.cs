/*
 * Draws one gem's name, level, lock state and color in a slot, and handles clicks according to the
 * slot's mode. In EatMode a click toggles the slot's eat mark and sends either a choose or a
 * put-back notification. In SoldMode it only sends a choose. Otherwise it shows the check toggle
 * and sends a choose. _ResetSlotStyle clears both the eat and sold marks.
 */
using UnityEngine;
using PureMVC.Patterns;


public class GemStorageSlot : UIStorageSlot
{
	public UIButton btnGemStorageSlot;
	public UILabel	txtGemName;
	public UILabel  txtGemLV;
	public bool		EatMode = false;
	public bool		SoldMode = false;
	public GameObject	cancelMark;
	public GameObject	lockMark;
	public UISprite	spGemColor;
    public UIToggle togCheck;

	/// <summary>
	/// These flags back the marks shown by EatGem and SoldGem, and _ResetSlotStyle resets both.
	/// </summary>
	private bool willBeEat = false;
	private bool willSold = false;
	
	public void EatGem(bool eatstatus)
	{
		willBeEat = eatstatus;
		if(cancelMark != null)
		{
			if(willBeEat)
				cancelMark.SetActive(true);
			else
				cancelMark.SetActive(false);
		}
	}

    public void SoldGem(bool soldstatus)
    {
        willSold = soldstatus;
        if (iconMask != null)
        {
            if (willSold)
                iconMask.SetActive(true);
            else
                iconMask.SetActive(false);
        }
    }
	
	protected override void _InitSlot()
	{
		Pool.GetComponent<UIEventListener>(btnGemStorageSlot).onClick = OnClickbtnGemStorageSlot;
	}
	
	void OnClickbtnGemStorageSlot(GameObject go)
	{
		
		if(slotItem != null)
		{
			DaltaVo.Log("------  Check ScoreMark ------","");
			int compare = ManagerTemplate<ItemManager>.instance.GreaterThanEquip(slotItem);
            DaltaVo.Log("------ compare ------" + compare, "");
			if(EatMode)
			{
                // Only unlocked gems (lock_status 0) can be picked for eating. A locked gem shows
                // a tip instead and keeps its current mark.
                if (slotItem.miteminfo.lock_status == 0)
                {
				    // A second click on a picked gem unmarks it and sends the put-back
				    // notification, so choose and put-back notifications stay paired for each gem.
				    if(!willBeEat)
				    {
					    EatGem(true);
					    Facade.Instance.SendNotification("GEM_CHOOSE_STORAGE_GEM",slotItem);
				    }
				    else
				    {
					    EatGem(false);
					    Facade.Instance.SendNotification("GEM_PUT_EAT_GEM_BACK",slotItem);
				    }
                }
                else
                {
                    TipsManager.ShowTip(223);
                }
			}
            else if (SoldMode)
            {
                Facade.Instance.SendNotification("GEM_CHOOSE_STORAGE_GEM", slotItem);
            }
			else
			{
			    // The check toggle is turned on and shown here, and GemStorage.Fill hides and
			    // clears it again on every redraw.
			    togCheck.value = true;
				
				togCheck.gameObject.SetActive(true);
				Facade.Instance.SendNotification("GEM_CHOOSE_STORAGE_GEM",slotItem);	
			}
		}
		
	}
	
	protected override void _UpdateSlot(InvGameItem item)
	{

        // A null item returns early and leaves whatever the slot showed before.
        if (item == null) return;

		if(txtGemName != null)
		{
			txtGemName.text = item.itemcfg.goodsName;
		}
		if(lockMark != null)
		{
			if(item.miteminfo.lock_status == 0)
			{
				lockMark.SetActive(false);

			}
			else
			{
				lockMark.SetActive(true);
			}
		}
		
		if(txtGemLV != null)
		{
			// The level label shows "+3" for level 3 and is left empty for level 0 or below.
			if(item.miteminfo.stone_lv > 0 )
			{
				txtGemLV.text = "+"+item.miteminfo.stone_lv.ToString();
			}
			else
			{
				txtGemLV.text = "";
			}
		}

		if(spGemColor != null)
		{
			spGemColor.gameObject.SetActive(true);
			spGemColor.color = item.color;
		}
	}

	protected override void _ResetSlot()
	{

		if(txtGemName != null)
		{
			txtGemName.text = "";
		}
		if(lockMark != null)
		{
			lockMark.SetActive(false);
		}
		
		if(txtGemLV != null)
		{
			txtGemLV.text = "";
		}

		if(spGemColor != null)
		{

			// The color sprite is hidden here, and _UpdateSlot shows it again when it sets its color.
			spGemColor.gameObject.SetActive(false);

		}
		
	}

	protected override void _ResetSlotStyle()
	{

		willBeEat = false;
		
		if(cancelMark != null)
        {
            cancelMark.SetActive(false);
        }

        willSold = false;

        if (iconMask != null)
        {
            iconMask.SetActive(false);
        }
		
	}


}
