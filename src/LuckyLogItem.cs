/*
 * Fills one log row and makes it visible. The player's name and the won item's config name become
 * link markup, and the time is formatted.
 */
using UnityEngine;
using NetProtocol;

public class LuckyLogItem : MonoBehaviour {

    public UILabel txtItem;
    public UILabel txtTime;

    void Start () {
	
	}
	
	void Update () {
	
	}

    internal void SetData(IdNameIndex idNameIndex)
    {
        Config.Goodscfg gcfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(idNameIndex.index);
        var color = InvGameItem.GetColor(gcfg);
        // Link targets take the form player_<id> and itemcfg_<index>. The player name is
        // underlined and tinted.
        txtItem.text = "[url=player_" + idNameIndex.id + "][u][fff600]" + idNameIndex.name + "[-][/u][/url] 获得   [url=itemcfg_" + idNameIndex.index + "][u]" + gcfg.goodsName + "[/u][/url]";
        txtTime.text = GetTime(idNameIndex.time);
        gameObject.SetActive(true);
    }

    private string GetTime(int time)
    {
        return ManagerTemplate<TimeManager>.instance.GetDateByFormat(time, "[yyyy年MM月dd日 HH:mm:ss]");
    }
}
