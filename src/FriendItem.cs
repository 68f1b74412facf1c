/*
 * One row of the team invite friend list. SetInfo shows a FriendInfo's name, level, power and
 * avatar and keeps the info. The invite button then sends a party invite for that friend as a
 * PureMVC notification, or shows a tip when the party is full. The avatar is a bundled head
 * texture when icon_url does not start with "http"; otherwise it is downloaded by a coroutine.
 */
using System;
using System.Collections;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class FriendItem : MonoBehaviour
{
	public TeamInvitePanel teamInvitePanel;

	public UILabel playerName;

	public UILabel playerLevel;

	public UILabel playerPower;

	public UIButton inviteBtn;

	public UITexture playerTexture;

	private FriendInfo _info;

	private void Awake()
	{
		// The click is hooked in Awake, before any SetInfo call, so the handler has to cope with
		// _info still being null.
		Pool.GetComponent<UIEventListener>(this.inviteBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickInviteBtn);
	}

	private void OnClickInviteBtn(GameObject go)
	{
		// Within this class only SetInfo turns the button back on, so one bound friend gets at
		// most one invite per binding.
		this.inviteBtn.isEnabled = false;
		if (this._info != null)
		{
			if (!ManagerTemplate<PartyManager>.instance.IsPartyFull())
			{
				PlayerInviteReq playerInviteReq = new PlayerInviteReq();
				playerInviteReq.player_id = this._info.id;
				Facade.Instance.SendNotification(PartyCommand.NAME, playerInviteReq, "PARTY_INVITE_TARGET");
				TipsManager.ShowTip(3564);
			}
			else
			{
				TipsManager.ShowTip(262);
			}
		}
		else
		{
			DaltaVo.LogError("队伍信息为空", string.Empty);
		}
	}

	public void SetInfo(FriendInfo info)
	{
		this.inviteBtn.isEnabled = true;
		this._info = info;
		this.playerName.text = this._info.name;
		this.playerLevel.text = "LV: " + this._info.lv.ToString();
		this.playerPower.text = "战斗力：" + this._info.power.ToString();
		// A non-http icon picks a texture keyed by career and sex: career 1 and sex 2 give
		// HEAD_12. The GameObject is renamed to that key too.
		if (!this._info.icon_url.StartsWith("http"))
		{
			base.name = "HEAD_" + info.career.ToString() + this._info.sex.ToString();
			this.playerTexture.mainTexture = (Pool.GetPrefab("UI/Texture/Login/" + base.name) as Texture);
		}
		else
		{
			base.StartCoroutine(this._ShowWebImage(info.icon_url));
		}
	}

	private IEnumerator _ShowWebImage(string url)
	{
		// The 1×1 texture is a placeholder that LoadImageIntoTexture resizes once the download
		// finishes.
		Texture2D texture = new Texture2D(1, 1);
		WWW www = new WWW(url);
		yield return www;
		www.LoadImageIntoTexture(texture);
		this.playerTexture.mainTexture = texture;
	}
}
