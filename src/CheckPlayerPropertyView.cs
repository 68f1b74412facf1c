/*
 * Shows a player's attributes in three PropertyContainers, base, fight and element, either as
 * plain values taken from one PlayerAllInfo or as values compared against a second PlayerAllInfo.
 * Each Format method returns an ordered list of propertypair, and that order is the display order.
 * The plain path localizes labels through OTManager.instance.GetOT. The compare path builds each
 * entry through PropertypairFactoryCompare, which adds a direction from CalCompareResult and the
 * absolute difference. A button handler opens the rename panel.
 */
using PrireLin.Managers;
using NetProtocol;

using UnityEngine;
using System.Collections.Generic;
///<summary>
///查看人物历史数据
///</summary>
public class CheckPlayerPropertyView : UIViewBase
{
    /// <summary>
    /// Holds a localized label, the displayed value and, on the compare path only, the direction
    /// and absolute difference of the compared value.
    /// </summary>
    class propertypair
    {
        public string key;
        public string value;
        public int compareResult;
        public string comparevalue;
    }

    public PropertyContainer pc_base;
    public PropertyContainer pc_fight;
    public PropertyContainer pc_element;
    public UIGrid pc_element_grid;
    public UIToggle elementToggle;


    /// <summary>
    /// Appends entries to each container without clearing it first. A null data adds nothing.
    /// </summary>
    public void UpdateProperty_Dynamic(PlayerAllInfo data)
    {
        if (data != null)
        {
            // The base, fight and element lists go to pc_base, pc_fight and pc_element in that
            // order.
            List<propertypair> list = FormatBaseProperty(data);
            foreach (var item in list)
            {
                pc_base.AddProperty(item.key, item.value);
            }
            list = FormatFightProperty(data);
            foreach (var item in list)
            {
                pc_fight.AddProperty(item.key, item.value);
            }
            list = FormatElementProperty(data);
            foreach (var item in list)
            {
                pc_element.AddProperty(item.key, item.value);
            }
        }
    }

    /// <summary>
    /// Eight entries, attack then resist, for light, ice, fire and thunder in turn.
    /// </summary>
    private List<propertypair> FormatElementProperty(PlayerAllInfo data)
    {
        List<propertypair> list = new List<propertypair>();

        propertypair p = new propertypair();
        p.key = OTManager.instance.GetOT("property_light_attack");
        p.value = data.light_attack.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_light_resist");
        p.value = data.light_resist.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_ice_attack");
        p.value = data.ice_attack.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_ice_resist");
        p.value = data.ice_resist.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_fire_attack");
        p.value = data.fire_attack.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_fire_resist");
        p.value = data.fire_resist.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_thunder_attack");
        p.value = data.thunder_attack.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_thunder_resist");
        p.value = data.thunder_resist.ToString();
        list.Add(p);

        return list;
    }

    /// <summary>
    /// Ten entries: hp limit, weapon damage, the career-specific attack, luck, armor, magic resist,
    /// critical, critical resist, hit and dodge.
    /// </summary>
    private List<propertypair> FormatBaseProperty(PlayerAllInfo data)
    {
        List<propertypair> list = new List<propertypair>();

        propertypair p = new propertypair();
        p.key = OTManager.instance.GetOT("property_hplim");
        p.value = data.hp_lim.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_weapon_Damage");
        // Weapon damage is shown as a range, for example 10~15.
        p.value = data.wuqi_min_damage + "~" + data.wuqi_max_damage;
        list.Add(p);

        p = new propertypair();
        // The attack row depends on career. Swordsman shows attack, while legend and destroyer
        // both show magic_attack under different labels. Any other career leaves key and value
        // unset, but the pair is still added.
        switch (data.career)
        {
            case (int)game_config.career.swordsman:
                p.key = OTManager.instance.GetOT("property_atk");
                p.value = data.attack.ToString();
                break;
            case (int)game_config.career.legend:
                p.key = OTManager.instance.GetOT("property_matk");
                p.value = data.magic_attack.ToString();
                break;
            case (int)game_config.career.destroyer:
                p.key = OTManager.instance.GetOT("property_tatk");
                p.value = data.magic_attack.ToString();
                break;
        }          
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_luckly_value");
        p.value = data.luckly_value.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_def");
        p.value = data.armor.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_mdef");
        p.value = data.magic_resist.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_critical");
        p.value = data.critical.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_critical_resist");
        p.value = data.critical_resist.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_hit");
        p.value = data.hit.ToString();
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_dodge");
        p.value = data.dodge.ToString();
        list.Add(p);

        return list;
    }

