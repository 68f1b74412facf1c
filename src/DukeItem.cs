/*
 * Renders one duke rank in the rank list and turns its toggle into a selection event. SetInfo
 * stores the rank config and shows it dimmed, with one name colour, while the player's rank is
 * below it, and at full alpha with another colour once it is reached. Refresh repeats that check
 * later and also sets the progress lines and the red-point hint. Turning the toggle on broadcasts
 * REFRESH_CHOOSED_DUKE with this level and records the level in DukeManager as the temporary
 * choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Config;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;

public class DukeItem : MonoBehaviour
{

    public UISprite icon;
    public UILabel name;
    public GameObject equipped;
    public GameObject choosed;
    public UIToggle toggle;
    public GameObject line_active;
    public GameObject line_disactive;
    public GameObject redPointHint;

    short dukeLevel;
    private void Awake()
    {
        EventDelegate.Add(toggle.onChange, onToggleChange);
        choosed.SetActive(false);
    }


    private void OnEnable()
    {
        StartCoroutine(SetToggle());
    }

    private void OnDisable()
    {
        toggle.value = false;
    }

    /// <summary>
    /// Waits until the end of the frame, then selects the toggle only for the player's current
    /// rank, or for rank 1 when the player has no rank yet (level 0).
    /// </summary>
    private IEnumerator SetToggle()
    {
      
        yield return new WaitForEndOfFrame();
        if (toggle != null)
        {
            if (dukeLevel == ManagerTemplate<DukeManager>.instance.DukeLevel)
            {
                toggle.value = true;
            }
            else
            {
                toggle.value = false;
            }
            if (ManagerTemplate<DukeManager>.instance.DukeLevel == 0 && dukeLevel == 1)
            {
                toggle.value = true;
            }
        }
    }

    void onToggleChange()
    {
        if (toggle.value)
        {
            // The event is dispatched before tmpChoosedDukeLevel is updated, so listeners still
            // read the previous selection there.
            EventManager.instance.DispatchEvent(EventManager.instance, "REFRESH_CHOOSED_DUKE", dukeLevel, false);
            ManagerTemplate<DukeManager>.instance.tmpChoosedDukeLevel = dukeLevel;
        }
    }

    CfgDuke cachedCfgDuke;

    public void SetInfo(CfgDuke cfg)
    {
        cachedCfgDuke = cfg;
        dukeLevel = (short)cfg.level;
        bool nowIsOpen = ManagerTemplate<DukeManager>.instance.DukeLevel >= dukeLevel;
        icon.spriteName = cfg.icon;
        icon.alpha = nowIsOpen == false ? 0.5f : 1;
        name.text = (nowIsOpen == false ? ColorConst.colorStringA : ColorConst.colorStringC) + cfg.name;
        bool nowIsEquipped = ManagerTemplate<DukeManager>.instance.DukeLevel == dukeLevel;
        equipped.gameObject.SetActive(nowIsEquipped);
    }

    bool isShowRed()
    {
        // Shows the red point in three cases: this is the player's rank and it can level up; this
        // is the player's rank and CurRewardTime is above zero; or the player has level 0, this is
        // rank 1 and levelling up is possible.
        return (ManagerTemplate<DukeManager>.instance.DukeLevel == dukeLevel && ManagerTemplate<DukeManager>.instance.CanLevelUp) ||
                (ManagerTemplate<DukeManager>.instance.DukeLevel == dukeLevel && ManagerTemplate<DukeManager>.instance.CurRewardTime > 0) ||
                (ManagerTemplate<DukeManager>.instance.DukeLevel == 0 && dukeLevel == 1 && ManagerTemplate<DukeManager>.instance.CanLevelUp);
    }

    public void Refresh(bool isLevelUp)
    {
        if (cachedCfgDuke != null)
        {
            bool nowIsOpen = ManagerTemplate<DukeManager>.instance.DukeLevel >= dukeLevel;
            icon.alpha = nowIsOpen == false ? 0.5f : 1;
            name.text = (nowIsOpen == false ? ColorConst.colorStringA : ColorConst.colorStringC) + cachedCfgDuke.name;
            bool nowIsEquipped = ManagerTemplate<DukeManager>.instance.DukeLevel == dukeLevel;
            equipped.gameObject.SetActive(nowIsEquipped);
            // After a level-up the newly equipped item is selected, which fires onToggleChange and
            // broadcasts the selection.
            if (isLevelUp)
            {
                if (nowIsEquipped)
                {
                    toggle.value = true;
                }
            }
            line_active.SetActive(nowIsOpen);
            line_disactive.SetActive(!nowIsOpen);
            redPointHint.SetActive(isShowRed());
        }
    }
}
