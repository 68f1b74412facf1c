/*
 * Shows a looping buff animation over a map avatar and keeps it in step with that avatar for as
 * long as the object is ticked. A constructor resolves the buff config and its resource id. Update
 * waits out a short countdown, calls CreateEffect once, and then on each tick checks the map, the
 * avatar, the buff and the HP, calling DestoryEffect when any check fails. CreateEffect and
 * buffResCallBack both go through addBuff, which takes a pooled object under the avatar's effect
 * layer and places it by the config's show position. DestoryEffect unregisters from the tick
 * engine and the loader, recycles the object and releases the animation reference.
 */
using UnityEngine;
using Config;
using PrireLin;
using PrireLin.Interfaces;
using NetProtocol;

public class BuffEffectAtion : ITickObject
{
    private MapAvatarData EffectAvatar;
    private PlayerBuffInfo BuffInfo;
    private GameObject EffectOBJ;
    private long lastMapID;
    private bool isResReady;
    private tk2dSpriteAnimator skillAni;
    private Buffcfg buffCfg;
    /// <summary>
    /// Ticks left before CreateEffect runs: 10 here, 0 from the PlayerVO constructor, and -1 once
    /// creation has happened.
    /// </summary>
    private int index = 10;
    /// <summary>
    /// Resource id taken from the buff config. It names the pooled object and keys the loader
    /// calls, and it stays empty when no config is found.
    /// </summary>
    private string effectID = string.Empty;

    public BuffEffectAtion(MapAvatarData avatar, PlayerBuffInfo buffData)
    {
        EffectAvatar = avatar;
        BuffInfo = buffData;
        buffCfg = PlayerManager.instance.GetBuffCfg(buffData.buffcid);
        if (buffCfg != null)
        {
            effectID = buffCfg.resId;
        }
        // Remembering the map id lets Update tear the effect down as soon as the scene changes.
        lastMapID = MapSceneManager.curMapID;
        if (EffectAvatar != null)
        {
            EffectAvatar.PlayerView.UpdatePlayerName();
        }

    }

    public BuffEffectAtion(PlayerVO playervo, PlayerBuffInfo buffData)
    {
        buffCfg = PlayerManager.instance.GetBuffCfg(buffData.buffcid);
        if (buffCfg != null)
        {
            effectID = buffCfg.resId;
        }
        index = 0;
        // This constructor looks the avatar up itself, so EffectAvatar is null when the player is
        // not on the current map, and Update then destroys the effect on its first tick.
        EffectAvatar = MapSceneManager.instance.getAvatarData(playervo.playerID, playervo.type);
        this.BuffInfo = buffData;
        this.lastMapID = MapSceneManager.curMapID;
    }

    private void CreateEffect()
    {
        if (BuffInfo == null || PlayerManager.instance == null || EffectAvatar == null)
        {
            return;
        }
        // The effect is shown only when the hide-around option is off, or when the avatar is the
        // local player or the local player's pet.
        if (!PlayerManager.instance.IsHIddleAround || PlayerManager.instance.isMe(EffectAvatar.PlayerVO) || PetManager.instance.IsMyPet(EffectAvatar.PlayerVO))
        {
            if (buffCfg == null || buffCfg.buffShowPosition == ConfigGroup.BUFF_SHOW_POSITION_NONE)
            {
                return;
            }
            // buffResCallBack is handed to the loader here and is unregistered again in
            // DestoryEffect. When the animation is already available, it is built right away
            // below.
            tk2dSpriteAnimation animation = AniResManager.instance.GetAssetAnimation(effectID, AnimationResData.AniType.buff, buffResCallBack);
            if (animation != null)
            {
                addBuff();
                if (EffectOBJ != null)
                {
                    EffectOBJ.SetActive(true);
                    skillAni.Library = animation;
                    skillAni.DefaultClipId = 0;
                    skillAni.Play(skillAni.DefaultClip);
                    tk2dSprite buffSprite = EffectOBJ.GetComponent<tk2dSprite>();
                    if (null != buffSprite)
                    {
                        // A sorting order of -1 puts the buff sprite before others of the same
                        // sorting layer in draw order.
                        buffSprite.SortingOrder = -1;
                    }
                    isResReady = true;
                }
            }
        }
    }

