/*
 * Fills one row of the guild dungeon ranking with rank, name and score, and wraps the name in an
 * NGUI colour tag that differs for the player's own row.
 */
using UnityEngine;
using NetProtocol;

public class GuildDungeonItem : MonoBehaviour {

    public UILabel index;
    public UILabel playerName;
    public UILabel damage;

    public void SetData(GuildDungeonRankRankPlayer info,bool isSelf = false)
    {
        index.text = info.rank.ToString();
        string name2 = "feffc2";
        if (isSelf)
            name2 = "ffee2c";
        // The [-] closes the colour tag so that nothing after the name is tinted.
        playerName.text = "["+ name2 + "]" + info.name + "[-]";
        damage.text = info.score.ToString();
    }

}
