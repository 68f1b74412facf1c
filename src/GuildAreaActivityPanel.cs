/*
 * Entry panel for the manor activity. Close sends GUILD_SHOW_AREA_PANEL. Join opens the guild
 * panel with argument "5" only for players whose guild_id is above 0, and shows tip 231 otherwise.
 */
using PrireLin.Managers;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class GuildAreaActivityPanel : MonoBehaviour
{
    public UIButton BtnJoinAreaFight;
    public UIButton BtnClose;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(BtnJoinAreaFight).onClick = OnClickJoinAreaFight;
        Pool.GetComponent<UIEventListener>(BtnClose).onClick = OnClickClose;
    }

    void OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification("GUILD_SHOW_AREA_PANEL");
    }

    void OnClickJoinAreaFight(GameObject go)
    {
        if (PlayerManager.me.guild_id > 0)
        {
            Facade.Instance.SendNotification("GUILD_SHOW_PANEL", "5");
        }
        else
        {
            TipsManager.ShowTip(231);
        }
    }
}
