/*
 * One player entry in the social panel, filled by setInfo for friends or by setRecommendFriendInfo
 * for recommended players. Both write name, career, guild, level, power and online state into
 * labels with one color tag chosen by whether status is 0. Both also store the FriendInfo that the
 * click handlers use. The check button passes it to Social_NewPanel.ClickPlayerItem and shows the
 * selected sprite, and the add button sends its id in a FriendAddReq to Social_NewCommand.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
using Config;

public class Socia_NewPlayerInfoBT : MonoBehaviour
{
	private void Start()
	{
		Pool.GetComponent<UIEventListener>(this.btnCheckPlayer).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnCheckPlayer);
	}

	public void setInfo(FriendInfo fi)
	{
		string colorTag = "[FEF7AC]";
		string colorEnd = "[-]";
		// Status 0 counts as offline and switches every label on the entry to the offline color
		// tag; any other value counts as online.
		if (fi.status == 0)
		{
			colorTag = "[465C69]";
			this.OnlineStatusLabel.text = colorTag + "离线" + colorEnd;
		}
		else
		{
			this.OnlineStatusLabel.text = colorTag + "在线" + colorEnd;
		}
		this.powerUI.text = colorTag + fi.power.ToString() + colorEnd;
		this.mCurFriendInfo = fi;
		this.NameUI.text = colorTag + fi.name;
		// Any career other than warrior or mage, including unknown values, shows the third class
		// text.
		if (fi.career == ConfigGroup.CAREER_WARRIOR)
		{
			this.ProfeUI.text = colorTag + "战士" + colorEnd;
		}
		else if (fi.career == ConfigGroup.CAREER_MAGE)
		{
			this.ProfeUI.text = colorTag + "法师" + colorEnd;
		}
		else
		{
			this.ProfeUI.text = colorTag + "圣职" + colorEnd;
		}
		// A null or empty guild name shows the "none" text.
		if (fi.guild_name == null || fi.guild_name == string.Empty)
		{
			this.guildUI.text = colorTag + "无" + colorEnd;
		}
		else
		{
			this.guildUI.text = colorTag + fi.guild_name + colorEnd;
		}
		this.LeveUI.text = colorTag + fi.lv.ToString() + colorEnd;
		// The add button is optional. When present, it is re-enabled each time a player is bound,
		// undoing the disable from OnClickBtnAddFriend.
		if (null != this.btAddFriend)
		{
			this.btAddFriend.isEnabled = true;
		}
	}

	public void setRecommendFriendInfo(FriendInfo fi)
	{
		DaltaVo.Log("######setRecommendFriendInfo" + fi.name, string.Empty);
		this.mCurFriendInfo = fi;
		this.OnlineStatusLabel.text = string.Empty;
		string colorTag = "[FEF7AC]";
		string colorEnd = "[-]";
		this.mCurFriendInfo = fi;
		if (fi.status == 0)
		{
			colorTag = "[465C69]";
			this.OnlineStatusLabel.text = colorTag + "离线" + colorEnd;
		}
		else
		{
			this.OnlineStatusLabel.text = colorTag + "在线" + colorEnd;
		}
		this.NameUI.text = colorTag + fi.name + colorEnd;
		if (fi.career == ConfigGroup.CAREER_WARRIOR)
		{
			this.ProfeUI.text = colorTag + "战士" + colorEnd;
		}
		else if (fi.career == ConfigGroup.CAREER_MAGE)
		{
			this.ProfeUI.text = colorTag + "法师" + colorEnd;
		}
		else
		{
			this.ProfeUI.text = colorTag + "圣职" + colorEnd;
		}
		if (fi.guild_name == null || fi.guild_name == string.Empty)
		{
			this.guildUI.text = colorTag + "无" + colorEnd;
		}
		else
		{
			this.guildUI.text = colorTag + fi.guild_name + colorEnd;
		}
		this.LeveUI.text = colorTag + fi.lv.ToString() + colorEnd;
		this.powerUI.text = colorTag + fi.power.ToString() + colorEnd;
		if (null != this.btAddFriend)
		{
			this.btAddFriend.isEnabled = true;
		}
	}

	public void clear()
	{
		// Rewinds the scale tween to its start state when one is assigned.
		if (null != this.TS)
		{
			this.TS.ResetToBeginning();
		}
	}

	public void ResShow(long id)
	{
		// Before any player is bound there is nothing to compare, so no tween plays.
		if (this.mCurFriendInfo == null)
		{
			return;
		}
		// Plays the tween on every entry except the matching one: ResShow(42) leaves the entry
		// bound to player 42 alone.
		if (id != this.mCurFriendInfo.id)
		{
			this.Bt.Play(true);
		}
	}

	private void OnClickbtnCheckPlayer(GameObject go)
	{
		this.parentPanel.ClickPlayerItem(this.mCurFriendInfo);
		// The selected sprite is only switched on here; nothing in this class hides it again.
		this.sprSelected.gameObject.SetActive(true);
	}

	public void OnClickBtnAddFriend()
	{
		// Disabling first means repeated clicks send one request until a new player is bound. The
		// request carries exactly one id.
		this.btAddFriend.isEnabled = false;
		FriendAddReq friendAddReq = new FriendAddReq();
		friendAddReq.ids = new long[]
		{
			this.mCurFriendInfo.id
		};
		Facade.Instance.SendNotification(Social_NewCommand.NAME, friendAddReq, "_SOCIAL_ADD_FRIEND");
	}

	public void OnClickBtnBlessing()
	{
	}

	public UILabel NameUI;

	public UILabel ProfeUI;

	public UILabel LeveUI;

	public UILabel powerUI;

	public UILabel guildUI;

	public UILabel OnlineStatusLabel;

	public Social_NewPanel parentPanel;

	public UIButton btAddFriend;

	public UIPlayTween Bt;

	public TweenScale TS;

	/// <summary>
	/// Player from the last setInfo or setRecommendFriendInfo call; the click handlers and ResShow
	/// read it.
	/// </summary>
	public FriendInfo mCurFriendInfo;

	public UILabel nRunTime;

	public UILabel nKillTimec;

	public UIButton btnCheckPlayer;

	public UIGrid nVipGrid;

	public UISprite[] nVipList;

	public UISprite nCard;

	public UISprite sprSelected;
}
