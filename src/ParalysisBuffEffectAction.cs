/*
 * Tints an avatar's body black while a buff lasts and sets it back to white when the effect ends.
 * The constructor applies the tint at once. Update ends the effect on a map change, a missing or
 * inactive avatar view, HP of zero or less, or the buff vanishing from the avatar's list.
 */
using UnityEngine;
using Config;
using PrireLin.Interfaces;
using PrireLin;
using NetProtocol;

public class ParalysisBuffEffectAction : ITickObject
{
    private MapAvatarData EffectAvatar;
    private PlayerBuffInfo BuffInfo;
    private GameObject EffectOBJ;
    private long lastMapID;
    private int index = 10;
    private string effectID = string.Empty;
    public ParalysisBuffEffectAction(MapAvatarData avatar, PlayerBuffInfo buffData = null)
    {
        EffectAvatar = avatar;
        BuffInfo = buffData;
        lastMapID = MapSceneManager.curMapID;
        CreateEffect();
    }

    private void CreateEffect()
    {
        if (EffectAvatar != null)
        {
            EffectAvatar.PlayerView.SetBodyColor(Color.black);
        }
    }
    private void RemoveBuffEffect()
    {
        if (EffectAvatar != null && EffectAvatar.PlayerView != null)
        {
            EffectAvatar.PlayerView.SetBodyColor(Color.white);
        }
    }

    public void Update()
    {
        if (lastMapID != MapSceneManager.curMapID)
        {
            DestoryEffect();
            return;
        }
        if (EffectAvatar == null)
        {
            DestoryEffect();
            return;
        }
        if (EffectAvatar.AvatarView == null || EffectAvatar.AvatarView.activeInHierarchy == false)
        {
            DestoryEffect();
            return;
        }
        // With no BuffInfo the buff check is skipped, so only the map, the view and the HP can end
        // the effect.
        if (BuffInfo != null && !EffectAvatar.PlayerVO.buffVO.hasBuff(BuffInfo.buffid))
        {
            DestoryEffect();
            return;
        }
        if (EffectAvatar.PlayerVO.curHP <= 0)
        {
            DestoryEffect();
            return;
        }

    }

    private void DestoryEffect()
    {
        // Unregistering first means this runs once. The body colour is then reset if the view
        // still exists.
        ZALMERIOBaseEngine.RemoveTickObject(this);
        RemoveBuffEffect();
    }

}
