using UnityEngine;

using Config;
using NetProtocol;
using PrireLin.Managers;

public class ValueManager
{
    /// <summary>
    /// Maps a currency key to its display text; an unknown key, null included, comes back
    /// unchanged.
    /// </summary>
    public static string GetCurrencyTypeText(string currencyType)
    {
        switch (currencyType)
        {
            case "donate":
                return "帮贡";
            case "bind_gold":
                return "绑定钻石";
            case "coin":
                return "金币";
            case "gold":
                return "钻石";
        }
        return currencyType;
    }
}
