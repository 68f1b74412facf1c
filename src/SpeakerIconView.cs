/*
 * Shows how many speaker messages the player can send and handles the send-by-speaker toggle. The
 * count refreshes when the view is enabled, when the backpack changes, and when VIP level or VIP
 * experience changes. For the VIP changes, PlayerManager is asked through a GameEventNeedNotify to
 * raise this view's UPDATE_PLAYER_INFO event. OnDestroy removes both listeners.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;

public class SpeakerIconView : MonoBehaviour
{

    public UILabel TxtSpeakerCount;
    public UILabel TxtSpeakerCountInactive;
    public UIToggle sendToggle;

    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(sendToggle).onClick = ClickSendSpeakerMsg;

        EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", OnBackPackChange);
        EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", OnPlayerInfoChange);
        // Ties the notification to this object and event name, matching the listener registered
        // just above.
        GameEventNeedNotify gameEventNeedNotify = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        gameEventNeedNotify.addIntProp(PlayerProperty.IntPropertyUpdateType.vip);
        gameEventNeedNotify.addIntProp(PlayerProperty.IntPropertyUpdateType.vip_exp);
        PlayerManager.instance.addGameEventNotify(gameEventNeedNotify);
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", OnBackPackChange);
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", OnPlayerInfoChange);
    }

    void OnEnable()
    {
        SetSpeakerCount();
    }

    void OnPlayerInfoChange(params object[] args)
    {
        SetSpeakerCount();
    }

    void OnBackPackChange(params object[] args)
    {
        SetSpeakerCount();
    }

    public void SetSpeakerCount()
    {
        // The total is the bag count of item 341201 plus the free allowance from VipManager.
        int itemCount = ItemManager.instance.SpecifyItemCount(341201L);

        int num = ManagerTemplate<VipManager>.instance.GetFreeTrumpetCount();
        int totalCount = itemCount + num;
        // Both labels cap the display at 99. For example, a total of 120 shows "99".
        TxtSpeakerCount.text = totalCount <= 99 ? totalCount.ToString() : "99";
        TxtSpeakerCountInactive.text = totalCount <= 99 ? totalCount.ToString() : "99";
    }

    void ClickSendSpeakerMsg(GameObject go)
    {
        // The toggle may stay on only with the free VIP privilege or at least one item. Otherwise
        // it is forced off and the mall dialog opens for item 341201.
        if (ManagerTemplate<VipManager>.instance.GetVipPrivilegeFreeTrumpet() || ItemManager.instance.SpecifyItemCount(341201L) > 0)
        {
            if (sendToggle.value)
            {
                TipsManager.ShowTip(5060);
            }
            else
            {
                TipsManager.ShowTip(5061);
            }
        }
        else
        {
            TipsManager.ShowTip(5062);
            sendToggle.value = false;
            Facade.Instance.SendNotification("mall_show_dialog", MallDialog.Open(1, 341201));
        }
        // The colour follows the toggle's final value, so it must run after any forced reset:
        // white when on, light blue when off.
        SetSpeakerCountColor();
    }

    void SetSpeakerCountColor()
    {
        if (sendToggle.value)
        {
            TxtSpeakerCount.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            TxtSpeakerCount.color = new Color32(0x83, 0xc5, 0xff, 0xff);
        }
    }
}
