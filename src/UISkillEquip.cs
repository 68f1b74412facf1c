/*
 * Keeps the equipped skills in a list indexed by slot. It is filled from SkillManager or from a
 * given list, after which the slot views refresh. FocusOnSkillSlot unloads copies of a skill held
 * in other slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISkillEquip : MonoBehaviour {
    public int maxSkillSlot = 4;
    List<GameSkill> mSkills = new List<GameSkill>();
	public List<UIEquipSkillSlot> equiplist = new List<UIEquipSkillSlot>();
    public List<GameSkill> skills
    {
        get
        {
            // Pads to maxSkillSlot + 1 entries, so with 4 there are 5 entries and indexes 0 to 4
            // are valid.
            while (mSkills.Count <= maxSkillSlot)
                mSkills.Add(null);
            return mSkills;
        }
    }

    public GameSkill GetSkill(int slot) { return slot >= skills.Count ? null : mSkills[slot]; }

    /// <summary>
    /// A slot above maxSkillSlot stores nothing and returns the given skill; otherwise the old
    /// skill is returned.
    /// </summary>
    public GameSkill Replace(int slot, GameSkill skill)
    {
        if (slot <= maxSkillSlot)
        {
            GameSkill inv = skills[slot];
            mSkills[slot] = skill;
            return inv;
        }
        return skill;
    }

	void Start () {
	}

    /// <summary>
    /// Writes over matching slots only; old entries stay and slot views are not refreshed.
    /// </summary>
    public void RefreshEquipSkill() {
        Dictionary<int, GameSkill>.ValueCollection setskills = ManagerTemplate<SkillManager>.instance.SetSkills.Values;
        foreach (var set in setskills) {
            Replace(set.slot, set);
        }
    }

    public void UpdateEquipSkill(List<GameSkill> skilllist)
    {   
        // Starts a new list, so any slot missing from skilllist becomes null.
        mSkills = new List<GameSkill>();
        foreach(var item in skilllist )
        {
            Replace(item.slot, item);
        }

        foreach (var item in equiplist)
        {
            item.UpdateSlotContent();
        }
    }

    /// <summary>
    /// Every other slot holding a skill with the same config id as skill is unloaded; the focused
    /// slot keeps its skill.
    /// </summary>
    public void FocusOnSkillSlot(UIEquipSkillSlot focusslot, GameSkill skill) {
        foreach(var slots in equiplist)
        {
            if(slots.EquipSkill != null && slots.EquipSkill.skillcfg.id == skill.skillcfg.id && slots != focusslot)
			{
				slots.UnloadSkill();
			}
        }
    }
}
