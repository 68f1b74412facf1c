using System.Net.Mail;
using System.Text;
using Microsoft.Win32;

public class SendMail
{
	/// <summary>
	/// 发送电子邮件
	/// </summary>
	/// <param name="strSmtpServer">smtp服务器</param>
	/// <param name="strFrom">发件人地址</param>
	/// <param name="strFromPass">发件人密码</param>
	/// <param name="strTo">收件人地址</param>
	/// <param name="strSubject">邮件主题</param>
	/// <param name="strBody">邮件内容</param>
	public static void Send(string strSmtpServer, string strFrom, string strFromPass, string strTo, string strSubject, string strBody)
	{
		SmtpClient client = new SmtpClient(strSmtpServer);  //创建SmtpClient对象,参数为smtp邮件服务器

		// Credentials are not taken from the current user; the sender's are assigned here.
		client.UseDefaultCredentials = false;
		client.Credentials = new System.Net.NetworkCredential(strFrom, strFromPass);
		client.DeliveryMethod = SmtpDeliveryMethod.Network;
		byte[] b;
	
		// The body is encoded and decoded with the same encoding, so
		// the result does not depend on the machine's default encoding.
		b=System.Text.Encoding.UTF8.GetBytes(strBody); 
		strBody=System.Text.Encoding.UTF8.GetString(b).ToString();

        MailMessage message = new MailMessage(strFrom, strTo, strSubject, strBody);

        message.BodyEncoding = System.Text.Encoding.UTF8; //邮件编码
        // The body is sent as HTML, so any markup in strBody is rendered.
        message.IsBodyHtml = true;//邮件正文是否是HTML格式
        client.Send(message);//发送邮件
	}
}
