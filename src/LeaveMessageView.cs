/*
 * Collects player feedback from a form and submits it to a configured web endpoint. Clicking
 * confirm validates the optional QQ and phone fields and the required content, then starts the
 * Confirm coroutine. Confirm builds a GET query from the form and from player, server and account
 * data, and waits for the request. On success it clears the title and content and closes the
 * panel. On error it shows a retry tip and leaves the panel open.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class LeaveMessageView : Panel
{
	public UIInput nTitle;
	public UIInput nContent;
	public UIInput nQQ;
	public UIInput nPhone;
	
	public UIButton nConfirm;
	
	void Awake()
	{
		UIEventListener.Get(nConfirm.gameObject).onClick = OnClickbtnConfirm;
	}
	
	/// <summary>
	/// Clears only title and content; the QQ and phone entries are kept for the next message.
	/// </summary>
	void CloseEnd()
	{
		nTitle.value = string.Empty;
		nContent.value = string.Empty;	
	}
	
	void OnClickbtnConfirm(UnityEngine.GameObject go)
	{
        // QQ is optional: an empty value skips the check. A filled value needs at least 5
        // characters and no leading '0', so "01234" is rejected.
        if (nQQ.value != string.Empty)
        {
            if (nQQ.value.ToString().Length < 5 || nQQ.value[0] == '0')
            {
                TipsManager.ShowTip("QQ号码格式不正确");
                return;
            }
        }

        // Phone is optional too. A filled value must be exactly 11 characters and start with '1'.
        if (nPhone.value != string.Empty)
        {
            if (nPhone.value.ToString().Length != 11 || nPhone.value[0] != '1')
            {
                TipsManager.ShowTip("手机号码格式不正确");
                return;
            }
        }
		
		if (nContent.value == string.Empty)
		{
			TipsManager.ShowTip("请输入留言反馈内容");
			return;
		}
		StartCoroutine(Confirm());
	}
	
	IEnumerator Confirm()
	{
        string url = ManagerTemplate<ConfigManager>.instance.GetValue("LeaveMessage", "Url");
        string urlParma = string.Empty;
        urlParma += "?time=" + ManagerTemplate<TimeManager>.instance.CurServerTime().ToString();   // 时间戳
        // Free-text fields are URL-escaped as UTF-8. QQ and phone are appended as typed.
        urlParma += "&title=" + WWW.EscapeURL(nTitle.value, Encoding.UTF8);   // 标题
        urlParma += "&content=" + WWW.EscapeURL(nContent.value, Encoding.UTF8);   // 内容
        urlParma += "&nick_name=" + WWW.EscapeURL(PlayerManager.me.nick_name, Encoding.UTF8);    // 角色名称
        urlParma += "&player_id=" + PlayerManager.me.id; // 角色ID
        urlParma += "&sid=" + ManagerTemplate<PlayerManager>.instance.playerServerInfo.server_id; // 服务器ID
        urlParma += "&platform=" + WWW.EscapeURL(ManagerTemplate<ConfigManager>.instance.GetValue("SDK", "Platform"), Encoding.UTF8); // 平台
        urlParma += "&acc_name=" + WWW.EscapeURL(SettingManager.instance.accountData.LocalAccount, Encoding.UTF8);    // 角色账号
        urlParma += "&qq=" + nQQ.value;   // QQ
        urlParma += "&phone=" + nPhone.value; //电话
        url += urlParma;
        
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            TipsManager.ShowTip("提交失败，请稍后重试");
            yield break;
        }
        
		TipsManager.ShowTip("感谢您的反馈，我们会及时查看，祝您游戏愉快！");
		CloseEnd();
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/LeaveMessage/LeaveMessagePanel", true);
	}
}