    private List<propertypair> FormatFightProperty(PlayerAllInfo data)
    {
        // Four percentage stats; a "%" is appended to the raw value, so 12 is shown as 12%.
        List<propertypair> list = new List<propertypair>();

        propertypair p = new propertypair();
        p.key = OTManager.instance.GetOT("property_deepen");
        p.value = data.deepen.ToString() + "%";
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_remission");
        p.value = data.remission.ToString() + "%";
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_element_deepen");
        p.value = data.element_deepen.ToString() + "%";
        list.Add(p);

        p = new propertypair();
        p.key = OTManager.instance.GetOT("property_element_remission");
        p.value = data.element_remission.ToString() + "%";
        list.Add(p);

        return list;
    }


    /// <summary>
    /// Both infos must be non-null or nothing is added; data is the displayed side and cdata the
    /// side it is compared against.
    /// </summary>
    public void UpdatePlayerProperty_compare(PlayerAllInfo data, PlayerAllInfo cdata)
    {
        if (data != null&&cdata !=null)
        {
            List<propertypair> list = FormatBaseProperty_Compare(data, cdata);
            foreach (var item in list)
            {
                pc_base.AddCompareProperty(item.key, item.value, item.compareResult, item.comparevalue);
            }
            list = FormatFightProperty_Compare(data, cdata);
            foreach (var item in list)
            {
                pc_fight.AddCompareProperty(item.key, item.value, item.compareResult, item.comparevalue);
            }
            list = FormatElementProperty_Compare(data, cdata);
            foreach (var item in list)
            {
                pc_element.AddCompareProperty(item.key, item.value, item.compareResult, item.comparevalue);
            }
        }
    }

    /// <summary>
    /// Same ten rows as FormatBaseProperty, but each row is compared against cdata.
    /// </summary>
    private List<propertypair> FormatBaseProperty_Compare(PlayerAllInfo data, PlayerAllInfo cdata)
    {
        List<propertypair> list = new List<propertypair>();

        list.Add(PropertypairFactoryCompare("property_hplim", data.hp_lim, cdata.hp_lim));
        // Weapon damage is compared by the integer mean of min and max: 10 and 15 give (25)/2 =
        // 12. The displayed value is overridden with the text "10-15", using a dash rather than
        // the tilde of the plain path.
        list.Add(PropertypairFactoryCompare("property_weapon_Damage", (data.wuqi_min_damage + data.wuqi_max_damage) / 2, (cdata.wuqi_min_damage + cdata.wuqi_max_damage) / 2, false, data.wuqi_min_damage + "-" + data.wuqi_max_damage));


        // Only swordsman counts as physical. Every other career, destroyer included, uses
        // magic_attack under the matk label.
        bool isPhysicsCare = data.career == (int)game_config.career.swordsman;
        // Each side chooses attack or magic_attack by its own career, so comparing a swordsman
        // against a legend sets attack against magic_attack.
        list.Add(PropertypairFactoryCompare(isPhysicsCare ? "property_atk" : "property_matk", isPhysicsCare ? data.attack : data.magic_attack, cdata.career == (int)game_config.career.swordsman ? cdata.attack : cdata.magic_attack));

        list.Add(PropertypairFactoryCompare("property_luckly_value", data.luckly_value, cdata.luckly_value));

        list.Add(PropertypairFactoryCompare("property_def", data.armor, cdata.armor));

        list.Add(PropertypairFactoryCompare("property_mdef", data.magic_resist, cdata.magic_resist));
  
        list.Add(PropertypairFactoryCompare("property_critical", data.critical, cdata.critical));

        list.Add(PropertypairFactoryCompare("property_critical_resist", data.critical_resist, cdata.critical_resist));

        list.Add(PropertypairFactoryCompare("property_hit", data.hit, cdata.hit));

        list.Add(PropertypairFactoryCompare("property_dodge", data.dodge, cdata.dodge));

        return list;
    }

