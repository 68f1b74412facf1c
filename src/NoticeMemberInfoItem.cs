/*
 * Draws one member row on the notice page. A click dispatches "SELECT_MEMBER" with this component,
 * which GuildMangerView uses to move the highlight and show the member's details. SetData fills
 * the name, position, level, contribution and a colored online state.
 */
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class NoticeMemberInfoItem : MonoBehaviour
{
    public UILabel txtName;

    public UILabel txtPosition;

    public UILabel txtLV;

    public UILabel txtContribution;

    public UILabel txtState;

    public UISprite SelectSP;

    public MemberInfo info;

    public NoticeMemberInfoItem itemInfo;

    private void Start()
    {
        // The selection sprite starts hidden; GuildMangerView turns it on and off.
        this.SelectSP.active = false;
        UIButton button = base.GetComponent<UIButton>();
        UIEventListener eventListener = Pool.GetComponent<UIEventListener>(button);
        eventListener.onClick = new UIEventListener.VoidDelegate(this.OnClickButton);
        // itemInfo is this same component, so the next line reads back the info field already
        // stored by SetData.
        this.itemInfo = base.GetComponent<NoticeMemberInfoItem>();
        this.info = this.itemInfo.info;
    }

    private void OnClickButton(GameObject go)
    {
        EventManager.instance.DispatchEvent(EventManager.instance, "SELECT_MEMBER", new object[]
		{
			this.itemInfo
		});
    }

    public void SetData(MemberInfo data)
    {
        this.info = data;
        this.txtName.text = this.info.name;
        this.txtPosition.text = OTManager.Get("guild_member_position" + this.info.position, new string[0]);
        this.txtLV.text = this.info.level.ToString();
        this.txtContribution.text = this.info.donate.ToString();
        // The status text comes from a key such as "onlineStatus0"; status 0 shows gray and any
        // other value shows green.
        this.txtState.text = OTManager.Get("onlineStatus" + this.info.status.ToString(), new string[0]);
        this.txtState.color = ((this.info.status != 0) ? Color.green : Color.gray);
    }
}
