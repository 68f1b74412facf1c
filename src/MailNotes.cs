/*
 * Mail notification strings: open, delete, attachment and read are matched as Types by
 * MailCommand, while show-panel and refresh are matched as Names by MailMediator.
 */
using UnityEngine;

public class MailNotes {
	public const string MAIL_OPEN = "MAIL_OPEN";
	public const string MAIL_DELETE = "MAIL_DELETE";
	public const string MAIL_GET_ATTACH = "MAIL_GET_ATTACH";

	public const string MAIL_SHOW_PANEL = "MAIL_SHOW_PANEL";
	public const string MAIL_READ = "MAIL_READ";
    public const string MAIL_REFRESH = "MAIL_REFRESH";
}
