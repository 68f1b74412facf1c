/*
 * Fills one ranking row. Ranks 1 to 3 show a sprite named "PH_TB_" plus the rank, and other ranks
 * show the rank as text; value and guild name are always set.
 */
using UnityEngine;

public class BangHuiRankInfoItem : MonoBehaviour
{

    public UILabel txtRank;
    public UILabel txtName;
    public UILabel txtValue;
    public UISprite top3Img;

    public void SetInfo(NetProtocol.GuildPkRank resp)
    {
        top3Img.gameObject.SetActive( resp.rank <=3 );
        txtRank.gameObject.SetActive(resp.rank > 3);

		top3Img.spriteName = "PH_TB_" + resp.rank.ToString();
        txtRank.text = resp.rank.ToString();
        txtValue.text = resp.value.ToString();
        txtName.text = resp.guild_name;
    }
}
