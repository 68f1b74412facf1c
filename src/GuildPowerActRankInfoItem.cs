/*
 * Fills one ranking row: ranks 1–3 show a sprite chosen by the rank and other ranks show the
 * number, together with the power value and the guild name.
 */
using NetProtocol;
using UnityEngine;

public class GuildPowerActRankInfoItem : MonoBehaviour
{
    public UILabel txtRank;
    public UILabel txtName;
    public UILabel txtValue;
    public UISprite top3Img;

    public void SetInfo(RankPlayerPower resp)
    {
        top3Img.gameObject.SetActive(resp.rank <= 3);
        txtRank.gameObject.SetActive(resp.rank > 3);
        top3Img.spriteName = "PH_TB_" + resp.rank.ToString();
        txtRank.text = resp.rank.ToString();
        txtValue.text = resp.power.ToString();
        txtName.text = resp.guild_name;
    }
}
