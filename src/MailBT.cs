/*
 * Drives one row of the mail list and the mail detail shown when that row is picked. MailPanel
 * creates the row and fills it through SetInfo. SetInfo lays out one item slot per attachment and
 * works out the first attachment's icon, then calls SetMail to fill the labels. A click goes
 * through OnClick. OnClick asks the panel to clear every row's slots and record the selection,
 * shows this row's slots again, and may send a read request. The isChoose and isSelect flags are
 * read by the panel to decide which mails a batch delete or batch take acts on.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;

public class MailBT : MonoBehaviour {
	public GameObject nTipsObj;
	public UIScrollView nScrollView;
	public UIScrollView contentScrollView;
	public MailPanel parentPanel;
	public UILabel titleUI;
	public UILabel mainUI;
	public UISprite stateUI;
	public UISprite itemUI;
	public UISprite itemColorUI;
	public UILabel itemNameUI;
	public UISprite readUI;
	public UISprite unReadUI;
	public UILabel DayUIBT;
	public UILabel titleUIBT;
	public GameObject TiQuBt;
	public GameObject DeleteBt;
	
	public UIButton nGotoBuyBackViewbt;
	public UIButton nChooseToggle;
	
	public bool isChoose = false;
	public bool isSelect = false;
	
	public UISprite nClickSp;
	public GameObject nGoodsPos;
	
	public UISprite attachSign;
	public GameObject attach;
	public UISprite boder;
	
	private string itemName = string.Empty;
	private long itemID ;
	
	public MailInfo info;
	
	private InvGameItem attachementItem;
	
	private int mNumItem = 0;	
	
	private CommonItemSlot nCommonItemPos;
	
	private List<CommonItemSlot> mItemSlotList = new List<CommonItemSlot>();
	// Use this for initialization
	void Start () {
		// Click handlers are attached through UIEventListener components on the two buttons, so
		// they only work after Start has run.
		Pool.GetComponent<UIEventListener>(nGotoBuyBackViewbt).onClick = GotoBuyBack;
		Pool.GetComponent<UIEventListener>(nChooseToggle).onClick = ClickChooseBt; 
	}
		
	
	/// <summary>
	/// Turns this component and every listed child widget on or off together. The panel uses false
	/// for placeholder rows when there is no mail.
	/// </summary>
	public void setShow(bool show)
	{
		this.enabled = show;
	    nScrollView.gameObject.SetActive(show);
		contentScrollView.gameObject.SetActive(show);
		mainUI.gameObject.SetActive(show);
		nChooseToggle.gameObject.SetActive(show);
		nClickSp.gameObject.SetActive(show);
		attachSign.gameObject.SetActive(show);
		
		readUI.gameObject.SetActive(show);
		unReadUI.gameObject.SetActive(show);
		titleUIBT.gameObject.SetActive(show);
		DayUIBT.gameObject.SetActive(show);
		
		this.gameObject.SetActive(show);
		
			
	}
	
	
	void GotoBuyBack(GameObject go){
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/RoleComPanel",true,"22");
	}
	
	
	
	void ClickChooseBt(GameObject go)
	{
		// Flips the check state for batch actions, then lets the panel recheck whether any checked
		// mail has attachments.
		isChoose = ! isChoose ;
		nClickSp.gameObject.SetActive(isChoose);
		parentPanel.UpdateToggleFx();
		
	}
	
	 /// <summary>
	 /// Used both for the select-all toggle and for plain selection. It sets the check flag, the
	 /// check sprite and the highlight border together.
	 /// </summary>
	 public void SetStatusByAll(bool _isChoose)
	{
		isChoose =_isChoose;
		nClickSp.gameObject.SetActive(_isChoose);
		boder.gameObject.SetActive(_isChoose);
	}
	
	/// <summary>
	/// The enabled check stops hidden placeholder rows from reacting to clicks.
	/// </summary>
	public void OnClick()
	{
		if(this.enabled==true)
		{
			// ClickMailBT hides every row's item slots. ClearItem(true) below then reshows only
			// this row's first mNumItem slots, so the two calls must stay in this order.
			parentPanel.ClickMailBT(info);	
			parentPanel.SetSelect(this.gameObject.transform.localPosition,this);
			ClearItem(true);			
			SetMail();
			// A read request is sent only for mail with no attachments whose state is not 1. Mail
			// with attachments does not send it here.
			if (info.attachments.Length == 0 && info.state != 1)
			{
				MailReadReq req = new MailReadReq();
				req.mail_id = info.id;
				PureMVC.Patterns.Facade facade = PureMVC.Patterns.Facade.Instance;
				facade.SendNotification(MailCommand.NAME, req, "MAIL_OPEN");
			}
			boder.gameObject.SetActive(true);
			nScrollView.ResetPosition();
		}
	}
	
	/// <summary>
	/// Item slots are reused across calls. All existing slots are hidden first, and new ones are
	/// created only when this mail has more attachments than earlier mails did.
	/// </summary>
	public void SetInfo(MailInfo mi)
	{
		
		info = mi;
		Config.Goodscfg gcfg = null;
		itemID = 0;
		nScrollView.ResetPosition();
		for(int i = 0; i < mItemSlotList.Count; i++)
		{
			mItemSlotList[i].gameObject.SetActive(false);
		}
		mNumItem = mi.attachments.Length;
		for(int i = 0; i < mi.attachments.Length; i++)
		{
			
			Vector3 pos = itemUI.gameObject.transform.localPosition;
			// Slots are placed 113 units apart from the template icon, so the third attachment (i
			// = 2) sits 226 units to its right.
			pos.x += i*113;
			if(mItemSlotList.Count <= i)
			{
				 // A newly created slot gets a drag-scroll component so dragging on it scrolls the
				 // list, and it gets the shared tips anchor.
				 mItemSlotList.Add(ManagerTemplate<UIManager>.instance.createItemSlot(itemUI.gameObject,UIManager.ObjectType.OT_ITEM));
				 mItemSlotList[mItemSlotList.Count-1].btnSlot.gameObject.AddComponent<UIDragScrollView>();
				mItemSlotList[mItemSlotList.Count-1].tipsPlace = nTipsObj;
			}
			InvGameItem gitem = new InvGameItem(ClientGoodsInfo.fromGoodsInfoList(mi.attachments[i].info));
			gitem.total = mi.attachments[i].num;
			CommonItem citem = new CommonItem();
			citem.item = gitem;
		    citem.tipsPos = new Vector3(302, -77, 1);
			mItemSlotList[i].UpdateCommonItemSlot(citem);
			mItemSlotList[i].txtItemName.gameObject.SetActive(false);
			mItemSlotList[i].gameObject.SetActive(true);
			mItemSlotList[i].gameObject.transform.localPosition = pos;
		}
		
		
		
		// Only the first attachment sets the summary icon, name and color used by SetMail. If its
		// goods config is missing, the title is replaced with an error text and the icon is
		// hidden.
		if(mi.attachments.Length > 0){
			gcfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(mi.attachments[0].gid);
			if(gcfg!=null){
				attachementItem = new InvGameItem(gcfg.id,0 , 0);
				itemName = gcfg.icon;
				itemID = mi.attachments[0].id;
			}
			else{
				itemName = string.Empty;
				itemID = 0;
				info.tilte = "邮件报错了Sorry，附件不存在";
			}
			attachSign.gameObject.SetActive(true);
			
			
		}
		else
		{
			attachSign.gameObject.SetActive(false);
		}
		
		SetMail();		
	}
	
	public void Clear(){
			info = null;
			itemID = 0;
			itemName = string.Empty;
			ClearItem();
	}
	
	/// <summary>
	/// With the default false every slot is hidden. With true, only slots below the current
	/// attachment count are shown.
	/// </summary>
	public void ClearItem(bool isShow = false)
	{
		for(int i = 0; i < mItemSlotList.Count; i++)
		{
			mItemSlotList[i].gameObject.SetActive(isShow && i < mNumItem);
		}
	}
	
	public void SetMail(){
		// Rows cleared by Clear have a null info, so nothing is redrawn for them.
		if (info == null) return;
		mainUI.text = info.content;
		if (info.attachments.Length > 0) {
			attach.SetActive(true);
		}
		else
		{
			attach.SetActive(false);
		}
		contentScrollView.ResetPosition();
		if(info.repurchase_status == 1){
			nGotoBuyBackViewbt.gameObject.SetActive(true);
		}
		else
		{
			nGotoBuyBackViewbt.gameObject.SetActive(false);
		}
		
		// Days left is 30 plus the whole days between info.time and server time. With info.time 5
		// days in the past, leftSecond is -432000 and iHour is -120, which gives iDay -5 and a
		// label of 25 days.
		long leftSecond = info.time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
		int iHour = (int)(leftSecond / 3600);
		int iMinute = (int)((leftSecond - iHour * 3600) / 60);
		int iSecond = (int)((leftSecond - iHour * 3600) % 60);
		int iDay = iHour / 24;//天
		iDay =  30 + iDay;
		DayUIBT.text ="剩余时间"+ iDay.ToString()+"天";
		titleUIBT.text = info.tilte ;
		if (info.state == 1) 
		{
			readUI.gameObject.SetActive(true);
			unReadUI.gameObject.SetActive(false);
		}
		else 
		{
		    stateUI.gameObject.SetActive(false);
			unReadUI.gameObject.SetActive(true);
			readUI.gameObject.SetActive(false);
			
		}

		itemUI.spriteName = itemName;		
		// An empty icon name, whether from no attachment or a missing config, hides the icon's
		// parent group. That keeps attachementItem from being read when it was never set.
		if(itemName == string.Empty)
		{
			itemUI.transform.parent.gameObject.SetActive(false);
			
		}
		else
		{
			itemUI.transform.parent.gameObject.SetActive(true);
			itemNameUI.text = attachementItem.itemcfg.goodsName;
			itemNameUI.color = attachementItem.color;
			itemColorUI.color = attachementItem.color;
		}
		
	}
}
