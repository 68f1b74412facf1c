/*
 * Shows new-skill popups one at a time. ShowNewSkill displays a skill when idle and otherwise
 * queues it. A click, or Update once server time has passed panelDisppealTime seconds, plays the
 * description tween. OnNewSkillDesFinish then plays the hint tween, and OnNewSkillAniFinish hides
 * the popup and shows the next queued skill or, with the queue empty, hides the button and cover
 * and invokes OnShowNewSkillFinish.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;

public class NewSkillHintController : MonoBehaviour {
    public UISprite spNewSkillIcon;

    public UIButton btnNewSkillHint;

    public UILabel txtNewSkillHint;

    public GameObject cover;

    public UIPlayTween twNewSkillDesc;

    public UIPlayTween twNewSkillHint;

    public bool isShowing = false;
    public UIEventListener.VoidDelegate OnShowNewSkillFinish;
    private List<GameSkill> WaitingNewSkillList = new List<GameSkill>();

    private GameSkill mShowingSkill = new GameSkill();

    private bool autoDisapperSkillHint = false;

    /// <summary>
    /// Server second at which the current popup started its auto-hide timer; 0 means no timer is
    /// running.
    /// </summary>
    private long curTimeSec = 0;
    private int inervalTime;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnNewSkillHint.gameObject).onClick = OnClickbtnNewSkillHint;
        if (ConfigDataManage.getInstance().DataContant != null)
            inervalTime = ConfigDataManage.getInstance().DataContant.panelDisppealTime;
    }

    void Update()
    {
        // Strictly greater than: with an interval of 5 and a start at 1000, the popup closes at
        // server time 1006.
        if (autoDisapperSkillHint && curTimeSec!=0 && (ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - curTimeSec > inervalTime))
        {
            animationShow();
        }
    }

    void animationShow()
    {
        btnNewSkillHint.isEnabled = false;
        twNewSkillDesc.Play(true);
        autoDisapperSkillHint = false;
        curTimeSec = 0;
    }

    private void OnClickbtnNewSkillHint(GameObject go)
    {
        animationShow();
        autoDisapperSkillHint = false;
        curTimeSec = 0;
    }

    public void OnNewSkillDesFinish()
    {
        twNewSkillHint.Play(true);
    }

    public void OnNewSkillAniFinish()
    {
        this.gameObject.SetActive(false);
        isShowing = false;

        if (WaitingNewSkillList.Count > 0)
        {
            // Queued skills are shown first-in, first-out.
            GameSkill firstSkill = WaitingNewSkillList[0];
            WaitingNewSkillList.Remove(firstSkill);

            autoDisapperSkillHint = false;
            curTimeSec = 0;
            ShowNewSkill(firstSkill);
        }
        else
        {
            btnNewSkillHint.gameObject.SetActive(false);
            cover.SetActive(false);
            // The delegate is invoked directly, so it must be assigned before the queue empties.
            OnShowNewSkillFinish(this.gameObject);
            autoDisapperSkillHint = false;
            curTimeSec = 0;
        }
    }

    public void ShowNewSkill(GameSkill skill, bool isFunOpening = false)
    {
        // With isFunOpening true, the skill is always queued, even when nothing is showing, and
        // waits for the next OnNewSkillAniFinish.
        if (!isShowing && !isFunOpening)
        {
            isShowing = true;

            if (mShowingSkill != skill)
            {
                mShowingSkill = skill;

                if (mShowingSkill != null)
                {
                    if (curTimeSec == 0)
                    {
                        autoDisapperSkillHint = true;
                        curTimeSec = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
                    }
                    this.gameObject.SetActive(true);

                    spNewSkillIcon.gameObject.SetActive(true);
                    spNewSkillIcon.transform.localPosition = Vector3.zero;
                    spNewSkillIcon.alpha = 1.0f;
                    spNewSkillIcon.spriteName = mShowingSkill.skillcfg.icon.ToString();

                    txtNewSkillHint.gameObject.SetActive(true);
                    txtNewSkillHint.alpha = 1.0f;
                    txtNewSkillHint.text = "[b]" + OTManager.instance.GetOT("SKILL_LEARN_NEW_SKILL", new string[] { skill.skillcfg.name });

                    btnNewSkillHint.gameObject.SetActive(true);
                    btnNewSkillHint.isEnabled = true;
                    cover.SetActive(true);
                }
            }
        }
        else
        {
            WaitingNewSkillList.Add(skill);
        }
    }
}
