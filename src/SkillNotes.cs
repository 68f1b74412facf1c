/*
 * Collects the string names used for skill notifications and events. Each value equals its
 * constant's name, so the names stay unique as long as the constants are.
 */
using UnityEngine;

public class SkillNotes
{

    public const string SKILL_REFRESH_PANEL = "SKILL_REFRESH_PANEL";
    public const string SKILL_LIST = "SKILL_LIST";
    public const string SKILL_UP_LV = "SKILL_UP_LV";
    /// <summary>
    /// FuwenInfoItem sends this as the notification type, with SkillCommand.NAME as the name, when
    /// it asks for a fuwen level-up.
    /// </summary>
    public const string Fuwen_UP_LV = "Fuwen_UP_LV";
    public const string Wear_Fuwen = "Wear_Fuwen";
    public const string UnWear_Fuwen = "UnWear_Fuwen";
    public const string EQUIP_SKILL = "EQUIP_SKILL";
    public const string SKILL_EQUIP_SKILL_UPDATE = "SKILL_EQUIP_SKILL_UPDATE";
    /// <summary>
    /// 技能信息刷新，单独提出来用于刷新技能亦或者符文的信息
    /// </summary>
    public const string SKILL_INFO_UPDATE = "SKILL_INFO_UPDATE";
    public const string FUWEN_INFO_UPDATE = "FUWEN_INFO_UPDATE";
    public const string SKILL_ADD_COST_EQUIP = "SKILL_ADD_COST_EQUIP";
    public const string SKILL_UNLOAD_COST_EQUIP = "SKILL_UNLOAD_COST_EQUIP";
    public const string SKILL_SELECT_STRENGTHEN_EQUIP = "SKILL_SELECT_STRENGTHEN_EQUIP";
    public const string SKILL_PUT_COST_EQUIP_BACK = "SKILL_PUT_COST_EQUIP_BACK";
    public const string SKILL_UPDATE_UPLV_COST = "SKILL_UPDATE_UPLV_COST";
    public const string SKILL_LEARN_NEW_SKILL = "SKILL_LEARN_NEW_SKILL";//学习了新技能


}
