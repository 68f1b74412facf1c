using UnityEngine;
using NetProtocol;

/// <summary>
/// The currency row of the bag: coin, diamond and bound diamond of the player.
/// </summary>
public class MoneyInfo : MonoBehaviour
{
    public UILabel txtCoin;
    public UILabel txtGold;
    public UILabel txtBindGold;

    public void UpdateMoneyInfo(PlayerAllInfo playerdata)
    {
        if (playerdata == null) return;
        if (txtCoin != null) txtCoin.text = SimpleCalculator.FormatNum_Tenthousand(playerdata.coin, "f0");
        if (txtGold != null) txtGold.text = SimpleCalculator.FormatNum_Tenthousand(playerdata.gold, "f0");
        if (txtBindGold != null) txtBindGold.text = SimpleCalculator.FormatNum_Tenthousand(playerdata.bind_gold, "f0");
    }
}
