/*
 * Guild upgrade and contribution view. It shows guild level, building value, the player's
 * contribution and per-level attribute values, and sends requests through the PureMVC facade to
 * GuildCommand. Enabling requests upgrade info. Start and every GET_GUILD_INFO_COMP event redraw
 * the labels from GuildManager, and a successful CONTRIBUTE_TO_GUILD_COMP writes the returned
 * donation total. The three contribution handlers differ only in the tier number sent as the
 * notification body.
 */
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class UpgradeGuildView : MonoBehaviour {
	
    enum PropertyType
    {
        None,
        hp_lim,
        mp_lim,
        min_attack,
        max_attack,
        min_magic_attack,
        max_magic_attack,
        min_taoist_attack,
        max_taoist_attack,
        min_def,
        max_def,
        min_magic_def,
        max_magic_def,
        _LastNotUse,
    }


    public UIImageButton btnUpgrade;
    public UIImageButton btnExchange;
    public UILabel txtRank;
    public UILabel txtBuildingCount;
    public UILabel txtMyContributeCount;
    public UILabel txtContributeLV1;
    public UILabel txtContributeLV2;
    public UILabel txtContributeLV3;

    /// <summary>
    /// Filled by index from the upgrade config's attributes, so it needs at least as many labels as
    /// the config has attributes.
    /// </summary>
    public System.Collections.Generic.List<UILabel> propertyLabel = new System.Collections.Generic.List<UILabel>();

    void Awake()
    {
        // Listeners are added in Awake and removed in OnDestroy.
        EventManager.instance.AddEventListener(EventManager.instance, "CONTRIBUTE_TO_GUILD_COMP", OnDonateComp);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", OnGetGuildInfoComp);
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "CONTRIBUTE_TO_GUILD_COMP", OnDonateComp);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", OnGetGuildInfoComp);
    }

    void OnGetGuildInfoComp(params object[] args)
    {
        RefleshInfo();
    }

    void OnDonateComp(params object[] args)
    {
        // A non-zero result leaves the label unchanged.
        NetProtocol.DonateCurrencyResp resp = args[0] as NetProtocol.DonateCurrencyResp;
        if(resp.result == 0)
        {
            // The total comes from the response itself, not from a fresh guild info read.
            txtMyContributeCount.text = resp.donate.ToString();
        }
    }

    void Start()
    {
        RefleshInfo();
    }

    void RefleshInfo()
    {
        // Without guild info nothing is drawn. Without an upgrade config, level and building value
        // still update, but the attribute labels keep their old text.
        if (ManagerTemplate<GuildManager>.instance.guildInfo == null)
        {
            return;
        }
        txtRank.text = ManagerTemplate<GuildManager>.instance.guildInfo.level.ToString();
        txtBuildingCount.text = ManagerTemplate<GuildManager>.instance.guildInfo.cur_build_value.ToString();
        Config.GuildUplv config = ManagerTemplate<GuildManager>.instance.GetGuildUpConfig();
        if (config == null)
        {
            return;
        }
        for (int i = 0; i < config.attributes.Count; i++)
        {
            propertyLabel[i].text = config.attributes[i].value.ToString();
        }
    }

    void OnGetInfoComp(params object[] args)
    {
        int level = ManagerTemplate<GuildManager>.instance.guildInfo.level;
    }

    void GetUpgradeInfo()
    {
        // PureMVC argument order is name, body, type; the request kind travels as the type, and no
        // body is sent.
        Facade.Instance.SendNotification(GuildCommand.NAME, null, "GET_GUILD_UPGRADE_INFO");
    }



    void OnEnable()
    {
        // OnEnable runs before Start on first activation, so the request goes out before the first
        // redraw from cached data.
        GetUpgradeInfo();
    }

    public void OnContribute1()
    {
        Facade.Instance.SendNotification(GuildCommand.NAME, 1, "CONTRIBUTE_TO_GUILD");
    }

    public void OnContribute2()
    {
        Facade.Instance.SendNotification(GuildCommand.NAME, 2, "CONTRIBUTE_TO_GUILD");
    }

    public void OnContribute3()
    {
        Facade.Instance.SendNotification(GuildCommand.NAME, 3, "CONTRIBUTE_TO_GUILD");
    }

    public void OnClickUpgrade()
    {
        Facade.Instance.SendNotification(GuildCommand.NAME, null, "UPGRADE_GUILD");
    }

}
