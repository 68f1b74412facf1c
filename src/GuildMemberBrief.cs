/*
 * Fills one member row's labels, colouring each value by login status and showing the member's
 * badge sprite when a title config exists.
 */
using UnityEngine;
using PrireLin.Managers;

using NetProtocol;

public class GuildMemberBrief : MonoBehaviour
{
	public UISprite badgeIcon;
	public UILabel nameTxt;
	public UILabel positionTxt;
	public UILabel levelTxt;
	public UILabel powerTxt;
	public UILabel contributionTxt;
	
	string _onlineColorStr = ColorConst.colorStringC;
	string _offlineColorStr = ColorConst.colorStringE;
	
    /// <summary>
    /// 更新内容.
    /// </summary>
    /// <param name="info">Info.</param>
	public void UpdateContent(MemberInfo info)
	{
		var colorStr = string.Empty;
		// Only LOGIN_STATUS.offline uses the offline colour; every other status counts as online.
		if (info.status == LOGIN_STATUS.offline) {
			colorStr = _offlineColorStr;
		}
		else {
			colorStr = _onlineColorStr;
		}
		_UpdateBadgeIcon(info);
		nameTxt.text = colorStr + info.name + "[-]";
		// The position text comes from the "guild_member_position" key with the position number
		// appended.
		positionTxt.text = colorStr + OTManager.Get("guild_member_position" + info.position) + "[-]";
		levelTxt.text = colorStr + info.level + "[-]";
		powerTxt.text = colorStr + info.combat + "[-]";
		contributionTxt.text = colorStr + info.contribute + "[-]";
	}
	
    /// <summary>
    /// 更新徽章图标.
    /// </summary>
    /// <param name="info">Info.</param>
	void _UpdateBadgeIcon(MemberInfo info)
	{
		var badge = ManagerTemplate<DesignManager>.instance.GetTitleCfg(info.badge);
		// A badge id with no title config hides the icon instead of leaving the previous row's
		// sprite showing.
		if(badge == null){
			badgeIcon.gameObject.SetActive(false);
			return;
		}
		
		badgeIcon.spriteName = badge.titleSceneId;
		badgeIcon.gameObject.SetActive(true);
	}
}
