/*
 * Shows the stat bonuses granted at the guild's current level, and lets a member who is not the
 * leader leave the guild. Start wires the exit button, subscribes UpdateInfo to
 * GET_GUILD_INFO_COMP and fills the labels once, and OnDestroy removes that subscription.
 * UpdateInfo runs seven per-stat setters. Each setter writes one propertyLabel entry with an
 * integer that GetAttribute reads from the current guild level-up config.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GuildAddPropertyGroup : MonoBehaviour
{
    public UIButton BtnExit;
    
    /// <summary>
    /// Indexed by casting GuildAddition values to int, so the inspector order must match that enum,
    /// and the list needs an entry at every index the setters use.
    /// </summary>
    public List<UILabel> propertyLabel = new List<UILabel>();

    void Start()
    {
        Pool.GetComponent<UIEventListener>(BtnExit).onClick = OnClickExit;
        EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", UpdateInfo);
        UpdateInfo();
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", UpdateInfo);
    }

    void OnClickExit(GameObject go)
    {
        // A leader gets a tip instead of the EXIT_GUILD request to GuildCommand.
        if (ManagerTemplate<GuildManager>.instance.memberInfo.position != (int)Config.GuildPosition.Leader)
            Facade.Instance.SendNotification(GuildCommand.NAME, null, "EXIT_GUILD");
        else
            TipsManager.ShowOTTip("leader_exit_error");
    }

    void UpdateInfo(params object[] args)
    {
        UpdateHp();
        UpdateMp();
        UpdatePhysicsAttack();
        UpdateMagicAttack();
        UpdateDaoAttack();
        UpdatePhysicsDefense();
        UpdateMagicADefense();
    }

    void UpdateHp()
    {
        propertyLabel[(int)GuildAddition.HP].text = GetAttribute(Config.ConfigGroup.PLAYER_FIGHT_HP_LIM).ToString();
    }
    void UpdateMp()
    {
        propertyLabel[(int)GuildAddition.MP].text = GetAttribute(Config.ConfigGroup.PLAYER_FIGHT_MP_LIM).ToString();
    }
    void UpdatePhysicsAttack()
    {
        propertyLabel[(int)GuildAddition.PhysicsAttack].text = GetAttribute(Config.ConfigGroup.PLAYER_FIGHT_ATTACK).ToString();
    }
    void UpdateMagicAttack()
    {
        propertyLabel[(int)GuildAddition.MagicAttack].text = GetAttribute(Config.ConfigGroup.PLAYER_FIGHT_MAGIC_ATTACK).ToString();
    }
    void UpdateDaoAttack()
    {
        propertyLabel[(int)GuildAddition.DaoAction].text = GetAttribute(Config.ConfigGroup.PLAYER_FIGHT_MAGIC_ATTACK).ToString();
    }
    void UpdatePhysicsDefense()
    {
        propertyLabel[(int)GuildAddition.PhysicsDefense].text = GetAttribute(Config.ConfigGroup.PLAYER_FIGHT_ARMOR).ToString();
    }
    void UpdateMagicADefense()
    {
        propertyLabel[(int)GuildAddition.MagicDefense].text = GetAttribute(Config.ConfigGroup.PLAYER_FIGHT_MAGIC_RESIST).ToString();
    }

    int GetAttribute(string index)
    {
        Config.GuildUplv config = ManagerTemplate<GuildManager>.instance.GetGuildUpConfig();
        // With no level-up config available, every label shows 0.
        if (config == null)
            return 0;
        // Takes the first attribute whose key equals the given config group name.
        return config.attributes.Find(e => e.key == index).value;
    }


}
