/*
 * Fills one ranking row with a guild's rank, its level value and its name.
 */
using UnityEngine;
using NetProtocol;

public class GuildRankActRankInfoItem : MonoBehaviour {
    public UILabel txtRank;    // 用于显示排名
    public UILabel txtName;    // 名字
    public UILabel txtValue;
    public UISprite top3Img;

    public void SetInfo(RankPlayerPower resp)
    {
        // Ranks 1 to 3 show a sprite named from the rank, such as "PH_TB_2", and hide the number;
        // higher ranks show the number instead.
        top3Img.gameObject.SetActive(resp.rank <= 3);
        txtRank.gameObject.SetActive(resp.rank > 3);
        top3Img.spriteName = "PH_TB_" + resp.rank.ToString();
        txtRank.text = resp.rank.ToString();
        txtValue.text = resp.level.ToString();
        txtName.text = resp.guild_name;
    }
}
