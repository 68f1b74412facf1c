/*
 * Builds the fuwen page: a grid of skill icons from SkillManager.UiShowskills, and a grid of
 * FuwenInfoItem rows for the selected skill. Start hides both template children, and copies are
 * cloned on demand. The copies are kept in lists and reused by later refreshes. A skill is
 * selected through the "SHOW_ONE_FUWEN_INFO" event, which SkillIconItem raises when its toggle
 * turns on. The view listens for that event only while it is enabled. SkillMediator calls
 * UpdateFuwenUpPage when skill info changes while this page is active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using PrireLin.Managers.Helper;

public class SkillFuwenView : UIViewBase
{
    public UIGrid uigrid_skillIcon;
    public GameObject skillIconItem;


    public UIGrid uigrid_fuwenInfo;
    public GameObject fuwenInfoItem;


    List<SkillIconItem> skillIconList = new List<SkillIconItem>();
    List<FuwenInfoItem> fuwenInfoList = new List<FuwenInfoItem>();

    /// <summary>
    /// The skill whose fuwen rows were filled most recently.
    /// </summary>
    GameSkill tmpGameSkill;

    void Start()
    {

        // The templates stay hidden and serve only as sources for clones, which are made active
        // one by one.
        skillIconItem.SetActive(false);
        fuwenInfoItem.SetActive(false);
    }
    void OnClickGetMaterialButton(GameObject go)
    {
    }



    void OnEnable()
    {
        SetInfo();
        //选择了某个技能会自动触发使用该技能的符文
        int id = ManagerTemplate<SkillManager>.instance.FristSkillId();
        if (id != 0)
        {
            UpdateFuwenUpPage(id);
        }


        // The listener is added after the first fill, so only later selections arrive through the
        // event.
        EventManager.instance.AddEventListener(EventManager.instance, "SHOW_ONE_FUWEN_INFO", SetFuwenInfo);
        
    }

    void OnDisable()
    {
        // Removing the listener on disable keeps a hidden page from reacting to toggle events.
        EventManager.instance.RemoveEventListener(EventManager.instance, "SHOW_ONE_FUWEN_INFO", SetFuwenInfo);
    }


    public void SetInfo()
    {

        if (ManagerTemplate<SkillManager>.instance.UiShowskills != null)
        {
            for (int i = 0; i < ManagerTemplate<SkillManager>.instance.UiShowskills.Count; i++)
            {
                //新建一个
                GameObject obj = null;
                SkillIconItem script = null;
                // An item is cloned only when the list has no item yet for this index. Existing
                // items are reused.
                if (i >= skillIconList.Count)
                {
                    var tmpPos = skillIconItem.transform.localPosition;
                    obj = Instantiate(skillIconItem);
                    script = obj.GetComponent<SkillIconItem>();
                    // Setting parent keeps the world transform, so the local scale and position
                    // are copied back from the template. UIGrid.Reposition then lays the items
                    // out.
                    obj.transform.parent = skillIconItem.transform.parent;
                    obj.transform.localScale = skillIconItem.transform.localScale;
                    obj.transform.localPosition = tmpPos;
                    skillIconList.Add(script);
                }
                else
                {
                    obj = skillIconList[i].gameObject;
                    script = skillIconList[i];
                }

                obj.SetActive(true);
                // The item at index 0 is marked first, so it is the one selected automatically
                // when it is enabled.
                script.Refresh(ManagerTemplate<SkillManager>.instance.UiShowskills[i], 0 == i);
            }
            uigrid_skillIcon.Reposition();
        }
    }

    void SetFuwenInfo(params object[] args)
    {

        // args[0] is expected to be a GameSkill. Any other value becomes null and fails on the
        // next line.
        tmpGameSkill = args[0] as GameSkill;


        for (int i = 0; i < tmpGameSkill.mskillinfo.fuwen_info.Length; i++)
        {
            GameObject obj = null;
            FuwenInfoItem script = null;
            if (i >= fuwenInfoList.Count)
            {
                var tmpPos = fuwenInfoItem.transform.localPosition;
                obj = Instantiate(fuwenInfoItem);
                script = obj.GetComponent<FuwenInfoItem>();
                obj.transform.parent = fuwenInfoItem.transform.parent;
                obj.transform.localScale = fuwenInfoItem.transform.localScale;
                obj.transform.localPosition = tmpPos;
                fuwenInfoList.Add(script);
            }
            else
            {
                obj = fuwenInfoList[i].gameObject;
                script = fuwenInfoList[i];
            }
            obj.SetActive(true);
            // Each row gets the skill's level so it can check its level requirement.
            script.Refresh(tmpGameSkill.mskillinfo.fuwen_info[i], tmpGameSkill.mskillinfo.skill_level);
        }

        for (int i = 0; i < skillIconList.Count; i++)
        {
            // Only the first icon with the same skill_id has its hint refreshed.
            if (skillIconList[i].CacheGameSkill.mskillinfo.skill_id == tmpGameSkill.mskillinfo.skill_id)
            {
                skillIconList[i].RefreshHint(tmpGameSkill);
                break;
            }
        }
        uigrid_fuwenInfo.Reposition();
    }


    /// <summary>
    /// Fills the fuwen rows for the matching skill, then refreshes every icon. This assumes
    /// UiShowskills has at least as many entries as skillIconList.
    /// </summary>
    public void UpdateFuwenUpPage(long skillId)
    {
        for (int i = 0; i < ManagerTemplate<SkillManager>.instance.UiShowskills.Count; i++)
        {
            if (skillId == ManagerTemplate<SkillManager>.instance.UiShowskills[i].mskillinfo.skill_id)
            {
                SetFuwenInfo(ManagerTemplate<SkillManager>.instance.UiShowskills[i]);
            }

        }

        for (int i = 0; i < skillIconList.Count; i++)
        {
            skillIconList[i].Refresh(ManagerTemplate<SkillManager>.instance.UiShowskills[i], 0 == i);
        }



    }
}
