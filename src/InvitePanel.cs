/*
 * Invite panel with two sections: the invite code, filled from SocialManager's inviteCodeResp, and
 * a reward list built from inviteRewardResp and the friend-invite config table.
 * BuildDailyLoginGiftComponentList hides every pooled SingleAward row and sorts the server rewards
 * by status. It then starts a coroutine that fills one row per frame through CreateItem, which
 * reuses rows by index and clones the SingleAwardObj template when the pool runs short. The submit
 * button parses the typed code as a long and sends it to Social_NewCommand. The copy button puts
 * the player's own code on the clipboard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class InvitePanel : MonoBehaviour
{
	private void Start()
	{
		Pool.GetComponent<UIEventListener>(this.btnSubmitInviteCode).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnSubmitInviteCode);
		Pool.GetComponent<UIEventListener>(this.btnCopyText).onClick = new UIEventListener.VoidDelegate(this.OnClickCopyText);
	}

	public void UpdateAwardsPanel()
	{
		InviteRewardResp inviteRewardResp = ManagerTemplate<SocialManager>.instance.inviteRewardResp;
		this.BuildDailyLoginGiftComponentList(inviteRewardResp);
	}

	public void UpdateInviteCodePanel()
	{
		InviteInfoResp inviteCodeResp = ManagerTemplate<SocialManager>.instance.inviteCodeResp;
		// Nothing changes until a response has arrived.
		if (inviteCodeResp != null)
		{
			this.myInviteCode.value = inviteCodeResp.invite_num;
			// A non-empty friend_invite means the player was already invited, which locks the
			// submit button. Otherwise, players at level 50 or above are locked out. A null
			// friend_invite leaves the input and button untouched.
			if (inviteCodeResp.friend_invite != null)
			{
				if (inviteCodeResp.friend_invite != string.Empty)
				{
					string value;
					if (inviteCodeResp.friend_name == string.Empty)
					{
						value = "你已被好友邀请";
					}
					else
					{
						value = "你已被【" + inviteCodeResp.friend_name + "】邀请";
					}
					this.friendInviteCode.value = value;
					this.btnSubmitInviteCode.isEnabled = false;
				}
				else if (PlayerManager.me.lv >= 50)
				{
					this.friendInviteCode.value = "你已超过50级，无法被邀请";
					this.btnSubmitInviteCode.isEnabled = false;
				}
			}
		}
	}

	private Config.FriendInviteData GetCfgData(int num)
	{
		// Returns null when the table or its data is missing, or when no entry has this id;
		// setSingleAwardDeta ignores a null entry.
		if (this.friendInviteConfigTbl == null || this.friendInviteConfigTbl.data == null)
		{
			return null;
		}
		return this.friendInviteConfigTbl.data.Find((Config.FriendInviteData e) => e.id == num);
	}

	private void CreateItem(InviteRewardDataInfo inviteRewardDataInfo)
	{
		// Rows stack downward 180 units apart from the template: index 2 is placed at the template
		// position minus (0, 360, 0).
		Vector3 a = Vector3.zero;
		a.y = this.index * 180;
		GameObject gameObject = null;
		SingleAward singleAward = null;
		// Rows are pooled by index, and a clone is made only when no row exists at this index yet.
		if (this.singleAwardList.Count <= this.index)
		{
			gameObject = UnityEngine.Object.Instantiate(this.SingleAwardObj.gameObject);
			singleAward = gameObject.GetComponent<SingleAward>();
			this.singleAwardList.Add(singleAward);
		}
		else
		{
			gameObject = this.singleAwardList[this.index].gameObject;
			singleAward = this.singleAwardList[this.index];
		}
		gameObject.SetActive(true);
		// Clones take the template's parent and scale so they sit in the same container as the
		// template.
		gameObject.transform.parent = this.SingleAwardObj.gameObject.transform.parent;
		gameObject.transform.localPosition = this.SingleAwardObj.gameObject.transform.localPosition - a;
		gameObject.transform.localScale = this.SingleAwardObj.transform.localScale;
		// Config data must be set before SetState, because SetState reads the stored entry's desc.
		singleAward.setSingleAwardDeta(this.GetCfgData(inviteRewardDataInfo.id));
		singleAward.SetState(inviteRewardDataInfo);
		this.index++;
	}

	public void BuildDailyLoginGiftComponentList(InviteRewardResp resp)
	{
		// Resetting index makes CreateItem reuse pooled rows from the first one.
		this.index = 0;
		this.num = 0;
		this.friendInviteConfigTbl = ManagerTemplate<SocialManager>.instance.getFriendInviteConfigTbl;
		this.inviteRewardResp = resp;
		// Every pooled row is hidden first; CreateItem reactivates only as many rows as there are
		// rewards, so leftovers from a longer earlier list stay hidden.
		for (int i = 0; i < this.singleAwardList.Count; i++)
		{
			this.singleAwardList[i].gameObject.SetActive(false);
		}
		if (this.friendInviteConfigTbl != null && resp != null)
		{
			// Ascending by status puts status 0 first, the only value that enables a row's take
			// button. OrderBy is stable, so equal statuses keep server order.
			this.inviteRewardDataInfoListFromServer = new List<InviteRewardDataInfo>(resp.reward_list);
			List<InviteRewardDataInfo> tempList = (from s in this.inviteRewardDataInfoListFromServer
			orderby s.status
			select s).ToList<InviteRewardDataInfo>();
			// Rows appear over later frames, after this method has returned.
			base.StartCoroutine(this.CreateAwardList(tempList));
		}
	}

	private IEnumerator CreateAwardList(List<InviteRewardDataInfo> tempList)
	{
		for (int i = 0; i < tempList.Count; i++)
		{
			this.CreateItem(tempList[i]);
			// Yielding after each row spreads instantiation cost to one row per frame.
			yield return 0;
		}
		yield return 0;
	}

	public void OnClickBtnSubmitInviteCode(GameObject go)
	{
		// Empty input is ignored silently; non-numeric text shows an error tip instead.
		if (string.IsNullOrEmpty(this.friendInviteCode.value))
		{
			return;
		}
		long num;
		// "12345" becomes invite_id 12345. Text such as "12a", or a number beyond long's range,
		// fails TryParse.
		if (long.TryParse(this.friendInviteCode.value, out num))
		{
			InviteSubmitReq inviteSubmitReq = new InviteSubmitReq();
			inviteSubmitReq.invite_id = num;
			Facade.Instance.SendNotification(Social_NewCommand.NAME, inviteSubmitReq, "_SOCIAL_SUBMIT_INVITE_CODE");
		}
		else
		{
			TipsManager.ShowTip("输入有误！");
		}
	}

	public void OnClickCopyText(GameObject go)
	{
		// TextEditor serves as a clipboard helper: its content is the player's own code, which
		// Copy places on the system clipboard.
		TextEditor textEditor = new TextEditor();
		textEditor.content = new GUIContent(this.myInviteCode.value);
		textEditor.OnFocus();
		textEditor.Copy();
		TipsManager.ShowTip(3852);
	}

	public UIScrollView dragscrollview;

	public UIPanel DailyLoginGiftPanel;

	public GameObject SingleAwardObj;

	public UIButton btnSubmitInviteCode;

	public UIButton btnCopyText;

	public UIInput myInviteCode;

	public UIInput friendInviteCode;

	private List<InviteRewardDataInfo> inviteRewardDataInfoListFromServer;

	private List<CommonItemSlot> mListSlot = new List<CommonItemSlot>();

	/// <summary>
	/// Reward rows indexed by position; the list only grows, and rows beyond the current rewards
	/// are hidden rather than destroyed.
	/// </summary>
	private List<SingleAward> singleAwardList = new List<SingleAward>();

	private InviteRewardResp inviteRewardResp;

	/// <summary>
	/// Next row position for CreateItem; reset at each rebuild.
	/// </summary>
	private int index;

	private int num;

	private Config.FriendInviteConfigTbl friendInviteConfigTbl;
}
