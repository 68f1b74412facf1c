/*
 * Shows one player's name, guild and model in a ranking slot. Null input shows a placeholder. The
 * local player is drawn in yellow with equipment from the local player data, and is redrawn on
 * every call. Anyone else is drawn in green from the snapshot's outlook properties, and only when
 * the object passed differs from the cached one.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;

public class CampWarPlayerShotView : MonoBehaviour
{
    public UILabel txtPlayerName;
    public UILabel txtPlayerGuildName;
    public RoleEquipView roleview;
    PlayerAllInfo myPlayerInfo;

    public void UpdatePlayerSnapshot(PlayerAllInfo playerinfo)
    {
        if (playerinfo == null)
        {
            txtPlayerName.text = "虚位以待";
            txtPlayerGuildName.text = string.Empty;
            return;
        }
        if (playerinfo.id == PlayerManager.me.id)
        {
            myPlayerInfo = playerinfo;
            if (myPlayerInfo != null)
            {
                if (txtPlayerName != null)
                {
                    txtPlayerName.text = "[ffff00]" + myPlayerInfo.nick_name + "[-]";
                }
                if (txtPlayerGuildName != null)
                {
                    txtPlayerGuildName.text = myPlayerInfo.guild_name;
                }
                if (roleview != null)
                {
                    // The local player's model comes from PlayerManager.PlayerVO, not from the
                    // snapshot that was passed in.
                    roleview.UpdateEquipView(PlayerManager.PlayerVO);
                }
            }
        }
        else
            if (myPlayerInfo != playerinfo)
            {
                myPlayerInfo = playerinfo;
                if (myPlayerInfo != null)
                {
                    if (txtPlayerName != null)
                    {
                        txtPlayerName.text = "[00ff00]" + myPlayerInfo.nick_name + "[-]";
                    }
                    if (txtPlayerGuildName != null)
                    {
                        txtPlayerGuildName.text = myPlayerInfo.guild_name;
                    }
                    if (roleview != null)
                    {
                        // The outlook array is copied into a List because UpdateRoleView takes a
                        // list.
                        List<OutlookPopertyList> outlookp = new List<OutlookPopertyList>(myPlayerInfo.outlook_property);
                        roleview.UpdateRoleView(outlookp, myPlayerInfo.career, myPlayerInfo.sex, string.Empty);
                    }
                }
            }
        
    }
}
