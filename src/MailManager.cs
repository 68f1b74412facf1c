/*
 * Keeps the latest server mail list and re-requests it. The first page is requested on
 * GET_HERO_INFO. After a new-mail notice, a read, a delete or a successful attachment claim, the
 * current page is requested again, but only once a list has already arrived. Each list response
 * replaces mailResp, updates the mail red point with its unread count and sends MAIL_REFRESH. The
 * paging and count helpers read mailResp, so a list must arrive before they are called.
 */
using System;
using System.Collections;
using System.Collections.Generic; 
using System.Linq;

using NetProtocol;
using PrireLin;
using PrireLin.Managers; 
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Interfaces;

public class MailManager : ManagerTemplate<MailManager>
{
	protected override void OnInit()
	{
		ProtocolManager.instance.AddProtocolListent(CommandCode.MAIL_INFROM_NEW_RESP, ReceivedNewMail);
		ProtocolManager.instance.AddProtocolListent(CommandCode.MAIL_LIST_RESP, ReceivedMailInfos);
		ProtocolManager.instance.AddProtocolListent(CommandCode.MAIL_DELETE_RESP, DeleteMailInfos);
		ProtocolManager.instance.AddProtocolListent(CommandCode.MAIL_GETATTACHMENT_RESP, GetMailAttachent);
		ProtocolManager.instance.AddProtocolListent(CommandCode.MAIL_READ_RESP, ReceivedReadMail);
		
		EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", SentMailInfo, false, false);
	}
	
	protected override void OnDispose()
	{
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAIL_INFROM_NEW_RESP, ReceivedNewMail);
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAIL_LIST_RESP, ReceivedMailInfos);
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAIL_DELETE_RESP, DeleteMailInfos);
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAIL_GETATTACHMENT_RESP, GetMailAttachent);
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAIL_READ_RESP, ReceivedReadMail);
		
		EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", SentMailInfo);
	}
	
	private void GetMailAttachent(params object[] args)
	{
		var resp = args[1] as MailGetattachmentResp;
        // Only a zero result triggers a refresh.
        if (resp.result == 0 && mailResp != null)
		{
			SentSzMailInfo(mailResp.curpage);
		}
	
	}

    public void ReceivedReadMail(params object[] args)
    {
        if (mailResp != null)
        {
            SentSzMailInfo(mailResp.curpage);
        }
    }
	
	public void SentMailInfo(params object[] args)
	{
		SentSzMailInfo(1);
	}
	
	public void SentSzMailInfo(int page)
	{
		MailListReq req = new MailListReq();
		req.type = 0;
		req.page = page;
        ProtocolManager.instance.SendMessage(CommandCode.MAIL_LIST_REQ, req);
	}
	
	private void ReceivedNewMail(params object[] args)
	{
		if (mailResp != null)
		{
			SentSzMailInfo(mailResp.curpage);
		}
	}
    
    private void DeleteMailInfos(params object[] args)
	{
		if(mailResp != null)
		{
			SentSzMailInfo(mailResp.curpage);
		}
	}
	
	private void ReceivedMailInfos(params object[] args)
	{
		// The response is at index 1, so shorter argument arrays are ignored. Every entry whose
		// state is not 1 counts toward the red point.
		if (args.Length > 1)
		{
			mailResp = args[1] as MailListResp;
			
			int unReaad = 0;
			for (int i = 0; i < mailResp.list.Length; i++)
			{
				if (mailResp.list[i].state != 1)
				{
					unReaad++;
				}
			}
			
			RedPointEventData data = new RedPointEventData(RedPointEventData.FuncType.FET_MAIL, unReaad);
            ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode((int)data._FunctionType, data.nData, true);
            
			((INotifier)Facade.Instance).SendNotification("MAIL_REFRESH");
		}
	}
	
	private void CopyInfo()
	{
		
	}

    /// <summary>
    /// Counts pages of four, rounded up: 9 mails give 8 / 4 + 1 = 3, and an empty list gives 1
    /// because -1 / 4 truncates to 0.
    /// </summary>
    public int getMaxPage()
    {
        return (mailResp.list.Length - 1) / mPageMaxNum + 1;
    }

    /// <summary>
    /// Sorts a copy and writes it back into mailResp.list, so later paging follows the sorted
    /// order.
    /// </summary>
    public void RangInfo()
	{
		myMailManagerCompare mtc = new myMailManagerCompare();
        
		nMailInfoList = mailResp.list.ToList();
        nMailInfoList.Sort(mtc);
        
		mailResp.list = nMailInfoList.ToArray();
	}
	
    /// <summary>
    /// Pages start at 1. Page 2 covers indices 4 to 7 and stops early at the end of the list.
    /// </summary>
    public List<MailInfo> getEMailInfos(int page)
    {
        List<MailInfo> mList = new List<MailInfo>();
        for (int i = 0; i < mPageMaxNum; i++)
        {
            int nIndex = (page - 1) * mPageMaxNum + i;
            if (nIndex < mailResp.list.Length)
            {
                mList.Add(mailResp.list[nIndex]);
            }
            else
            {
                break;
            }
        }

        return mList;
    }
    
    public int GetUnReadMailNum()
    {
    	int ret = 0;
    	foreach(var mail in mailResp.list)
    	{
			// Only state 2 counts here, unlike the count in ReceivedMailInfos.
			if(mail.state == MAIL_STATUS_UNREAD)
        		ret ++;        		
    	}
    	return ret;       	
    }
	
	public MailListResp mailResp;
    public List<MailInfo> nMailInfoList = new List<MailInfo>();
	
	private int MAIL_STATUS_UNREAD = 2;
    private int mPageMaxNum = 4;
}


public class myMailManagerCompare : IComparer<MailInfo>
{
	/// <summary>
	/// Higher state sorts first, since the state difference is scaled by 10,000,000 to outweigh
	/// smaller time gaps. Within one state, the larger time comes first.
	/// </summary>
	public int Compare(MailInfo x, MailInfo y)
	{
		return (y.state - x.state) * 10000000 - (x.time - y.time);
	}
}
