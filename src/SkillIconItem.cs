/*
 * Holds one selectable skill entry on the fuwen page. Refresh caches the GameSkill and whether
 * this is the first entry. When the toggle turns on, the cached skill is dispatched as
 * "SHOW_ONE_FUWEN_INFO". On enable, a non-first entry that is still on gets switched off, and one
 * frame later the first entry is switched on, which fires that event.
 */
using UnityEngine;
using System.Collections;
using PrireLin.Managers;

public class SkillIconItem : MonoBehaviour
{

    public UISprite skillIcon;
    public UILabel skillName;
    public UILabel skillLeve;
    public GameObject hint;

    public UIToggle toggle;
    public GameObject choosedSprite;

    GameSkill cacheGameSkill;
    public GameSkill CacheGameSkill
    {
        get { return cacheGameSkill; }
    }
    /// <summary>
    /// Read by OnEnable and by the delayed coroutine to decide which entry starts selected.
    /// </summary>
    bool isFrist;
    public bool IsFrist
    {
        set { isFrist = value; }

    }
    void Start()
    {
        EventDelegate.Add(toggle.onChange, onToggleChange);
    }
    void onToggleChange()
    {

        // Toggles in a group also fire when they turn off, so only the change to on raises the
        // event.
        if (toggle.value)
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "SHOW_ONE_FUWEN_INFO", cacheGameSkill);

        }
    }

    void OnEnable()
    {
        if (!isFrist && toggle.value)
        {
            // optionCanBeNone is raised around the change so the grouped toggle is allowed to go
            // off, then set back.
            toggle.optionCanBeNone = true;
            toggle.value = false;
            choosedSprite.SetActive(false);
            toggle.optionCanBeNone = false;
        }

        StartCoroutine(SetFristSkillActive());



    }
    IEnumerator SetFristSkillActive()
    {
        //因为在做页面切换的时候会把item隐藏掉修改为显示所以此处延迟一帧
        yield return null;
        if (isFrist && toggle != null)
        {
            toggle.optionCanBeNone = true;
            // Setting the value fires onChange, so the fuwen rows for the first skill appear
            // without a click.
            toggle.value = true;
            toggle.optionCanBeNone = false;
        }
    }

    public void Refresh(GameSkill gameSkill, bool isFrist)
    {
        cacheGameSkill = gameSkill;
        this.isFrist = isFrist;

        skillIcon.spriteName = gameSkill.skillcfg.icon.ToString();
        skillName.text = gameSkill.skillcfg.name;
        skillLeve.text = "Lv" + gameSkill.skillcfg.level.ToString();
        // Shows the hint object when SkillManager reports that this skill needs attention.
        hint.SetActive(ManagerTemplate<SkillManager>.instance.isShowTheSkillHint(cacheGameSkill));
    }

    public void RefreshHint(GameSkill gameSkill)
    {
        hint.SetActive(ManagerTemplate<SkillManager>.instance.isShowTheSkillHint(gameSkill));
    }

}
