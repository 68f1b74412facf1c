/*
 * Turns mail actions into network requests, with each method handing its request and a matching
 * command code to ProtocolManager; no reply handling or state is kept here.
 */
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using NetProtocol;
public class MailProxy : Proxy
{
    public new static string NAME = "MailProxy";

	public MailProxy():base(NAME)
	{

	}

    public override void OnRegister()
    {

    }

    public void openMail(MailReadReq res)
    {
        ProtocolManager.instance.SendMessage(CommandCode.MAIL_READ_REQ, res);
    }

    public void deleteMail(MailDeleteReq res)
    {
        ProtocolManager.instance.SendMessage(CommandCode.MAIL_DELETE_REQ, res);
    }

    public void getAttachment(BatchMailGetattachmentReq res)
    {
        ProtocolManager.instance.SendMessage(CommandCode.BATCH_MAIL_GETATTACHMENT_REQ, res);
    }

    /// <summary>
    /// 设置email 已经读取
    /// </summary>
    /// <param name="id"></param>
    public void setEMailRead(long id)
    {
        // Builds a read request from the id alone, so it sends the same MAIL_READ_REQ as openMail
        // with only mail_id set.
        MailReadReq res = new MailReadReq();
        res.mail_id = id;
        ProtocolManager.instance.SendMessage(CommandCode.MAIL_READ_REQ, res);
    }
}