    private void addBuff()
    {
        if (EffectAvatar.PlayerView != null)
        {
            GameObject effectLayer = EffectAvatar.PlayerView.UEffectLayer;
            // Any earlier object with the same name under this layer is recycled first, so
            // repeated builds of one buff do not stack copies.
            RemoveBuffEffect(effectLayer, effectID);
            EffectOBJ = Pool.Get(effectID, ResConfig.MAP_BODY_BUFF_EFFECT, effectLayer.transform);
            NGUITools.AddChild(effectLayer, EffectOBJ, false);

            EffectOBJ.transform.localScale = new Vector3(EffectAvatar.PlayerView.playerVO.BuffScale, EffectAvatar.PlayerView.playerVO.BuffScale, 0);

            // Naming the object after effectID is what lets RemoveBuffEffect find it later.
            EffectOBJ.name = effectID;
            skillAni = EffectOBJ.GetComponent<tk2dSpriteAnimator>();
            Vector3 targetPostion = Vector3.zero;
            switch (buffCfg.buffShowPosition)
            {
                case ConfigGroup.BUFF_SHOW_POSITION_HEAD://在头部
                    {
                        targetPostion = EffectAvatar.PlayerView.header.transform.position;
                        EffectOBJ.transform.position = new Vector3(targetPostion.x, targetPostion.y, EffectAvatar.PlayerView.body.transform.position.z);
                        // Head effects take the header's x and y but the body's z, then move up
                        // half a unit locally and draw at 1.5 times sprite scale.
                        EffectOBJ.transform.localPosition += new Vector3(0, 0.5f, 0);
                        skillAni.Sprite.scale = Vector3.one * 1.5f;
                        break;
                    }

                case ConfigGroup.BUFF_SHOW_POSITION_BODY://在中心
                    {
                        EffectOBJ.transform.position = EffectAvatar.PlayerView.body.transform.position;
                        break;
                    }
                case ConfigGroup.BUFF_SHOW_POSITION_BOTTOM:
                    {
                        EffectOBJ.transform.position = EffectAvatar.PlayerView.body.transform.position;
                        break;
                    }
            }
        }
        else
        {
            JZLog.LogError("==============Buffeffect action error EffectAvatar.PlayerView is null","");
        }
    }

    private void buffResCallBack()
    {
        if ((null != EffectOBJ) && (EffectOBJ.transform.parent != EffectAvatar.PlayerView.UEffectLayer))
        {
            return;
        }
        // Rebuilds the object, then attaches the animation only if the animator is not already
        // using it, so a late callback does not restart a clip that is already playing.
        addBuff();
        tk2dSpriteAnimation animation = AniResManager.instance.GetAssetAnimation(effectID, AnimationResData.AniType.buff, null, null);
        if (animation == null)
        {
            return;
        }
        if (skillAni != null && skillAni.Library != animation)
        {
            EffectOBJ.SetActive(true);
            skillAni.Library = animation;
            skillAni.DefaultClipId = 0;
            skillAni.Play(skillAni.DefaultClip);
            tk2dSprite buffSprite = EffectOBJ.GetComponent<tk2dSprite>();
            if (null != buffSprite)
            {
                buffSprite.SortingOrder = -1;
            }
            isResReady = true;
        }
    }

    private void RemoveBuffEffect(GameObject effectLayer, string ResID)
    {
        tk2dSpriteAnimator[] buffAnimators = effectLayer.GetComponentsInChildren<tk2dSpriteAnimator>();
        // Goes over every animator under the layer, last first, and returns to the pool each one
        // whose object name equals ResID.
        for (int i = buffAnimators.Length - 1; i >= 0; i--)
        {
            GameObject go = buffAnimators[i].gameObject;
            if (go.name == ResID)
            {
                Pool.Recycle(go);
            }
        }
    }

    public void Update()
    {
        // A resource id of "0" ends the effect on the next tick without building anything.
        if (effectID == "0")
        {
            DestoryEffect();
            return;
        }
        // Example: starting at 10, the first ten ticks only count down. The eleventh sets index to
        // -1 and calls CreateEffect, and the checks below run in that same tick.
        if (index > 0)
        {
            index--;
            return;
        }
        else if (index == 0)
        {
            index = -1;
            CreateEffect();
        }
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
        // The effect ends once the buff id is gone from the avatar's buff list or its HP drops to
        // zero or below.
        if (!EffectAvatar.PlayerVO.buffVO.hasBuff(BuffInfo.buffid))
        {
            DestoryEffect();
            return;
        }
        if (EffectAvatar.PlayerVO.curHP <= 0)
        {
            DestoryEffect();
            return;
        }
        if (EffectOBJ != null)
        {
            // While the avatar rides, the object is hidden. After dismounting it is shown again
            // only if it still sits under the effect layer and its animation was ready; otherwise
            // it is destroyed.
            if (EffectAvatar.PlayerView.isRiding() && EffectOBJ.activeInHierarchy == true)
            {
                EffectOBJ.SetActive(false);
            }
            else if (EffectAvatar.PlayerView.isRiding() == false && EffectOBJ != null && EffectOBJ.activeInHierarchy == false)
            {
                if (EffectOBJ.transform.parent == EffectAvatar.PlayerView.UEffectLayer.transform)
                {
                    if (isResReady)
                    {
                        EffectOBJ.SetActive(true);
                    }
                }
                else
                {
                    DestoryEffect();
                }
            }
        }
    }

    private void DestoryEffect()//销毁动画
    {
        // effectID is cleared only at the end, because the callback removal and the count release
        // both need the original id.
        AniResManager.instance.RemoveLoadCompCallBack(effectID, buffResCallBack);
        ZALMERIOBaseEngine.RemoveTickObject(this);
        if (EffectOBJ != null)
        {
            Pool.Recycle(EffectOBJ);
        }
        disposeResource();
        effectID = string.Empty;
        this.skillAni = null;
        this.isResReady = false;
    }

    private void disposeResource()
    {
        // Releases the loader's count for this resource id. DestoryEffect calls it before clearing
        // effectID.
        AniResManager.instance.reduceCount(effectID);
    }

}
