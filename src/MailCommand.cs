/*
 * Routes mail requests to the registered MailProxy: Execute picks the action from the
 * notification's Type, not its Name, and casts the Body to the request that action needs; a Type
 * that matches no case does nothing.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class MailCommand : SimpleCommand
{
	public static string NAME = "MailCommand";
	public override void Execute(INotification notification)
	{
		MailProxy selector = Facade.RetrieveProxy(MailProxy.NAME) as MailProxy;
		switch (notification.Type)
		{
			case MailNotes.MAIL_OPEN:
				selector.openMail((MailReadReq)notification.Body);
				break;
			case MailNotes.MAIL_DELETE:
			    selector.deleteMail((MailDeleteReq)notification.Body);
				break;
            case MailNotes.MAIL_GET_ATTACH:
		        selector.getAttachment((BatchMailGetattachmentReq)notification.Body);
                break;
#region , 设置邮件已读 
		    // Here the body is the bare mail id as a long, not a request object.
		    case MailNotes.MAIL_READ:
                selector.setEMailRead((long)notification.Body);
                break;
#endregion
		}
	}
}
