/*
 * Fills one row of the cross-server battle result ranking from a FightPlayerResult. The top three
 * ranks show the sprite "PH_TB_<rank>" in place of the number. For the player's own row, every
 * stat label is prefixed with a win or lose color, depending on whether the row's kingdom matches
 * the winner in the manager's stored fight result. VIP and card icons are handled by VipManager.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;


public class CrossPaiHang : MonoBehaviour
{
    public UISprite nExNum = null;
    public List<UILabel> nameList = new List<UILabel>();

    public UISprite[] nVipList = null;
    public UISprite nCard = null;
    public UIGrid nGrid = null; 

    public  void SetInfo(FightPlayerResult rank, bool isMe = false)
    {
        // Stays empty for other players' rows, so their labels keep the prefab's default color.
        string mColor = string.Empty;

        if (isMe)
        {
            if (rank.kingdom == ManagerTemplate<CrossServiceBattleManager>.instance.nCrossFightResultResp.winner)
            {
                mColor = ColorConst.colorString05;
            }
            else 
            {
                mColor = ColorConst.colorString07;
            }
        }

        // For example, rank 2 hides the number label and shows sprite "PH_TB_2", while rank 7
        // shows the text "7".
        nameList[0].gameObject.SetActive(rank.rank > 3);
        nExNum.gameObject.SetActive(rank.rank <= 3);
        nameList[0].text = rank.rank.ToString();


        if (rank.rank <= 3)
        {
            nExNum.spriteName = "PH_TB_" + rank.rank.ToString();
        }

        // Label slots are fixed by index: 0 rank, 1 honor, 2 h_stone, 3 name, 4 kills, 5 assists,
        // 6 result. The list must hold at least seven labels.
        nameList[1].text = mColor + rank.honor;

        // Server number and name are joined, so server 12 gives "S12.<name>".
        nameList[3].text = mColor + "S" + rank.server_no + "." + rank.name;
        nameList[2].text =  mColor +  rank.h_stone;
        nameList[4].text = mColor + rank.h_kill;
        nameList[5].text = mColor + rank.h_assist;

        if (rank.kingdom == ManagerTemplate<CrossServiceBattleManager>.instance.nCrossFightResultResp.winner)
        {
            nameList[6].text = ColorConst.colorString05 + "胜利: +";
        }
        else
        {
            nameList[6].text = ColorConst.colorString07 + "失败: +";
        }

        // Points go after the colored prefix, giving for example "胜利: +30" for a winning kingdom.
        nameList[6].text += rank.point;


        ManagerTemplate<VipManager>.instance.GetPlayerVipAndCardInfo(rank.vip, (byte)rank.card, nGrid, nVipList, nCard);
        nGrid.gameObject.SetActive(true);
    }

}