    private List<propertypair> FormatFightProperty_Compare(PlayerAllInfo data, PlayerAllInfo cdata)
    {
        List<propertypair> list = new List<propertypair>();

        // isPercent true appends "%" only to the difference. The value keeps its plain number,
        // unlike the plain path's "12%".
        list.Add(PropertypairFactoryCompare("property_deepen", data.deepen, cdata.deepen,true));

        list.Add(PropertypairFactoryCompare("property_remission", data.remission, cdata.remission,true));

        list.Add(PropertypairFactoryCompare("property_element_deepen", data.element_deepen, cdata.element_deepen,true));

        list.Add(PropertypairFactoryCompare("property_element_remission", data.element_remission, cdata.element_remission,true));
  
        return list;
    }

    private List<propertypair> FormatElementProperty_Compare(PlayerAllInfo data, PlayerAllInfo cdata)
    {
        List<propertypair> list = new List<propertypair>();

        list.Add(PropertypairFactoryCompare("property_light_attack", data.light_attack, cdata.light_attack));

        list.Add(PropertypairFactoryCompare("property_light_resist", data.light_resist, cdata.light_resist));

        list.Add(PropertypairFactoryCompare("property_ice_attack", data.ice_attack, cdata.ice_attack));

        list.Add(PropertypairFactoryCompare("property_ice_resist", data.ice_resist, cdata.ice_resist));

        list.Add(PropertypairFactoryCompare("property_fire_attack", data.fire_attack, cdata.fire_attack));

        list.Add(PropertypairFactoryCompare("property_fire_resist", data.fire_resist, cdata.fire_resist));

        list.Add(PropertypairFactoryCompare("property_thunder_attack", data.thunder_attack, cdata.thunder_attack));

        list.Add(PropertypairFactoryCompare("property_thunder_resist", data.thunder_resist, cdata.thunder_resist));
      
        return list;
    }

    /// <summary>
    /// When attack is non-empty it replaces the displayed value while the comparison still uses the
    /// ints. For example, data 80 against cdata 100 gives value "80", compareResult 1 and
    /// comparevalue "20".
    /// </summary>
    private propertypair PropertypairFactoryCompare(string otKey, int data, int cdata,bool isPercent = false,string attack = "")
    {
        propertypair p = new propertypair();
        // Labels on this path come from OTManager.Get, not from instance.GetOT.
        p.key = OTManager.Get(otKey);
        if (!string.IsNullOrEmpty(attack))
        {
            p.value = attack;
        }
        else
        {
            p.value = data.ToString();
        }

        p.compareResult = CalCompareResult(data, cdata);
        // Only the size of the gap is kept; its direction lives in compareResult.
        p.comparevalue = Mathf.Abs(data - cdata).ToString();
        if (isPercent)
        {
            p.comparevalue += "%";
        }
        return p;
    }

    /// <summary>
    /// Returns -1 when self is larger, 1 when compare is larger and 0 when they are equal. For
    /// example, self 50 against compare 30 returns -1.
    /// </summary>
    private int CalCompareResult(int self,int compare)
    {
        if (self>compare)
        {
            return -1;
        }
        if (self < compare)
        {
            return 1;
        }
        return 0;  

    }

    /// <summary>
    /// Opens the rename panel.
    /// </summary>
    public void OnGaiMingBtnClick()
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Role/ChangeNamePanel");
    }
}
