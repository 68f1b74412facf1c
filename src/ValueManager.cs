/*
 * Maps the four player currency type constants to display labels, and returns the given string
 * unchanged for any other type.
 */
using UnityEngine;

using Config;
using NetProtocol;
using PrireLin.Managers;

public class ValueManager
{
    public static string GetCurrencyTypeText(string currencyType)
    {
        switch (currencyType)
        {
            case ConfigGroup.PLAYER_CURRENCY_DONATE:
                return "帮贡";
            case ConfigGroup.PLAYER_CURRENCY_BIND_GOLD:
                return "绑定钻石";
            case ConfigGroup.PLAYER_CURRENCY_COIN:
                return "金币";
            case ConfigGroup.PLAYER_CURRENCY_GOLD:
                return "钻石";
        }
        // Unknown types fall through to here, so callers get the key itself.
        return currencyType;
    }
}
