/*
 * Shows chest-opening feedback for an avatar that holds a buff. The constructor attaches a pooled
 * chest mark above the avatar. If the avatar is the local player, it also opens the open-chest
 * panel, counting down to MapChestManager's CurFinishTime. Update runs its checks on every call,
 * with no counter: the map captured at construction, the avatar, its view's activity, whether the
 * buff is present and the HP. The first failing check unregisters the object, returns the mark to
 * the pool, and stops and closes the panel.
 */
using PrireLin;
using PrireLin.Interfaces;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class OpenChestBuffEffectAction : ITickObject
{
    private MapAvatarData EffectAvatar;
    private PlayerBuffInfo BuffInfo;
    private GameObject EffectOBJ;
    private long lastMapID;
    private GameObject OpenChestMarkView;
    private GameObject OpenChestView;
    private int index = 10;

    private string effectID = string.Empty;

    public OpenChestBuffEffectAction(MapAvatarData avatar, PlayerBuffInfo buffData = null)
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
            // The mark is a child of the PlayerView transform, so it moves with the avatar.
            OpenChestMarkView = Pool.Get(ResConfig.OPEN_CHEST_MARK, EffectAvatar.PlayerView.transform);
            OpenChestMarkView.transform.localScale = Vector3.one * 0.5f;
            if (EffectAvatar.PlayerView.IsRideShow)
            {
                // Half-scale mark, raised 100 units above a mounted avatar or 78 units otherwise.
                OpenChestMarkView.transform.localPosition += Vector3.up * 100;
            }
            else
            {
                OpenChestMarkView.transform.localPosition += Vector3.up * 78;
            }

            // Only the local player gets the countdown panel; other avatars show just the mark.
            if (ManagerTemplate<PlayerManager>.instance.isMe(EffectAvatar.PlayerVO))
            {
                ShowOpenChestView();
            }
        }
    }

    private void RemoveBuffEffect()
    {
        if (EffectAvatar != null && OpenChestMarkView != null)
        {
            Pool.Recycle(OpenChestMarkView);
        }
    }

    public void Update()
    {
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

    private void ShowOpenChestView()
    {
        OpenChestView = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Activity/OpenChestPanel");
        OpenChestView.GetComponent<OpenChestStateView>().StartCountTime(ManagerTemplate<MapChestManager>.instance.CurFinishTime);
    }

    private void RemoveOpenChestView()
    {
        if (OpenChestView != null)
        {
            OpenChestView.GetComponent<OpenChestStateView>().StopCountTime();
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Activity/OpenChestPanel");
        }
        // The reference is cleared in every case, so calling this again does not close the panel
        // twice.
        OpenChestView = null;
    }

    private void DestoryEffect()
    {
        // Unregistering comes first so no further Update runs during teardown.
        ZALMERIOBaseEngine.RemoveTickObject(this);
        RemoveBuffEffect();
        RemoveOpenChestView();
    }
}
