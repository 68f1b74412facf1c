/*
 * Runs the paged mail list window. It requests a page from MailManager, and ResMail rebuilds the
 * rows from the stored response, reusing MailBT instances created from a hidden template. After a
 * rebuild it reselects the previously opened mail by id, or the first mail if that id is gone.
 * Checked rows are gathered into XuzMailList just before a batch delete or batch attachment take.
 * Each batch action is sent as a MailCommand notification. Deleting checked mail that has
 * attachments first asks for confirmation.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;
public class MailPanel : Panel {
	public GameObject dragPanelObj;
	public GameObject dragButtonTemplate;
	
	public UILabel txtMailContent;
	public UISprite spItem;
	public UISprite spState;
	private float hight = 0;
	/// <summary>
	/// Id of the last clicked mail. ResMail uses it to reopen the same mail after a page refresh.
	/// </summary>
	private long mail_Id = 0;
	
	public GameObject btnTake;		
	public GameObject ShowObj; 
	public UILabel txtUnreadMailNum;
	public UILabel nPageLab;
	public GameObject nSelectObje;
	
	public UIButton nChooseAllBt;
	/// <summary>
	/// While select-all is on, SetSelect leaves other rows' check state and the take button alone.
	/// </summary>
	private bool isChooseAll = false;
	public UISprite nClickAllSp;
	
	public UIButton nDeleteBt;
	public UIButton nGetAddGoodsBt;
	
	public ClonePrefab nCloneCheck;
	
	private List<MailBT> mailBTlist = new List<MailBT>();
	
	private MailListResp mailRespInfo;
	
	private int mCurPage = 1;
	
	/// <summary>
	/// Filled only by UpdateAllXuz from the rows whose isChoose is set and whose info is not null.
	/// </summary>
	private List<MailInfo> XuzMailList = new List<MailInfo>();
	void ChooseAllbt(GameObject go)
	{
		isChooseAll = !isChooseAll;
		nClickAllSp.gameObject.SetActive(isChooseAll);
		SetAllItemToggle(isChooseAll);
	}
	
	
	/// <summary>
	/// Asks for page 1 and wires the batch buttons. The template row is hidden because rows are
	/// cloned from it.
	/// </summary>
	protected override void _Init(){
		ManagerTemplate<MailManager>.instance.SentSzMailInfo(1);
		Pool.GetComponent<UIEventListener>(nChooseAllBt).onClick = ChooseAllbt;  
		Pool.GetComponent<UIEventListener>(nDeleteBt).onClick = _DeleteMailS; 
		Pool.GetComponent<UIEventListener>(nGetAddGoodsBt).onClick = takeItem; 
		
		MailBT m = dragButtonTemplate.GetComponent<MailBT>();
		dragButtonTemplate.SetActive(false);
		mCurPage = 1;
	}
	
	public void ClickMailBT(MailInfo mail)
	{
		ClearItem();
		mail_Id = mail.id;
	}
	
	/// <summary>
	/// Highlights the clicked row and marks only it as selected. Outside select-all, it also
	/// unchecks every other row and shows the take button only if the clicked mail has attachments.
	/// </summary>
	public void SetSelect(Vector3 pos, MailBT _mail){
		 _mail.SetStatusByAll(true);
		
		 bool Attachment = false;
		 if (!isChooseAll) {
				if (_mail.info != null) {
					Attachment = _mail.info.attachments.Length > 0;
				}
				nGetAddGoodsBt.gameObject.SetActive(Attachment);
			}
		 
		 foreach (MailBT b in mailBTlist){
				if (b!=_mail) 
				{
				  b.isSelect = false;
					if (!isChooseAll) 
					{
                    
					    b.SetStatusByAll(false);
						
					}
				}
				else
				{
					b.isSelect = true;
				}
			}
	}
	
	/// <summary>
	/// Clears all checks and select-all before asking for the next page. ResMail later overwrites
	/// mCurPage with the page the server reports.
	/// </summary>
	public void OnAddPage()
	{
		if(mailRespInfo != null && mCurPage < mailRespInfo.totalpage)
		{
			SetAllItemToggle(false);	
			isChooseAll = false;
			nClickAllSp.gameObject.SetActive(false);
			++mCurPage;
			ManagerTemplate<MailManager>.instance.SentSzMailInfo(mCurPage);
		}
	}

	
	public void OnLessPage()
	{
		if(mailRespInfo != null && mCurPage > 1)
		{
			SetAllItemToggle(false);
			isChooseAll = false;
			nClickAllSp.gameObject.SetActive(false);
			--mCurPage;
			ManagerTemplate<MailManager>.instance.SentSzMailInfo(mCurPage);
		}
		
	}
	
	/// <summary>
	/// The take button stays visible while at least one checked row has attachments.
	/// </summary>
	public void UpdateToggleFx()
	{
		bool bAddAttato = false;
		for(int i = 0; i < mailBTlist.Count; i++)
		{
		    if (mailBTlist[i].info !=null && mailBTlist[i].isChoose == true) 
			{
				if(mailBTlist[i].info.attachments.Length > 0)
				{
					bAddAttato = true;	
					break;
				}
			}
		}
		nGetAddGoodsBt.gameObject.SetActive(bAddAttato);
	}
	
	/// <summary>
	/// When checking all, the take button shows if any row has attachments. When unchecking, it
	/// shows only if the selected row has attachments.
	/// </summary>
	private void SetAllItemToggle(bool togglez){
		
		bool Attachment = false;
		
		if (togglez == true) {
			for (int i = 0; i < mailBTlist.Count; ++i) {
				if (mailBTlist[i].info != null && mailBTlist[i].info.attachments.Length > 0) {
					Attachment = true;
					break;
				}
			}
		} else {
			for (int i = 0; i < mailBTlist.Count; ++i) {
				if (mailBTlist[i].info != null && mailBTlist[i].isSelect && mailBTlist[i].info.attachments.Length > 0) {
					Attachment = true;
					break;
				}
			}
		}
		
		foreach(MailBT b in mailBTlist){
			b.SetStatusByAll(togglez);
		}
		
		nGetAddGoodsBt.gameObject.SetActive(Attachment);
	}
	
	/// <summary>
	/// Hides every row's attachment slots without clearing their mail data.
	/// </summary>
	private void ClearItem(){
		for (int i = 0 ;  i < mailBTlist.Count ; ++i){
			mailBTlist[i].ClearItem();
		}
	}
	
	public void ResMail()
	{
		Clear();
		mailRespInfo = ManagerTemplate<MailManager>.instance.mailResp;
		// With no response or an empty list, three rows are still created or reused and then
		// hidden, and the counters are reset.
		if(mailRespInfo == null || mailRespInfo.list.Length == 0)	
		{
			for(int i = 0; i < 3; ++i)
			{
				createEmptyMailBT(i).setShow(false);
			}
			nPageLab.text = "1/1";
			txtUnreadMailNum.text = "0/0";
			nDeleteBt.gameObject.SetActive(false);
			nGetAddGoodsBt.gameObject.SetActive(false);
			return;
		}	
		mCurPage  = mailRespInfo.curpage;
		// A total page count of 0 is raised to 1, so the label never reads a page out of 0.
		if(mailRespInfo.totalpage == 0)
		{
			mailRespInfo.totalpage = 1;
		}
		nPageLab.text = mCurPage.ToString() + "/"+ mailRespInfo.totalpage.ToString(); 
		
		int ss = mailRespInfo.unread;
		txtUnreadMailNum.text = ""+ss +"/"+mailRespInfo.total; 
		 if (mailRespInfo.list.Length <= 0)
		 {
		 	ShowObj.SetActive(false);
			return ;
		 }
			
		// Rows are created in list order, so mailBTlist[i] holds list[i]. The reselect loop below
		// depends on that.
		for(int i = 0;i < mailRespInfo.list.Length; ++i)
		{
				createMailBT(mailRespInfo.list[i],i);
		}
		
		if(mailBTlist.Count > 0 && mailRespInfo.list.Length > 0)
		{
			ShowObj.SetActive(true);
			bool bClick = true;
			for(int i = 0; i < mailRespInfo.list.Length; ++i)
			{
				if(mailRespInfo.list[i].id == mail_Id)
				{
					mailBTlist[i].OnClick();
					bClick = false;
					break;
				}	
			}
			// No row matched the remembered id, so the first mail is opened instead.
			if (bClick == true) {
				mailBTlist[0].OnClick();
			}
		}
		else
		{
			ShowObj.SetActive(false);
		}
			
	}
	
	/// <summary>
	/// Hides and empties every row but keeps the objects for reuse by createEmptyMailBT.
	/// </summary>
	private void Clear()
	{
		for(int i = 0;i < mailBTlist.Count; ++i)
		{
			mailBTlist[i].gameObject.SetActive(false);
			mailBTlist[i].Clear();
		}
		
	}
    
	
     public void ClosePlane(){
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Mail/MailPanel");
	}
	
	/// <summary>
	/// Reuses the row at numId or clones the template. Calls must come in ascending numId, because
	/// a new row is appended at the end. Rows step down 119 units, so numId 2 sits 238 below the
	/// template.
	/// </summary>
	private MailBT createEmptyMailBT(int numId)
	{
		int distX = mailBTlist.Count;
		
	 	Vector3 pos = dragButtonTemplate.transform.localPosition;
		pos.y -=119*numId;
		
		GameObject mailObj = null;
		MailBT mailBT = null;
		if(mailBTlist.Count <= numId)
		{
	    	mailObj = GameObject.Instantiate(dragButtonTemplate);
			mailBT = mailObj.GetComponent<MailBT>();
			mailBTlist.Add(mailBT);
		}
		else{
			mailObj = mailBTlist[numId].gameObject;
			mailBT = mailBTlist[numId];
		}
		mailObj.SetActive(true);
        mailObj.transform.parent = dragPanelObj.transform;
		mailObj.transform.localPosition = pos ;
		mailObj.transform.localScale = dragButtonTemplate.transform.localScale;
		return mailBT;
	}
	
	private void createMailBT(MailInfo mi, int numId)
	{
		MailBT mailBT = createEmptyMailBT(numId);
		mailBT.setShow(true);
		mailBT.SetInfo(mi);
	}
	
	/// <summary>
	/// Builds a new id list from XuzMailList on each read.
	/// </summary>
	List<long> XuzMailID{
		get{
			List<long> idlist = new List<long>();
			foreach(MailInfo info in XuzMailList){
				idlist.Add(info.id);
			}
			return idlist;
		}
	}
	
	/// <summary>
	/// Sets the confirm dialog's callbacks and text, then shows it. Confirming deletes and
	/// cancelling only hides the dialog.
	/// </summary>
	void ShowTiShi(){
		TiShiView view = (TiShiView)nCloneCheck.instance;
		view.setEvent(ComfirmDeCom,CloseDecom);
		view.setBtName("确 定","取 消",0,0,1);
		view.setDec("[a3bed1]勾选的邮件中含有[00ff00]附件[-][a3bed1]尚未领取是否确定删除？",0,0);
		nCloneCheck.SetActive(true);
	}
	
	void ComfirmDeCom(GameObject obj){
		deletMail();
		nCloneCheck.SetActive(false);
	}
	
	void CloseDecom(GameObject obj){
			nCloneCheck.SetActive(false);
	}
	
	/// <summary>
	/// Nothing happens when no row is checked. If any checked mail still has attachments, the
	/// confirm dialog is shown instead of deleting at once.
	/// </summary>
	private void _DeleteMailS(GameObject go)
	{
		UpdateAllXuz();
	
		if (XuzMailList.Count > 0)
		{
			for (int i = 0 ; i < XuzMailList.Count ; ++i)
			{
				if (XuzMailList[i].attachments.Length > 0)
				{
					ShowTiShi();
					return ;
				}
			}
			
			deletMail();
		} 
	}
	
	/// <summary>
	/// Rebuilds the checked list again so the request uses the checks as they are when the delete
	/// is confirmed. It also blanks the detail widgets before sending.
	/// </summary>
	void deletMail(){
		UpdateAllXuz();
		txtMailContent.text = string.Empty;
		spItem.spriteName = string.Empty;
		spState.gameObject.SetActive(false);
		PureMVC.Patterns.Facade facade = PureMVC.Patterns.Facade.Instance;
		MailDeleteReq req = new MailDeleteReq();
		req.mail_id = XuzMailID.ToArray();
		facade.SendNotification(MailCommand.NAME, req, "MAIL_DELETE");
	}

	/// <summary>
	/// Sends the ids of all checked rows. The array is empty when none are checked.
	/// </summary>
	private void takeItem(GameObject go)
	{
		UpdateAllXuz();
		PureMVC.Patterns.Facade facade = PureMVC.Patterns.Facade.Instance;
		BatchMailGetattachmentReq req = new BatchMailGetattachmentReq();
		req.mail_ids = XuzMailID.ToArray();
		facade.SendNotification(MailCommand.NAME, req, "MAIL_GET_ATTACH");
	}
	void UpdateAllXuz(){
		XuzMailList.Clear();
		foreach (MailBT bt in mailBTlist){
			if (bt.info != null) {
				if (bt.isChoose) {
					XuzMailList.Add(bt.info);
				}
			
			}
		}
	}
}
