/*
 * Keeps an avatar's invincibility state until the buff ends. Every 10th Update checks the map
 * captured at construction, the avatar, its view's activity, whether the buff is present and the
 * HP. The first failing check unregisters the object and sets the body alpha back to 1. This class
 * never lowers the alpha itself; it only restores it.
 */
using PrireLin;
using PrireLin.Interfaces;
using NetProtocol;
using UnityEngine;

public class InvincibleBuffEffectAction : ITickObject
{
    private MapAvatarData EffectAvatar;
    private PlayerBuffInfo BuffInfo;

    private GameObject EffectOBJ;
    private long lastMapID;

    private int index = 10;

    private string effectID = string.Empty;

    private int CountIndex;
    public InvincibleBuffEffectAction(MapAvatarData avatar, PlayerBuffInfo buffData = null)
    {
        EffectAvatar = avatar;
        BuffInfo = buffData;
        lastMapID = MapSceneManager.curMapID;
    }

    private void RemoveBuffEffect()
    {
        if (EffectAvatar != null && EffectAvatar.PlayerView != null)
        {
            EffectAvatar.PlayerView.setAlpha(1);
        }
    }

    public void Update()
    {
        ++CountIndex;
        // CountIndex starts at 0, so the first check happens on the 10th Update and then every 10
        // calls.
        if (CountIndex < 10)
        {
            return;
        }
        CountIndex = 0;

        if (lastMapID != MapSceneManager.curMapID)
        {
            DestoryEffect();
        }
        else if (EffectAvatar == null)
        {
            DestoryEffect();
        }
        else if (EffectAvatar.AvatarView == null || !EffectAvatar.AvatarView.activeInHierarchy)
        {
            DestoryEffect();
        }
        else if (!EffectAvatar.PlayerVO.buffVO.hasBuff(BuffInfo.buffid))
        {
            DestoryEffect();
        }
        else if (EffectAvatar.PlayerVO.curHP <= 0)
        {
            DestoryEffect();
        }
    }

    private void DestoryEffect()
    {
        // Alpha is restored after unregistering, so it is reset even when the avatar has died or
        // left the map.
        ZALMERIOBaseEngine.RemoveTickObject(this);
        RemoveBuffEffect();
    }
}
