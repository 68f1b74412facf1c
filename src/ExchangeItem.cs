/*
 * Declares the UI references for one exchange row, plus private slots for its config entry and
 * tips anchor.
 */
using UnityEngine;

public class ExchangeItem : MonoBehaviour
{
    public CommonItemSlot icon;
    public UILabel itemName;
    public UILabel costPoints;
    public UIButton exchangeBtn;

    private Config.LuckyExchange _data;

    private GameObject _tipsPlace;
}
