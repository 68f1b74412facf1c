/*
 * Fills one ranking row with a player's rank, name and invested amount, and prefixes all three
 * labels with an NGUI color tag for ranks 1 to 3; Reset blanks the row so it can be reused.
 */
using UnityEngine;



public class GoldInvestRankInfoItem : MonoBehaviour
{
    public UILabel txtRank;

    public UILabel txtName;

    public UILabel txtCount;

    private string[] colorTemp = new string[]{"[fff839]","[f95cff]" , "[3fd0ff]"};

    public void SetInfo(NetProtocol.InvestRankPlayer info)
    {
        // Rank 2 takes colorTemp[1]; ranks above 3 get no tag and keep the label's own color.
        string color = info.rank > 3 ? string.Empty : colorTemp[info.rank - 1];
        txtRank.text = color + info.rank.ToString();
        txtName.text = color + info.name.ToString();
        txtCount.text = color + info.num.ToString();
    }
    public void Reset()
    {
        txtRank.text = string.Empty;

        txtName.text = string.Empty;

        txtCount.text = string.Empty;
    }
}
