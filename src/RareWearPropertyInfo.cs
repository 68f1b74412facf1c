/*
 * Fills an armour's power, property and level labels. nPropertyString copies the current level's
 * properties into new objects, and also the next level's when the armour is below max level.
 * PropertyMachine has Property2 turn each type into display text, then builds one NGUI
 * colour-tagged line per property. When two neighbouring entries get the same text, it merges them
 * into a single "low-high" range. The level label gains a green "→ (next level)" suffix whenever
 * the armour is below its max level.
 */
using UnityEngine;
using Config;
using NetProtocol;
using System.Collections.Generic;
using PrireLin.Managers;

public class RareWearPropertyInfo : MonoBehaviour {

    public UILabel nPowertxt;
    /// <summary>
    /// 显示当前属性
    /// </summary>
    public UILabel nPropertytxt;
    
    public UILabel nLeveltxt;
    private const string typeColor = "[a2bdce]";
    private const string numColor1 = "[f2de7f]";
    private const string numColor2 = "[2afe2a]";

    /// <summary>
    /// Both the config and the server entry must be non-null; otherwise all three labels keep their
    /// old text.
    /// </summary>
    public void SetInfo(Config.GodEquipData cfg,GodArmorInfo resp) {
        if (cfg != null && resp != null)
        {
            nPowertxt.text ="战力：" +resp.power.ToString();
            nPropertytxt.text = nPropertyString(cfg, resp);
        }
    } 
    
    private string nPropertyString(Config.GodEquipData _cfg,GodArmorInfo _resp) {

        string _prefix=string.Empty;
        // Property2 renames types in place, so the copies keep the config's own property objects
        // unchanged.
        List<GodEquipPropertyList> _propertyList=new List<GodEquipPropertyList>();
        List<GodEquipPropertyList> _nextpropertyList = new List<GodEquipPropertyList>();
        for (int i = 0; i < _cfg.properties.Count; i++)
        {
            GodEquipPropertyList _v=new GodEquipPropertyList();
            _v.propertyType = _cfg.properties[i].propertyType;
            _v.propertyValue = _cfg.properties[i].propertyValue;
            _propertyList.Add(_v);
        }
        string _tmpstringtxt = string.Empty;
        // At max level the next list stays empty, and PropertyMachine then writes lines without an
        // arrow.
        if (_resp.lv < _resp.max_lv)
        {
            // If the next-level config is missing, the next list stays empty but the level suffix
            // is still appended.
            Config.GodEquipData _nextcfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByIDandLV(_resp.id, _resp.lv + 1);
            if (_nextcfg!=null)
            {
                for (int i = 0; i < _nextcfg.properties.Count; i++)
                {
                    GodEquipPropertyList _v = new GodEquipPropertyList();
                    _v.propertyType = _nextcfg.properties[i].propertyType;
                    _v.propertyValue = _nextcfg.properties[i].propertyValue;
                    _nextpropertyList.Add(_v);
                }
            }
            _tmpstringtxt = "[44fd6c] → ("+(_resp.lv+1).ToString()+"级)[-]";
        }
        _prefix = PropertyMachine(_propertyList, _nextpropertyList);
        // The level number shown comes from the config, not from the server entry.
        nLeveltxt.text = "[a2bdce]神甲等级: [-]" + "[f3eeb4]" + _cfg.lv + "级[-]"+_tmpstringtxt;
        return _prefix;
    }

    /// <summary>
    /// When entries i and i+1 get the same display text they form one range line and i+1 is
    /// skipped; otherwise each entry gets its own line. A non-empty NextProperty is read at the
    /// same indexes, so it must match Property in length and order. Example: atk_min 10 and atk_max
    /// 20 both become key "atk_p", so with next values 12 and 24 the line reads "name 10-20 →
    /// (12-24)".
    /// </summary>
    private string PropertyMachine(List<GodEquipPropertyList> Property,List<GodEquipPropertyList> NextProperty)
    {
        string _tmp = string.Empty;

        Property = Property2(Property);
        NextProperty = Property2(NextProperty);
        for (int i = 0; i < Property.Count; i++)
        {
            if (i + 1 < Property.Count)
            {
                if (Property[i].propertyType == Property[i + 1].propertyType)
                {
                    if (NextProperty.Count > 0)
                    {
                        _tmp = _tmp + typeColor + Property[i].propertyType + "[-]" + numColor1 + Property[i].propertyValue + "-" + Property[i + 1].propertyValue + "[-] " + numColor2 + " → (" + NextProperty[i].propertyValue + "-" + NextProperty[i + 1].propertyValue + ")[-]" + "\n";
                    }
                    else
                    {
                        _tmp = _tmp + typeColor + Property[i].propertyType + "[-]" + numColor1 + Property[i].propertyValue + "-" + Property[i + 1].propertyValue + "[-]" + "\n";
                    }
                    // Skips the partner entry already written into the range.
                    i++;
                }
                else
                {
                    if (NextProperty.Count > 0)
                    {
                        _tmp = _tmp + typeColor + Property[i].propertyType + "[-]" + numColor1 + Property[i].propertyValue + " [-]" + numColor2 + " → (" + NextProperty[i].propertyValue + ")[-]" + "\n";
                    }
                    else
                    {
                        _tmp = _tmp + typeColor + Property[i].propertyType + "[-]" + numColor1 + Property[i].propertyValue  + "[-]" + "\n";
                    }
                }
            }
            else
            {
                // The last entry has no neighbour to pair with, so it is always written alone.
                if (NextProperty.Count > 0)
                {
                    _tmp = _tmp + typeColor + Property[i].propertyType + "[-]" + numColor1 + Property[i].propertyValue + " " + numColor2 + " → (" + NextProperty[i].propertyValue + ")[-]" + "\n";
                }
                else
                {
                    _tmp = _tmp + typeColor + Property[i].propertyType + "[-]" + numColor1 + Property[i].propertyValue  + "[-]" + "\n";
                }
            }
        }

        return _tmp;
    }

    /// <summary>
    /// Works on the list it is given and returns that same list. Types containing "min" or "max"
    /// (checked in that order, anywhere in the string) have every such substring replaced by "p".
    /// Other types get "p_" prepended. For example, "hp" becomes the key "p_hp" before GetOT.
    /// </summary>
    private List<GodEquipPropertyList> Property2(List<GodEquipPropertyList> Property)
    {
        for (int i = 0; i < Property.Count; i++)
        {
            if (Property[i].propertyType.IndexOf("min") != -1)
            {
                Property[i].propertyType = OTManager.instance.GetOT(Property[i].propertyType.Replace("min", "p"));
            }
            else if (Property[i].propertyType.IndexOf("max") != -1)
            {
                Property[i].propertyType = OTManager.instance.GetOT(Property[i].propertyType.Replace("max", "p"));
            }
            else
            {
                Property[i].propertyType = Property[i].propertyType.Insert(0, "p_");
                Property[i].propertyType = OTManager.instance.GetOT(Property[i].propertyType);
            }
        }
        return Property;
    }
}
