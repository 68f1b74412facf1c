/*
 * Shows one equipped skill slot, reading its skill by slot index from UISkillEquip.
 * UpdateSlotContent caches that skill in mSkill and swaps the icon. UnloadSkill sends an unload
 * request for the cached skill.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class UIEquipSkillSlot : MonoBehaviour {
    public UISprite icon;
    public byte slot;
    public UIButton btnSlot;
    private GameSkill mSkill;
    public UISkillEquip skillEquip;

    string emptySpritName = "JN_BT_3";

    public GameSkill SlotSkill {
        get { return mSkill; }
    }

    /// <summary>
    /// Null when no UISkillEquip is linked.
    /// </summary>
    protected GameSkill observedSkill {
        get { return skillEquip != null ? skillEquip.GetSkill(slot) : null; }
    }
    public GameSkill EquipSkill
    {
        get { return observedSkill; }
    }

    protected GameSkill Replace(GameSkill skill) {
        return skillEquip != null ? skillEquip.Replace(slot, skill) : skill;
    }

	void Start () {
	}

    /// <summary>
    /// Acts on mSkill, the skill last shown by UpdateSlotContent, and uses that skill's own slot as
    /// the source position.
    /// </summary>
    public void UnloadSkill() {
        if (mSkill != null)
        {
            LoadUnloadSkillReq req = new LoadUnloadSkillReq()
            {
                type = (byte)SkillOptType.UNLOAD,
                skill_pos_type = (byte)PosType.EQUIP,                
                src_pos = mSkill.slot,
            };
            Facade.Instance.SendNotification(SkillCommand.NAME, req, "EQUIP_SKILL");
        }
    }

    public void UpdateSlotContent() {
        GameSkill sk = observedSkill;
        // The icon changes only when the observed skill is a different reference from the cached
        // one.
        if (mSkill != sk) {
            mSkill = sk;
            if (mSkill != null)
            {
                if (icon != null)
                {
                    icon.spriteName = mSkill.skillcfg.icon.ToString();
                }
            }
            else {
                if (icon != null)
                {
                    icon.spriteName = emptySpritName;
                }
            }
        }
    }
}
