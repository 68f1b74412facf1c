/*
 * Fills one guild row in the territory ranking with rank, name and damage, and highlights the name
 * in a brighter colour when isSelf is true.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;

public class GuildAreaItem : MonoBehaviour
{
    public UILabel index;
    public UILabel guildName;
    public UILabel damage;

    public void SetData(CampBattleGuildInfo info, bool isSelf)
    {
        this.index.text = info.rank.ToString();
        string color = "feffc2";
        if (isSelf == true)
        {
            color = "ffee2c";
        }
        this.guildName.text = "[" + color + "]" + info.name + "[-]";
        this.damage.text = info.damage.ToString();
    }
}
