/*
 * Tracks a unit's active buffs in two maps. One is keyed by buff instance id; the other is keyed
 * by the config dataType and points at the most recently added buff of that type. Adding and
 * removing keep both maps in step, and the typed map lets checks such as HasDisableBuff answer
 * with dictionary lookups instead of scanning.
 */
using System.Collections.Generic;
using PrireLin;

public class BuffVO
{
    /// <summary>Buff dataTypes of the two camps: 53 attacking (red), 54 defending (blue).</summary>
    public enum BuffType { BUFF_CAMP_BATTLE_RED = 53, BUFF_CAMP_BATTLE_BLUE = 54 }
    private Dictionary<long, BuffData> buffDict = new Dictionary<long, BuffData>();

    private Dictionary<long, BuffData> buffCfgDict = new Dictionary<long, BuffData>();
    

    public BuffVO()
    {

    }

    /// <summary>
    /// Buffs whose config could not be resolved are dropped before reaching either map, so every
    /// stored entry has a non-null infoCfg.
    /// </summary>
    public void addBuff(long id, NetProtocol.PlayerBuffInfo buffInfo, Config.Buffcfg buffCFG)
    {
        BuffData data = new BuffData();
        data.id = id;
        data.info = buffInfo;
        data.cfgID = buffInfo.buffcid;
        data.infoCfg = buffCFG;
        if (buffCFG == null)
        {
            return;
        }
        addBuff(id, data);
    }

    /// <summary>
    /// Re-adding an existing id replaces its entry, and a second buff with the same dataType takes
    /// over that type's slot: buffs 5 and 6 of one type leave the slot pointing at 6.
    /// </summary>
    private void addBuff(long id, BuffData data)
    {
        if (!buffDict.ContainsKey(id))
        {
            buffDict.Add(id, data);
        }
        else
        {
            buffDict.Remove(id);
            buffDict.Add(id, data);
        }

        if (data.infoCfg == null)
        {
            JZLog.LogError("-------------------->buff cfg daa lost!     " + data.cfgID, string.Empty);
            return;
        }

        if (!buffCfgDict.ContainsKey(data.infoCfg.dataType))
        {
            buffCfgDict.Add(data.infoCfg.dataType, data);
        }
        else
        {
            buffCfgDict.Remove(data.infoCfg.dataType);
            buffCfgDict.Add(data.infoCfg.dataType, data);
        }
    }

    /// <summary>
    /// Only the server state is replaced; cfgID and infoCfg stay as first added, and unknown ids
    /// are ignored.
    /// </summary>
    public void updateBuff(long id, NetProtocol.PlayerBuffInfo datainfo)
    {
        BuffData data = getBuff(id);
        if (data != null)
        {
            data.info = datainfo;
        }
    }

    public void removeBuff(long id)
    {
        if (hasBuff(id))
        {
            // Relies on infoCfg being non-null, which the public addBuff ensures. The type entry
            // is dropped only when it still belongs to this buff.
            BuffData data = buffDict[id];
            BuffData typed;
            if (buffCfgDict.TryGetValue(data.infoCfg.dataType, out typed) && typed == data)
            {
                buffCfgDict.Remove(data.infoCfg.dataType);
            }
            buffDict.Remove(id);
        }

    }

    public BuffData getBuff(long id)
    {
        if (hasBuff(id))
        {
            return buffDict[id];
        }
        return null;
    }

    /// <summary>
    /// The argument is matched against config dataType values, the keys of buffCfgDict, not against
    /// cfgID.
    /// </summary>
    public bool hasBuffByType(long cfgID)
    {
        return buffCfgDict.ContainsKey(cfgID);
    }

    public bool hasBuff(long id)
    {
        return buffDict.ContainsKey(id);
    }

    public bool HasInVisibleBuff()
    {
        return hasBuffByType(Config.ConfigGroup.EFFECT_TYPE_HIDING);
    }

    public bool HasDisableSkillBuff()
    {
        return hasBuffByType(Config.ConfigGroup.EFFECT_TYPE_BENUMB)
                || hasBuffByType(Config.ConfigGroup.EFFECT_TYPE_FROZEN)
                || hasBuffByType(Config.ConfigGroup.EFFECT_TYPE_DIZZY);
    }

    /// <summary>
    /// Broader than HasDisableSkillBuff: it also counts the FREEZE and IMMOBILIZED effect types.
    /// </summary>
    public bool HasDisableBuff()
    {
        return hasBuffByType(Config.ConfigGroup.EFFECT_TYPE_BENUMB)
                || hasBuffByType(Config.ConfigGroup.EFFECT_TYPE_FREEZE)
                || hasBuffByType(Config.ConfigGroup.EFFECT_TYPE_DIZZY)
                || hasBuffByType(Config.ConfigGroup.EFFECT_TYPE_IMMOBILIZED)
                || hasBuffByType(Config.ConfigGroup.EFFECT_TYPE_FROZEN);
    }

    public List<BuffData> getBuffList()
    {
        // Returns a new list, so callers can change it without touching the dictionary.
        List<BuffData> buffList = new List<BuffData>(buffDict.Values);
        return buffList;
    }

    public bool hasBuffByCfgID(int id)
    {
        // Linear scan over all buffs, since no map is keyed by cfgID.
        foreach(BuffData data in buffDict.Values)
        {
            if (data.cfgID == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 重置buff数值.
    /// </summary>
    public void Reset()
    {
        buffDict.Clear();
        buffCfgDict.Clear();
    }
}
