/*
 * Shows the boss for a given guild dungeon level, with its picture loaded from Resources, together
 * with the daily opening window of boss home 9. The time text starts with an NGUI colour tag:
 * green while that boss home is open, red otherwise. The times are formatted by
 * GuildHallPanel.GetTimeStr.
 */
using PrireLin.Managers;
using UnityEngine;
using Config;

public class GuildDungeonPanel : MonoBehaviour {
                        
    public UILabel nBossName ;
    public UILabel nPlayGameStr;
    public UILabel nPlayExStr;
    public UITexture nBossStr ;
    public UILabel nDungeonTimeLabe;

    public void init(int leve)
    {
        GuildDungeon guildDungeon = ManagerTemplate<GuildManager>.instance.GetGuildDungeon(leve);
        nBossName.text = guildDungeon.bossName;
        string icon = "UI/Texture/Login/" + guildDungeon.bossStr;
        // If no asset exists at that path, Resources.Load returns null and the texture slot is
        // cleared.
        Texture texture = Resources.Load(icon) as Texture;
        nBossStr.mainTexture = texture;

        //状态文字
        int beginTime = 0;
        int endTime = 0;
        ManagerTemplate<DungeonsManager>.instance.GetOpenBossHomeTime(9, out beginTime, out endTime);     //时间
        string stateStr = "[ff0000]";
        if (ManagerTemplate<DungeonsManager>.instance.IsOpenBossHome(9))
            stateStr = "[00ff00]";
        nDungeonTimeLabe.text = stateStr + "*每天" + GuildHallPanel.GetTimeStr(beginTime, true) + "-" + GuildHallPanel.GetTimeStr(endTime, true) + "开启";
    }
}
