/*
 * Shows one entry of a UIItemStorage, the item at index slot, in a cell whose optional widgets may
 * each be left unassigned. observedItem and Replace delegate to the storage. UpdateSlotContent
 * compares the given item with the one it last showed to choose a full or partial redraw, and
 * forwards full redraws to the CommonItemSlot held by ShowClone. Awake clears the cell, and Start
 * wires the button listeners before running the _InitSlot hook. The empty virtual methods are
 * subclass hooks called from Start, UpdateSlotContent and ResetSlot. A click on btnSlot in Setting
 * mode sends a SELECT_ITEM notification through the PureMVC facade.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Config;

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]

public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage	storage;
	public int				slot;
	public bool isLock = false;
	public UILabel txtName=null;
  	public GameObject iconBind=null;
	public GameObject iconCantUse=null;
    public GameObject iconMask=null;
	public GameObject iconWillEquip=null;
	public GameObject iconCantRecover=null;
	public UIToggle togScoreMark=null;
	public UISprite spColor=null;
	public UILabel txtStrengthen=null;
    public UILabel txtItemLv = null;
	public  UIButton btnSlot;
	public  UIButton btnCusSlot;
  public  ClonePrefab ShowClone ;
  public GameObject tipsplace2;
  public bool isShowTips=false;
    public bool isNeedPress2 = false;

    /// <summary>
    /// Handed to ItemManager as its ItemIsCD list when the manager has none, after which entries
    /// added by any slot go into it.
    /// </summary>
    private List<CommonItemSlot> ItemIsCDList = new List<CommonItemSlot>();

    public CommonItemSlot mCommonItemSlot{
        get
        {
            return ShowSlot;
        }
    }

		/// <summary>
		/// Every read casts the clone's instance and hides its name label again; null when no
		/// ShowClone is assigned.
		/// </summary>
		private CommonItemSlot ShowSlot{
	   	get 
	  	{ 
            if (ShowClone != null)
            {
                CommonItemSlot ccss = 
                (CommonItemSlot)(ShowClone.instance);
                ccss.txtItemName.gameObject.SetActive(false);
                return ccss;
            }
            return null;
	  	}
  	}

	private InvGameItem mSlotItem = null;
	public InvGameItem slotItem{ get { return mSlotItem; } }
	/// <summary>
	/// Returns 0 for an empty slot; otherwise the id from miteminfo.
	/// </summary>
	public long itemid { get { if(mSlotItem!=null) return mSlotItem.miteminfo.id; else return 0;} }

	/// <summary>
	/// Inventory this equipment slot is looking at.
	/// </summary>

	protected override InvGameItem observedItem { get { return storage != null ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// With a storage, the storage's Replace decides what comes back; without one the given item is
	/// returned unchanged.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item)
	{
        if (storage != null)
        { InvGameItem ret= storage.Replace(slot, item);
    return ret;
        }
		return item;
	}

	/// <summary>
	/// Starts empty, so the first UpdateSlotContent with any item takes the full-refresh path.
	/// </summary>
	void Awake ()
	{
        ResetSlot();
	}
	
    /// <summary>
    /// Listeners are added after Awake has reset the widgets; ShowSlot's own click goes to the same
    /// OnClickbtnCusSlot hook as btnCusSlot.
    /// </summary>
    void  Start (){
        if(btnSlot!=null)  
				Pool.GetComponent<UIEventListener>(btnSlot).onClick = OnClicbtnSlot;
		if(btnCusSlot!=null)
				Pool.GetComponent<UIEventListener>(btnCusSlot).onClick = OnClickbtnCusSlot;
			
		if(ShowSlot!=null)
			ShowSlot.OnClickCommonItemSlot=OnClickbtnCusSlot;

        _InitSlot(); 
         
         // Cleared after _InitSlot runs, so the flag handed to ShowSlot starts false until set
         // elsewhere.
         isNeedPress2 = false;
    }

  /// <summary>
  /// Disabling also clears the flag.
  /// </summary>
  void OnDisable()
  {
      isNeedPress2 = false;
  }
  
     
		
	/// <summary>
	/// Empty virtual hook; subclasses override it to react to clicks on btnCusSlot or ShowSlot.
	/// </summary>
	protected virtual void OnClickbtnCusSlot(GameObject go)
	{  
   
  }

  protected virtual void _InitSlot(){
    
  }
	
	protected virtual void _ResetSlot()
	{
		
	}
	
	protected virtual void _ResetSlotStyle()
	{

	}
	
	protected virtual void _UpdateSlot(InvGameItem item)
	{
		
	}
	
	/// <summary>
	/// Ignores its arguments and redraws from the storage's current item.
	/// </summary>
	private void refreshSlot(params object[] args)
	{
		UpdateSlotContent();
	}
	
	public void UpdateSlotContent()
	{
		var item = observedItem;
		UpdateSlotContent(item);
	}

  
 
    /// <summary>
    /// A null item hides the icon; otherwise it shows when ItemManager says the config cannot be
    /// recovered. Nothing happens without iconCantRecover.
    /// </summary>
    public void SetIconCantRecover(InvGameItem item)
    {
        if (item == null && null != iconCantRecover)
        {
            iconCantRecover.SetActive(false);
        }
  
        if (item != null && null != iconCantRecover)
        {
            iconCantRecover.SetActive(!ManagerTemplate<ItemManager>.instance.CanRecover(item.itemcfg));
        }
    }
    /// <summary>
    /// A full refresh runs only when the item reference changes. Passing the same reference again
    /// only redraws the icon (while active), count, use status and score mark, so name, colour, bind, strengthen,
    /// level and cooldown stay as they were. `type` only reaches ShowSlot on a full refresh.
    /// </summary>
    public void UpdateSlotContent(InvGameItem item, CommonItemSlot.ShowLevelType type=CommonItemSlot.ShowLevelType.strength)
    {
        // Each call unlocks the slot and hides the mask before redrawing, on both the full and
        // partial paths.
        isLock = false;
        if (iconMask != null)
        {
            if (iconMask.gameObject.activeInHierarchy)
            {
                iconMask.SetActive(false);
            }
        }

		// The subclass style reset runs before the item comparison, so it happens even when
		// nothing else changes.
		_ResetSlotStyle();

        if (mSlotItem != item)
        {
            mSlotItem = item;
            if (mSlotItem != null)
            {
                // The icon is only loaded while the slot is active in the hierarchy; an inactive
                // slot keeps its old sprite.
                if (icon != null && this.gameObject.activeInHierarchy)
                    ManagerTemplate<AniResManager>.instance.SetItemIcon(icon, mSlotItem.itemcfg.icon);

                if (spColor != null)
                    UpdateSlotColor();

                if (numberLabel != null)
                    UpdateSlotNum();

                if (txtName != null)
                {
                    txtName.gameObject.SetActive(true);
                    txtName.text = mSlotItem.itemcfg.goodsName;
                }

                if (iconBind != null)
                    UpdateSlotBindStatus();

                if (iconCantUse != null)
                {
                    UpdateUseStatus();
                }

                if (txtStrengthen != null)
                {
                    UpdateEquipStrengthen();
                }

                if (txtItemLv != null)
                {
                    UpdateSlotLv();
                }


                if (togScoreMark != null)
                {
                    UpdateEquipCompareScore();
                }

                // Equipped state depends on whether ItemManager's EquipList holds this exact item.
                bool isEquiped = ManagerTemplate<ItemManager>.instance.EquipList.Contains(item);

                if (mCommonItemSlot != null)
                    mCommonItemSlot.UpdateEquippedIconShow(isEquiped);
                // tipsPlace is only overwritten when tipsplace2 is assigned; otherwise ShowSlot
                // keeps its own.
                if (ShowSlot != null)
                {
                    ShowSlot.isNeedPress = isNeedPress2;
                    if (tipsplace2 != null)
                    {
                        ShowSlot.tipsPlace = tipsplace2;
                    }
                    ShowSlot.UpdateCommonItemSlot(mSlotItem,isShowTips,false,false,type,true);
                    ShowSlot.txtItemName.gameObject.SetActive(false);
                       // Cooldown items register ShowSlot once in the manager's ItemIsCD list,
                       // then apply every stored cooldown whose cfg_id matches the item's id.
                       if(item.itemcfg.cd>0)
                        {
                            if (ShowSlot.spItemCd != null)
                            {
                                // The cooldown sprite is cleared before any matching cooldown is
                                // applied again by _CdControl.
                                ShowSlot.spItemCd.spriteName = string.Empty;
                                // Whenever ShowSlot has a cooldown sprite and the manager has no
                                // ItemIsCD list yet, this slot's own list is used before ShowSlot
                                // is added to it.
                                if (ManagerTemplate<ItemManager>.instance.ItemIsCD == null)
                                    ManagerTemplate<ItemManager>.instance.ItemIsCD=ItemIsCDList;
                            }   
                       int i=0;
                       // i becomes 1 as soon as ShowSlot is found, so the add below runs only for
                       // a slot not yet listed.
                       foreach (var CS in ManagerTemplate<ItemManager>.instance.ItemIsCD)
                       {
                           if(CS==ShowSlot)
                            {
                              i=i+1;
                              break;
                            }
                       }
                       if(i==0)
                       {
                           ManagerTemplate<ItemManager>.instance.ItemIsCD.Add(ShowSlot);
                       }

                     // When the manager holds no cooldown data, no cooldown is applied.
                     if(ManagerTemplate<ItemManager>.instance.goodscdinfo!=null)
                      {
                       foreach(NetProtocol.GoodsUseCd cd in ManagerTemplate<ItemManager>.instance.goodscdinfo)
                       {
                              if(ShowSlot.Item.itemcfg.id==cd.cfg_id)
                              {
                                ManagerTemplate<ItemManager>.instance._CdControl(ShowSlot,cd);
                              }                              
                       }                       
                      }     
      
                      }    
                }

             
                // The subclass hook runs last, so it sees the base widgets already filled.
                this._UpdateSlot(mSlotItem);
            }
            else
            {
                // Switching to null clears every widget through ResetSlot.
                ResetSlot();
            }
        }
        else
        {
            if (mSlotItem != null)
            {
                if (icon != null && this.gameObject.activeInHierarchy)
                    ManagerTemplate<AniResManager>.instance.SetItemIcon(icon, mSlotItem.itemcfg.icon);
                if(numberLabel!=null)
                    UpdateSlotNum();
                if(iconCantUse!=null)
                    UpdateUseStatus(); 
                if(togScoreMark!=null)
                    UpdateEquipCompareScore();
            }
        }
    }

  
    
    /// <summary>
    /// The frame sprite follows the item's colour, e.g. an orange config gets "orange_frame".
    /// </summary>
    void UpdateSlotColor()
    {
        spColor.gameObject.SetActive(true);
        spColor.spriteName = mSlotItem.colorsprite;
        spColor.MakePixelPerfect();
    }

    

    /// <summary>
    /// Stacks above 1 show their count in green NGUI markup, e.g. total 5 gives "[00ff00]5"; a
    /// count of 1 or less shows nothing.
    /// </summary>
    void UpdateSlotNum()
    {
        if (mSlotItem.total>1)
        {
            numberLabel.text = "[00ff00]" + mSlotItem.total.ToString();
        }
        else
        {
            numberLabel.text = string.Empty;
        }
    }

    void UpdateSlotBindStatus()
    {
        // Only the GOOD_BIND_TYPE_BIND value shows the icon; any other bind value hides it.
        if (mSlotItem.miteminfo.bind == ConfigGroup.GOOD_BIND_TYPE_BIND)
        {
            iconBind.SetActive(true);
        }
        else
        {
            iconBind.SetActive(false);
        }
    }

    /// <summary>
    /// Usable items hide both markers. An unusable item that can be equipped shows iconWillEquip
    /// and leaves iconCantUse as it was. One that can't be equipped shows iconCantUse. Without
    /// iconWillEquip, an unusable item changes nothing.
    /// </summary>
    void UpdateUseStatus()
    {
        if (ManagerTemplate<ItemManager>.instance.CanUse(mSlotItem.itemcfg))
        {
            iconCantUse.SetActive(false);
            if (iconWillEquip != null)
                iconWillEquip.SetActive(false);
        }
        else if (iconWillEquip != null)
        {
            if (ManagerTemplate<ItemManager>.instance.CanEquip(mSlotItem.itemcfg))
            {
                iconWillEquip.SetActive(true);
            }
            else
            {
                iconCantUse.SetActive(true);
            }

        }
    }

    void UpdateEquipStrengthen()
    {
        // Without miteminfo the label keeps its previous text; a strengthen level of 0 or less
        // clears it.
        if (mSlotItem.miteminfo != null)
        {

            if (mSlotItem.miteminfo.strengthen > 0)
            {
                txtStrengthen.text = mSlotItem.miteminfo.strengthen.ToString();
            }
            else
            {
                txtStrengthen.text = string.Empty;
            }
        }
    }

    void UpdateSlotLv()
    {
        if (mSlotItem != null && txtItemLv != null)
        {
            txtItemLv.text = string.Empty;
            // Only drawings show a level, e.g. level 3 becomes lv3 between the manager's colour
            // tag and [-]; other subtypes leave the label empty.
            if (mSlotItem.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_DRAWING)
            {
                string color = ManagerTemplate<ItemManager>.instance.GetColorCode(mSlotItem.itemcfg);
                txtItemLv.text = "["+color+"]lv" + mSlotItem.itemcfg.level.ToString()+"[-]";
            }
            else
            {
                txtItemLv.text = string.Empty;
            }
        }
    }

    void UpdateEquipCompareScore()
    {
        // Only config types 1 and 11 can carry a score mark.
        if (mSlotItem.itemcfg.type != 1 && mSlotItem.itemcfg.type != 11)
        {
            togScoreMark.gameObject.SetActive(false);
            return;
        }
        if (ManagerTemplate<ItemManager>.instance.CanEquip(mSlotItem.itemcfg))
        {
            togScoreMark.gameObject.SetActive(true);

            int rightType = ManagerTemplate<ItemManager>.instance.GreaterThanEquip(mSlotItem);
            // GreaterThanEquip returning 0 hides the mark, 1 checks it and -1 unchecks it; any
            // other result leaves it visible with its previous value.
            switch (rightType)
            {
                case 0:
                    togScoreMark.gameObject.SetActive(false);
                    break;
                case 1:
                    togScoreMark.value = true;
                    break;
                case -1:
                    togScoreMark.value = false;
                    break;
            }
        }
        else
        {
            togScoreMark.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Clearing mSlotItem first means the next UpdateSlotContent with a non-null item always does a
	/// full refresh; the subclass hook runs after all base widgets are cleared.
	/// </summary>
	public void  ResetSlot (){
		mSlotItem = null;
		
        if (icon!=null)
        {
        	icon.spriteName = string.Empty;
        }

        if (numberLabel != null)
        {
            numberLabel.text = string.Empty;
        }
        if (txtName != null)
        {
            txtName.gameObject.SetActive(false);
        }
        if (iconBind != null)
        {
            iconBind.SetActive(false);
        }

        if (iconCantUse != null)
        {
            iconCantUse.SetActive(false);
        }
		if (iconWillEquip!=null)
		{
				iconWillEquip.SetActive(false);
		}

        if (togScoreMark != null)
        {
            togScoreMark.gameObject.SetActive(false);
        }

		if (spColor!=null)
		{
				spColor.gameObject.SetActive(false);
		}

		if (txtStrengthen!=null)
		{
			txtStrengthen.text = string.Empty;
		}
        if (txtItemLv != null)
        {
            txtItemLv.text = string.Empty;
        }
		
		// ShowSlot's style is reset and its border hidden, so no highlight stays on an empty cell.
		if(ShowSlot!=null)
		{
		   ShowSlot.ResetSlotStyle();
		   ShowSlot.border.gameObject.SetActive(false);
		}
		
		_ResetSlot();
		
	}

    private void OnClicbtnSlot(GameObject go)
    {
        // Only Setting mode does anything; every other mode returns without effect.
        UIItemStorage.StorageMode mode = storage.mode;
        switch (mode)
        {
            case UIItemStorage.StorageMode.Setting:
                SettingBackpack();
                return;
        }
    }
   

    private void SettingBackpack()
    {
        // An empty slot sends nothing; otherwise the item itself is the notification body.
        if (mSlotItem != null)
        {
            Facade.Instance.SendNotification("SELECT_ITEM", mSlotItem);
        }
    }
	
}
