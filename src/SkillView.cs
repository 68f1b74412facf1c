/*
 * Builds one SkillItem per entry in SkillManager.UiShowskills by cloning the hidden template
 * nItem, and reuses earlier clones on later refreshes so the list only grows. Each enable refills
 * the rows and restores the panel position and clip offset captured in Awake. That undoes any
 * scroll that the last row applied.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;
using PrireLin.Managers;

public class SkillView : UIViewBase
{
    public GameObject nItem;
    public UIPanel panel;
    private Vector3 tmpVector3;
    private Vector2 tmpVector2;
    List<SkillItem> skillList = new List<SkillItem>();
    void Awake()
    {
        // The starting panel position and clip offset are captured once, before any row can move
        // them.
        tmpVector3 = panel.transform.localPosition;
        tmpVector2 = panel.clipOffset;
    }
    void Start()
    {
        nItem.SetActive(false);
    }
    void OnEnable()
    {
        SetInfo();
        ///从新固有界面坐标
        panel.transform.localPosition = tmpVector3;
        panel.clipOffset = tmpVector2;
    }
    /// <summary>
    /// Refreshes every row, then sets the row whose skill id matches a second time. No match leaves
    /// the full refresh as the only update.
    /// </summary>
    public void UpdateSkillUpPage(int skillId)
    {
        SetInfo();
        for (int i = 0; i < ManagerTemplate<SkillManager>.instance.UiShowskills.Count; i++)
        {
            if (skillId == ManagerTemplate<SkillManager>.instance.UiShowskills[i].mskillinfo.skill_id)
            {
                skillList[i].SetInfo(i, ManagerTemplate<SkillManager>.instance.UiShowskills[i]);
                break;
            }
        }
    }

    public void SetInfo()
    {
        if (ManagerTemplate<SkillManager>.instance.UiShowskills != null)
        {
            for (int i = 0; i < ManagerTemplate<SkillManager>.instance.UiShowskills.Count; i++)
            {
                GameObject skillItemObj = null;
                SkillItem skillitem = null;
                // A clone is made only when the list is shorter than the skill count. Each clone
                // starts at the template's local position and parent.
                if (i >= skillList.Count)
                {
                    Vector3 tmpV3 = nItem.transform.localPosition;
                    skillItemObj = Instantiate(nItem);
                    skillitem = skillItemObj.GetComponent<SkillItem>();
                    skillItemObj.transform.parent = nItem.transform.parent;
                    skillItemObj.transform.localScale = nItem.transform.localScale;
                    skillItemObj.transform.localPosition = tmpV3;
                    skillList.Add(skillitem);
                }
                else
                {
                    skillItemObj = skillList[i].gameObject;
                    skillitem = skillList[i];
                }
                skillItemObj.SetActive(true);
                // Activated and filled on every pass, so reused rows pick up fresh data.
                skillitem.SetInfo(i, ManagerTemplate<SkillManager>.instance.UiShowskills[i]);
            }
        }
    }
}
