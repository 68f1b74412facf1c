/*
 * Wraps one server SkillInfo and derives display data from skill configs fetched through
 * SkillManager. Each config lookup is cached in a private field on first read, keyed by the
 * skill_id and skill_level seen at that moment, and nothing in the class clears these caches. The
 * description getters fill the placeholders of the level-1 description with numbers from a chosen
 * config. FormatSkillDes can raise that config by the set bonuses that UpdateSuitInfo sums into
 * skillsuitData_s rows. SkillCommand, in the same file, hands skill notifications to SkillProxy by
 * their type string.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

[System.Serializable]
public class GameSkill
{
    /// <summary>
    /// Set only by the two-argument constructor; the other constructors leave it at 0.
    /// </summary>
    public byte slot;
    /// <summary>
    /// Every config getter reads skill_id or skill_level from this, so it must be set before any of
    /// them is used. The parameterless constructor leaves it null, and a read then throws
    /// NullReferenceException.
    /// </summary>
    public SkillInfo mskillinfo;
    /// <summary>
    /// These fields are lazy caches for the getters below. Once a field is non-null it is returned
    /// as it is, even if mskillinfo's level changes later.
    /// </summary>
    Config.Skillcfg mbaseskillcfg;
    Config.Skillcfg mskillcfg;
    Config.Skillcfg mnextskillcfg;
    Config.Skillupcfg mskillupcfg;
    Config.Skillupcfg mnextskillupcfg;


    Config.DataGroupSkillDetail mgroupSkillDetailCfg;
    int mRequireLV;
    int mNextRequireLV;
    int mNextSkillRequireEXP;
    /// <summary>
    /// Overwritten on every read of target, so it only holds the last mapped value.
    /// </summary>
    Target mTarget;
    SkillType mtype;
    public int useSkillType = -1;

    public GameSkill()
    {
    }

    public GameSkill(SkillInfo info)
    {
        mskillinfo = info;
    }

    public GameSkill(SkillInfo info, byte pos)
    {
        mskillinfo = info;
        slot = pos;
    }

    public enum SkillType
    {
        None,
        COMMON,
        ACTIVE,
        PASSIVE,
        LastNotUse,
    }

    public enum Target
    {
        None,
        ALL,
        FRIEND,
        FRIENDME,
        FRIENDPLAYER,
        FRIENDMONSTER,
        /// <summary>
        /// Members after TITLE count on from its explicit 10: ENEMY is 11, ENEMYPLAYER 12,
        /// ENEMYMONSTER 13 and _LastNotUse 14. No member has a value from 5 to 9.
        /// </summary>
        TITLE = 10,
        ENEMY,
        ENEMYPLAYER,
        ENEMYMONSTER,
        _LastNotUse,
    }

    /// <summary>
    /// Recomputed from skillcfg on every read. The first read also triggers skillcfg's lazy load.
    /// </summary>
    public Target target
    {
        get
        {
            // Config codes 0-4 and 10-13 map to enum members. Any other code gives None.
            switch (skillcfg.target)
            {
                case Config.ConfigGroup.SKILL_TARGET_ALL:
                    mTarget = Target.ALL;
                    break;
                case Config.ConfigGroup.SKILL_TARGET_FRIEND:
                    mTarget = Target.FRIEND;
                    break;
                case Config.ConfigGroup.SKILL_TARGET_FRIEND_ME:
                    mTarget = Target.FRIENDME;
                    break;
                case Config.ConfigGroup.SKILL_TARGET_FRIEND_PLAYER:
                    mTarget = Target.FRIENDPLAYER;
                    break;
                case Config.ConfigGroup.SKILL_TARGET_FRIEND_MONSTER:
                    mTarget = Target.FRIENDMONSTER;
                    break;
                case Config.ConfigGroup.SKILL_TARGET_TILE:
                    mTarget = Target.TITLE;
                    break;
                case Config.ConfigGroup.SKILL_TARGET_ENEMY:
                    mTarget = Target.ENEMY;
                    break;
                case Config.ConfigGroup.SKILL_TARGET_ENEMY_PLAYER:
                    mTarget = Target.ENEMYPLAYER;
                    break;
                case Config.ConfigGroup.SKILL_TARGET_ENEMY_MONSTER:
                    mTarget = Target.ENEMYMONSTER;
                    break;
                default:
                    mTarget = Target.None;
                    break;
            }
            return mTarget;
        }
    }

    public SkillType type
    {
        get
        {
            // Unknown codes keep the previous mtype, which is None by default.
            switch (skillcfg.type)
            {
                case Config.ConfigGroup.SKILL_TYPE_COMMON:
                    mtype = SkillType.COMMON;
                    break;
                case Config.ConfigGroup.SKILL_TYPE_ACTIVE:
                    mtype = SkillType.ACTIVE;
                    break;
                case Config.ConfigGroup.SKILL_TYPE_PASSIVE:
                    mtype = SkillType.PASSIVE;
                    break;
            }
            return mtype;
        }
    }

    /// <summary>
    /// Cached by skill_id alone, so the same detail row serves every level. A null result is looked
    /// up again on the next read.
    /// </summary>
    public Config.DataGroupSkillDetail groupSkillDetailCfg {
        get {
            if (mgroupSkillDetailCfg == null)
            {
                mgroupSkillDetailCfg = ManagerTemplate<SkillManager>.instance.GetGroupSkillDetail(mskillinfo.skill_id);
            }
            return mgroupSkillDetailCfg;
        }
    }

    /// <summary>
    /// Fixed to the level seen on first read. A null result is looked up again on every later read.
    /// </summary>
    public Config.Skillcfg skillcfg
    {
        get
        {
            if (mskillcfg == null)
            {
                mskillcfg = ManagerTemplate<SkillManager>.instance.GetSkillCfg(mskillinfo.skill_id, mskillinfo.skill_level);
            }
            return mskillcfg;
        }
    }

    /// <summary>
    /// Level+1 lookup. It stays null at max level and is retried on each access until found.
    /// </summary>
    public Config.Skillcfg nextskillcfg
    {
        get
        {
            // The short level is widened to int for the +1 and cast back to short, so level 4 asks
            // for level 5.
            short nextsLV = mskillinfo.skill_level;
            long skillID = mskillinfo.skill_id;
            if (mnextskillcfg == null)
            {
                mnextskillcfg = ManagerTemplate<SkillManager>.instance.GetSkillCfg(skillID, (short)(nextsLV + 1));
            }
            
            return mnextskillcfg;
        }
    }

    /// <summary>
    /// The level-1 config: its desc is the text template, and its descValue holds the baseline
    /// numbers for both format methods.
    /// </summary>
    public Config.Skillcfg baseskillcfg
    {
        get
        {
            long skillID = mskillinfo.skill_id;

            if (mbaseskillcfg == null)
            {
                mbaseskillcfg = ManagerTemplate<SkillManager>.instance.GetSkillCfg(skillID, 1);
            }

            return mbaseskillcfg;
        }
    }

    /// <summary>
    /// Same caching as skillcfg, for the upgrade config of the current level.
    /// </summary>
    public Config.Skillupcfg skillupcfg
    {
        get
        {
            if (mskillupcfg == null)
            {
                mskillupcfg = ManagerTemplate<SkillManager>.instance.GetSkillupcfg(mskillinfo.skill_id, mskillinfo.skill_level);
            }
            return mskillupcfg;
        }
    }

    /// <summary>
    /// Asks for level + 1 like nextskillcfg and, like it, repeats the lookup on every read while
    /// the result stays null.
    /// </summary>
    public Config.Skillupcfg nextskillupcfg
    {
        get
        {
            int nextsLV = mskillinfo.skill_level;
            long skillID = mskillinfo.skill_id;
            if (mnextskillupcfg == null)
            {
                mnextskillupcfg = ManagerTemplate<SkillManager>.instance.GetSkillupcfg(skillID, nextsLV + 1);
                if (mnextskillupcfg == null) {
                    mnextskillupcfg = null;
                }
            }

            return mnextskillupcfg;
        }
    }

    /// <summary>
    /// Both branches format with the current config.
    /// </summary>
    public string skilldesc
    {
        get
        {
            string desstr;            
            if (nextskillcfg == null)
            {
                desstr = FormatSkillDes(skillcfg);
            }
            else {
                desstr = FormatSkillDes(skillcfg);    
            }
            return desstr;
        }
    }

    /// <summary>
    /// Combat difference between the next and current configs: 1200 minus 1000 gives "200". It is
    /// empty at the last level, where nextskillcfg is null.
    /// </summary>
    public string skillnextaddpower {
        get {
            string addpower;
            if (nextskillcfg == null)
            {
                addpower = string.Empty;
            }
            else {
                addpower =(nextskillcfg.combat - skillcfg.combat).ToString();
            }
            return addpower;
        }
    }

    /// <summary>
    /// Sums active set bonuses for this skill. suit_level adds the bonus levels. Each row holds
    /// per-placeholder bonuses for positions 1..count, combined across effects: values add, and the
    /// type of the last effect with that position wins. Rows with no type are dropped.
    /// </summary>
    List<skillsuitData_s> UpdateSuitInfo(int skill_id, int count, out int suit_level){
        List<Config.EffectValue> info = new List<Config.EffectValue>();
        List<skillsuitData_s> ss = new List<skillsuitData_s>();
        suit_level = 0;
        // Each active set can hold effects and levels for several skills, so the entries are
        // filtered by skill_id.
        List<Config.CfgEquipSuitData> cfgs = ManagerTemplate<SkillManager>.instance.GetActiveSuitSkillInfo();
        if (cfgs != null)
        {
            for (int i = 0; i < cfgs.Count; i++)
            {
                if (cfgs[i].skillEffect != null)
                {
                    for (int k = 0; k < cfgs[i].skillEffect.Count; k++) {
                        // Matching effects from every set go into one list, so two sets that boost
                        // the same skill are merged below.
                        if (cfgs[i].skillEffect[k].skillId == skill_id) {
                            info.Add(cfgs[i].skillEffect[k]);
                        }
                    }
                }

                if (cfgs[i].skillLv != null) {
                    for (int k = 0; k < cfgs[i].skillLv.Count; k++) {
                        if (cfgs[i].skillLv[k].skillId == skill_id) {
                            // Levels add up across sets: matching entries of 1 and 2 give
                            // suit_level 3.
                            suit_level += cfgs[i].skillLv[k].val;
                        }
                    }
                }
            }
            // With no matching effects the list is empty, but suit_level still carries any levels
            // summed above.
            if (info.Count > 0)
            {   
                for (int i = 0; i < count; i++)
                {
                    skillsuitData_s ssdata = new skillsuitData_s();
                    ssdata.postion = i + 1;
                    ssdata.type = string.Empty;
                    ssdata.value = 0;
                    for(int j = 0; j< info.Count; j++){
                       // An effect with fewer values than count adds nothing at the higher
                       // positions. Example with count 2: effect A [add 5, add 3] then effect B
                       // [mul 10] give position 1 type mul with value 15, and position 2 type add
                       // with value 3.
                       if (info[j].value.Count > i)
                        {
                            ssdata.type = info[j].value[i].type;
                            ssdata.value += info[j].value[i].value;
                        }
                    }
                    // A position that no effect reached keeps the empty type and is left out, so
                    // the positions in the list can have gaps.
                    if (ssdata.type != string.Empty) {
                        ss.Add(ssdata);
                    }
                }
            }
        }

        return ss;
    }

    /// <summary>
    /// Fills "#1", "#2"… in the level-1 description. It shows the current value, then the
    /// difference from the level-1 value in green, then any set bonus in purple. Values are stored
    /// as hundredths, so 250 shows as 2.5.
    /// </summary>
    public string FormatSkillDes(Config.Skillcfg nextcfg)
    {
        string destr = baseskillcfg.desc;
        List<int> skillvalue = baseskillcfg.descValue;
        int suit_level = 0;
        // nextcfg must be non-null here, because its id is read before the null check below.
        // skilldesc passes skillcfg.
        List<skillsuitData_s> ss = UpdateSuitInfo(nextcfg.id, skillvalue.Count, out suit_level);


        // Set levels raise the displayed level only while the total stays at or below 10. For
        // example, level 8 with a +2 set reads the level-10 config.
        if (suit_level > 0 && nextcfg.level+suit_level <= 10)
        {
            // If no config exists at the raised level, nextcfg becomes null and the else branch
            // prints level-1 values only.
            nextcfg = ManagerTemplate<SkillManager>.instance.GetSkillCfg(nextcfg.id, (short)(nextcfg.level + suit_level));
        }

        if (nextcfg != null)
        {
            List<int> nextvalue = nextcfg.descValue;
            // Indexing nextvalue with the level-1 count needs the chosen config's descValue to be
            // at least as long, or the index throws ArgumentOutOfRangeException.
            for (int i = 0; i < skillvalue.Count; ++i)
            {
                double curvalue = System.Math.Round((double)(skillvalue[i] * 0.01f), 2);
                double nextValue = System.Math.Round((double)(nextvalue[i] * 0.01f), 2);
                // Math.Round to two places hides the float error of the 0.01f factor. Example:
                // level-1 value 250 and chosen value 400 give curvalue 2.5 and add 1.5, so "#1"
                // becomes "2.5[44fd6c](+1.5)[-]".
                double add = System.Math.Round((double)((nextvalue[i] - skillvalue[i]) * 0.01f), 2);
                // Replacement is textual, so with ten or more values "#1" also matches the start
                // of "#10".
                string str = "#" + (i + 1).ToString();
                string point = string.Empty;
                string add_point = string.Empty;

                if (ss.Count > 0)
                {
                    // Bonus values are shown raw, not divided by 100: an add row of 5 reads "(+5)"
                    // and a mul row of 10 reads "(+10%)". Any other type shows nothing.
                    int sbfind = ss.FindIndex(e => e.postion == i + 1);
                    if (sbfind != -1)
                    {
                        if (ss[sbfind].type == "add")
                            add_point = "[f948ff](+" + ss[sbfind].value + ")[-]";
                        else if (ss[sbfind].type == "mul")
                            add_point = "[f948ff](+" + ss[sbfind].value + "%)[-]";
                    }
                }

                if (add > 0)
                {
                    point = curvalue.ToString() + "[44fd6c](+" + add.ToString() + ")[-]" + add_point;
                }
                else if (add == 0)
                {
                    // Equal values, as when the chosen config is level 1 itself, show only the
                    // number and any set bonus.
                    point = curvalue.ToString()+ add_point;
                }
                else if (add < 0)
                {
                    // A negative difference already prints its minus sign, so no plus is added:
                    // level-1 value 400 and chosen value 250 give "4[44fd6c](-1.5)[-]".
                    point = curvalue.ToString() + "[44fd6c](" + add.ToString() + ")[-]" + add_point;
                }

                destr = destr.Replace(str, point);
            }
        }
        else
        {
            // With no usable config, the placeholders get level-1 values only, with no difference
            // and no set bonus.
            for (int i = 0; i < skillvalue.Count; ++i)
            {
                double curvalue = System.Math.Round((double)(skillvalue[i] * 0.01f), 2);
                string str = "#" + (i + 1).ToString();
                destr = destr.Replace(str, curvalue.ToString());
            }
        }

        return destr;
    }

    public string mixSkilldes
    {
        get
        {
            // Passes nextskillcfg, so at the last level the null branch runs and only level-1
            // values appear.
            string desstr = FormatMixSkillDes(nextskillcfg);
            return desstr;
        }
    }

    /// <summary>
    /// Same placeholder filling as FormatSkillDes, with no set bonuses and the difference wrapped
    /// in '$' markers instead of colour tags.
    /// </summary>
    public string FormatMixSkillDes(Config.Skillcfg cfg)
    {
        string destr = baseskillcfg.desc;
        List<int> skillvalue = baseskillcfg.descValue;

        if (cfg != null)
        {
            List<int> nextvalue = cfg.descValue;
            for (int i = 0; i < skillvalue.Count; ++i)
            {
                double curvalue = System.Math.Round((double)(skillvalue[i] * 0.01f), 2);
                double nextValue = System.Math.Round((double)(nextvalue[i] * 0.01f), 2);
                double add = System.Math.Round((double)((nextvalue[i] - skillvalue[i]) * 0.01f), 2);
                string str = "#" + (i + 1).ToString();
                string point = string.Empty;
                if (add > 0)
                {
                    // Example: level-1 value 250 and next-level value 400 give "2.5$+1.5$". A
                    // next-level value of 100 would give "2.5$-1.5$".
                    point = curvalue.ToString() + "$+" + add.ToString() + "$";
                }
                else if (add == 0)
                {
                    point = curvalue.ToString();
                }
                else if (add < 0)
                {
                    point = curvalue.ToString() + "$" + add.ToString() + "$";
                }

                destr = destr.Replace(str, point);
            }
        }
        else
        {
            for (int i = 0; i < skillvalue.Count; ++i)
            {
                double curvalue = System.Math.Round((double)(skillvalue[i] * 0.01f), 2);
				string str = "#" + (i + 1).ToString();
                destr = destr.Replace(str, curvalue.ToString());
            }
        }

        return destr;
    }

    /// <summary>
    /// These three getters always return 1.
    /// </summary>
    public int requireLV
    {
        get
        {
            mRequireLV = 1;
            return mRequireLV;
        }
    }

    public int nextrequireLV
    {
        get
        {
            mNextRequireLV = 1;
            return mNextRequireLV;
        }
    }

    public int nextskillrequireEXP
    {
        get
        {
            mNextSkillRequireEXP = 1;
            return mNextSkillRequireEXP;
        }
    }
}

/// <summary>
/// Routes skill notifications by their type string to SkillProxy. Unknown types are ignored.
/// </summary>
public class SkillCommand : SimpleCommand
{
	public static string NAME = "SkillCommand";
	public override void Execute(INotification notification)
	{
		// Looked up on every Execute. If no SkillProxy is registered, the as cast yields null and
		// any matched case throws NullReferenceException.
		SkillProxy proxy = Facade.RetrieveProxy(SkillProxy.NAME) as SkillProxy;
		// Matching is exact and case-sensitive, so the mixed-case "Fuwen_UP_LV" must be sent with
		// exactly that spelling.
		switch (notification.Type)
		{
            case "SKILL_LIST":      //技能列表推送
                proxy.getSkillList(notification.Body);
                break;
            case "EQUIP_SKILL":
                proxy.equipSkill(notification.Body);
                break;
            case "SKILL_UP_LV":      //技能升级
                proxy.upSkillLV(notification.Body);
                break;
			case "Fuwen_UP_LV":  //技能符文升级
				proxy.upFuwenLV(notification.Body);
				break;
			case "Wear_Fuwen":  //装备符文
				proxy.wearFuwen(notification.Body);
				break;
			case "UnWear_Fuwen":  //卸载
				proxy.unWearFuwen(notification.Body);
				break;
		}
	}
}

/// <summary>
/// One placeholder's set bonus. postion is 1-based, type is "add" or "mul", and value is the summed
/// amount.
/// </summary>
public class skillsuitData_s {
    public int postion;
    public string type;
    public int value;
}
