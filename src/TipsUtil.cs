/*
 * Builds display strings for tips and chat from game snapshots using NGUI markup. This covers
 * [url=...] links whose ids join a prefix and fields with underscores, [u] underlines, six-digit
 * hex color tags and [-] to close a color. Item and scene text come from the item and map
 * managers' configs, with a fallback naming the missing id. GetTipsInfo fills numbered
 * placeholders in a message.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using NetProtocol;
using PrireLin.Managers;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TipsUtil
{
    public static string GetPlayerTips(PlayerSnapshot playerSnapshot)
    {
        return playerSnapshot.name;
	}

    public static string GetPlayerChat(PlayerSnapshot playerSnapshot)
    {
        return "[url=player_" + playerSnapshot.id + "][u][fff8ad]" + playerSnapshot.name + "[-][/u][/url]";
       }
    /// <summary>
    /// 物品tip
    /// </summary>
    /// <param name="itemSnapshot"></param>
    /// <returns></returns>
    public static string GetItemTips(ItemSnapshot itemSnapshot)
    {
        return GetItemText(itemSnapshot);
    }
    public static string GetItemChat(ItemSnapshot itemSnapshot)
    {
        return "[url=item_" + itemSnapshot.item_id + "_" + itemSnapshot.item_type_id + "]" + GetItemText(itemSnapshot) + "[/url]";
    }

    private static string GetItemText(ItemSnapshot itemSnapshot)
    {
        var item = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(itemSnapshot.item_type_id);
        if (item == null)
            return "没有物品[" + itemSnapshot.item_type_id + "]";
        string colorStr = item.goodsName;
        var pos = item.goodsName.IndexOf("[");
        // A name containing '[' is taken to start with an eight-character color tag such as
        // [ff0000], which is cut from the name along with [-] and reapplied outside the brackets.
        string color = pos != -1 ? item.goodsName.Substring(0, 8) : string.Empty;
        string result = null;
        if (pos != -1)
        {
            result = colorStr.Replace(color, string.Empty);
            result = result.Replace("[-]", string.Empty);
        }
        else
        {
            result = colorStr;
        }

        // For equipment named [ff0000]Sword[-] at strength 5 the result is [ff0000]【Sword+5】[-],
        // with (绑定) before the closing bracket when bound.
        result = color + "【" + result;
        switch (item.type)
        {
            case (int)GoodsType.EQUIPMENT:
            case (int)GoodsType.FASHION: 
                if (itemSnapshot.item_streng > 0)
                {
                    result += "+" + itemSnapshot.item_streng;
                }
                if (itemSnapshot.is_bind == ConfigGroup.GOOD_BIND_TYPE_BIND)
                {
                    result += "(绑定)";
                }
                break;
            default:
                break;
        }
        result += "】[-]";
        return result;
    }

    public static string GetSceneTips(int sceneID)
    {
        var sceneCfg = ManagerTemplate<MapSceneManager>.instance.getMapInfo(sceneID);
        if (sceneCfg == null)
            return "没有场景[" + sceneID + "]";
        return sceneCfg.sceneName;
     }

    public static string GetSceneChat(int sceneID)
    {
        return "[url=scene_" + sceneID + "][u][44fd6c]" + GetSceneTips(sceneID) + "[-][/u][/url]";
    }

    public static string GetAssistChat(SupportReqSnapshot supShot)
    {
        // The link carries the request id, scene and timeout.
        return "[url=assist_" + supShot.id + "_" + supShot.scene  + "_" + supShot.timeout + "][u][44fd6c]支援战斗[-][/u][/url]";
    }

    public static string GetTipsInfo(string msg, params string[] args)
    {        
        if (args.Length > 0)
        {
            // Each # followed by one digit becomes the argument at that digit minus one, so "#1
            // got #2" with A and B gives "A got B"; only one digit is read, so #12 becomes the
            // first argument followed by 2.
            return Regex.Replace(msg, "#\\d", (match) =>
            {
                int idx = int.Parse(match.Groups[0].Value.Substring(1));
                return args[idx - 1];
            });
        }
        else
        {
            // Without arguments the placeholders stay in the text.
            return msg;
        }
    }

    public static string GetUIViewTips(string msg, UiUrl urlList)
    {
        return "[url=ui_" + urlList.url + "_" + urlList.funcId + "][u][44fd6c]" + msg + "[-][/u][/url]";
    }

    public static string GetTeam2Tips(Team2Snapshot data)
    {
        TeamBossCfg tbCfg = ManagerTemplate<DungeonsManager>.instance.getTeamBossCfg(data.id);
        if (tbCfg != null)
        {
            return "[url=team2_" + data.id + "_" + data.team2_id + "_" + tbCfg.minLevel + "][u][44fd6c]立即加入[-][/u][/url]";
        }
        else
        {
            // No link is produced when the team boss config is missing.
            return string.Empty;
        }
    }
}  
