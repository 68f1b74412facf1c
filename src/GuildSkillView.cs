/*
 * Lists every guild skill as a GuildSkillUnit row in the order of GuildManager.guildSkillIds, with
 * a summary of the learnt bonuses below. Enabling the view subscribes to the learn response and to
 * player info updates, and then builds both parts. A learn response refreshes only the learnt
 * skill's row plus the summary. A player info update makes each row recompute from its stored
 * config. The summary lists flat bonuses first and percent bonuses after them; flat keys found in
 * _percentProperties are also shown with the percent format.
 */
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;
using Config;

public class GuildSkillView : MonoBehaviour
{
    public UIScrollView scrollView;

    public PhalanxBox skills;

    public UILabel emptyTips;

    public PhalanxBox properties;

    /// <summary>
    /// Keys of flat bonuses that are still shown as percentages; it is filled once in the
    /// constructor.
    /// </summary>
    private List<string> _percentProperties;

    public GuildSkillView()
    {
        List<string> list = new List<string>();
        list.Add(ConfigGroup.PLAYER_FIGHT_DEEPEN);
        list.Add(ConfigGroup.PLAYER_FIGHT_REMISSION);
        list.Add(ConfigGroup.PLAYER_FIGHT_ELEMENT_DEEPEN);
        list.Add(ConfigGroup.PLAYER_FIGHT_ELEMENT_REMISSION);
        this._percentProperties = list;
    }

    private void OnEnable()
    {
        this._AddListener();
        this.UpdateContent();
    }

    private void OnDisable()
    {
        this._RemoveListener();
    }

    private void _AddListener()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_LEARN_SKILL_RESPONSED", new EventListener(this._OnLearnSkillResp), false, false);
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", new EventListener(this._OnPlayerDonateUpdated), false, false);
    }

    private void _RemoveListener()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_LEARN_SKILL_RESPONSED", new EventListener(this._OnLearnSkillResp));
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", new EventListener(this._OnPlayerDonateUpdated));
    }

    private void _OnLearnSkillResp(params object[] args)
    {
        NetProtocol.GuildLearnSkillResp resp = args[0] as NetProtocol.GuildLearnSkillResp;
        // Only the learnt skill's row is redrawn, and the summary with it.
        this.UpdateContent(resp.id);
    }

    private void _OnPlayerDonateUpdated(params object[] args)
    {
        // Each row re-reads its learnt level and affordability from its stored config, so its
        // learn button and cost colour follow the new player data.
        for (int i = 0; i < this.skills.items.Count; i++)
        {
            this.skills.items[i].GetComponent<GuildSkillUnit>().UpdateContent();
        }
    }

    public void UpdateContent(int id)
    {
        // The row index equals the id's position in guildSkillIds, because _UpdateSkillList fills
        // rows in that order. An id missing from that list gives -1, and the lookup fails.
        int num = ManagerTemplate<GuildManager>.instance.guildSkillIds.FindIndex((int e) => e == id);
        this.skills.items[num].GetComponent<GuildSkillUnit>().UpdateContent(id);
        this._UpdateSkillProperties();
    }

    public void UpdateContent()
    {
        this._UpdateSkillList();
        this._UpdateSkillProperties();
    }

    private void _UpdateSkillList()
    {
        this.skills.Reset(ManagerTemplate<GuildManager>.instance.guildSkillIds.Count, 1, ManagerTemplate<GuildManager>.instance.guildSkillIds.Count);
        for (int i = 0; i < this.skills.items.Count; i++)
        {
            this.skills.items[i].GetComponent<GuildSkillUnit>().UpdateContent(ManagerTemplate<GuildManager>.instance.guildSkillIds[i]);
        }
    }

    private void _UpdateSkillProperties()
    {
        // The empty tip is used only when both bonus maps are empty; if either map has entries,
        // the list is shown.
        if (ManagerTemplate<GuildManager>.instance.guildSkillProopertiesMap.Count <= 0 && ManagerTemplate<GuildManager>.instance.guildSkillPerPropertiesMap.Count <= 0)
        {
            this.emptyTips.gameObject.SetActive(true);
            this.properties.gameObject.SetActive(false);
            return;
        }
        this.emptyTips.gameObject.SetActive(false);
        this.properties.gameObject.SetActive(true);
        // One row per key of both maps: flat bonuses first, then percent ones, with rowIndex running
        // across both loops.
        int rowCount = ManagerTemplate<GuildManager>.instance.guildSkillProopertiesMap.Count + ManagerTemplate<GuildManager>.instance.guildSkillPerPropertiesMap.Count;
        // For example, two flat keys and one percent key give three rows, and the percent key
        // lands in row 2.
        this.properties.Reset(rowCount, 1, rowCount);
        int rowIndex = 0;
        Dictionary<string, int>.KeyCollection.Enumerator propertyKeys = ManagerTemplate<GuildManager>.instance.guildSkillProopertiesMap.Keys.GetEnumerator();
        try
        {
            while (propertyKeys.MoveNext())
            {
                string propertyKey = propertyKeys.Current;
                // A flat value whose key is in _percentProperties is given the "#1%" format; other
                // flat values get no format and show as "+value".
                if (this._IsPercentProperty(propertyKey))
                {
                    this.properties.items[rowIndex].GetComponent<GuildSkillProperties>().UpdateContent(OTManager.instance.GetOT(propertyKey, new string[0]), ManagerTemplate<GuildManager>.instance.guildSkillProopertiesMap[propertyKey], "#1%");
                }
                else
                {
                    this.properties.items[rowIndex].GetComponent<GuildSkillProperties>().UpdateContent(OTManager.instance.GetOT(propertyKey, new string[0]), ManagerTemplate<GuildManager>.instance.guildSkillProopertiesMap[propertyKey], null);
                }
                rowIndex++;
            }
        }
        finally
        {
            // The enumerator is disposed in finally, as a foreach loop would do.
            propertyKeys.Dispose();
        }
        Dictionary<string, int>.KeyCollection.Enumerator perPropertyKeys = ManagerTemplate<GuildManager>.instance.guildSkillPerPropertiesMap.Keys.GetEnumerator();
        try
        {
            while (perPropertyKeys.MoveNext())
            {
                string perPropertyKey = perPropertyKeys.Current;
                // Every entry of the percent map uses the "#1%" format.
                this.properties.items[rowIndex].GetComponent<GuildSkillProperties>().UpdateContent(OTManager.instance.GetOT(perPropertyKey, new string[0]), ManagerTemplate<GuildManager>.instance.guildSkillPerPropertiesMap[perPropertyKey], "#1%");
                rowIndex++;
            }
        }
        finally
        {
            perPropertyKeys.Dispose();
        }
    }

    private bool _IsPercentProperty(string key)
    {
        // A linear scan with exact string equality over the short key list.
        return this._percentProperties.FindIndex((string e) => e == key) >= 0;
    }
}
