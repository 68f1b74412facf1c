/*
 * Popup showing one duke skill buff. SetInfo fills the icon, the texts and the use button from a
 * config entry and caches that entry. The use button asks DukeCommand to switch to the cached
 * buff, then hides the popup.
 */
using PureMVC.Patterns;
using UnityEngine;
/// <summary>
/// 公爵buff详细
/// </summary>
public class DukeBuffDetail : MonoBehaviour
{
    public UISprite icon;

    public GameObject uisingMask;
    public UILabel name;
    public UILabel tips;

    public UILabel desc;

    public UIButton btnUse;
    public UIButton btnClose;

    bool isUsing;
    Config.CfgDukeSkill cachedCfgDukeSkill;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnUse).onClick = OnClickUse;
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickClose;
    }

    void OnClickUse(GameObject go)
    {
        // A duke level below 1 shows tip 551 and sends nothing.
        if (PlayerManager.me.duke_lv < 1)
        {
            TipsManager.ShowTip(551);
            return;
        }
        // Switching is blocked until server time reaches the manager's next switch time.
        if (ManagerTemplate<TimeManager>.instance.CurServerTimeSec() < ManagerTemplate<DukeManager>.instance.NextSwtichBuffTime)
        {
            TipsManager.ShowOTTip("DukeBuffSwtichCDing");
            return;
        }
        NetProtocol.DukeSwitchBuffReq req = new NetProtocol.DukeSwitchBuffReq();
        // Relies on SetInfo having cached a config entry first.
        req.buff_id = cachedCfgDukeSkill.id;
        Facade.Instance.SendNotification(DukeCommand.NAME, req, DukeNotes.DukeWearBuff);
        this.gameObject.SetActive(false);
    }

    void OnClickClose(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    public void SetInfo(Config.CfgDukeSkill cfg, bool _isUsing)
    {
        // A null config leaves the shown content and the cached entry unchanged.
        if (cfg == null)
        {
            return;
        }
        isUsing = _isUsing;
        cachedCfgDukeSkill = cfg;
        icon.spriteName = cfg.icon;
        // The mask is shown when the flag is false.
        uisingMask.SetActive(!_isUsing);
        name.text = cfg.name + " LV" + cfg.lv;
        tips.text = cfg.tips;
        desc.text = cfg.desc;
        if (isUsing)
        {
            btnUse.mLabel.text = "使用";
            btnUse.mLabel.spacingX = 10;
            btnUse.isEnabled = true;
        }
        else
        {
            btnUse.mLabel.text = "使用中";
            btnUse.mLabel.spacingX = 6;
            btnUse.isEnabled = false;
        }
    }
}
