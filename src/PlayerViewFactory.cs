/*
 * Static helpers that build the pieces of an avatar's on-map view. The header and body-part
 * methods attach a type-specific component to an object the caller supplies. The other methods
 * take named objects from Pool under a parent, then set name, scale and position, and return the
 * component callers work with. Player, Monster, NPC, Mount and SingleEscortCar are the handled
 * avatar types; any other type gets no component and null is returned.
 */
using UnityEngine;

public class PlayerViewFactory
{
    /// <summary>
    /// Adds the header component directly to the given object. Types outside the five handled ones
    /// return null and leave the object unchanged.
    /// </summary>
    public static IAvatarHeader CreateHeader(GameObject header, PlayerData.PlayerType type)
    {
        GameObject gameObject = null;
        IAvatarHeader avatarHeader = null;
        gameObject = header;
        if (type == PlayerData.PlayerType.Player)
        {
            avatarHeader = gameObject.AddComponent<PlayerHeader>();
        }
        else if (type == PlayerData.PlayerType.Monster)
        {
            avatarHeader = gameObject.AddComponent<MonsterHeader>();
        }
        else if (type == PlayerData.PlayerType.NPC)
        {
            avatarHeader = gameObject.AddComponent<NPCHeader>();
        }
        else if (type == PlayerData.PlayerType.Mount)
        {
            avatarHeader = gameObject.AddComponent<PetHeader>();
        }
        else if(type == PlayerData.PlayerType.SingleEscortCar)
        {
            avatarHeader = gameObject.AddComponent<EscortHeader>();
        }
        return avatarHeader;
    }

    /// <summary>
    /// Uses the same type mapping as CreateHeader. Mount maps to the Pet component here as well.
    /// </summary>
    public static IAvatarPart CreatBodyPart(GameObject body, PlayerData.PlayerType playerType)
    {
        IAvatarPart avatarBodyPart = null;
        if (playerType == PlayerData.PlayerType.Player)
        {
            avatarBodyPart = body.AddComponent<PlayerBodyPart>();
        }
        else if (playerType == PlayerData.PlayerType.Monster)
        {
            avatarBodyPart = body.AddComponent<MonsterBodyPart>();
        }
        else if (playerType == PlayerData.PlayerType.NPC)
        {
            avatarBodyPart = body.AddComponent<NPCBodyPart>();
        }
        else if (playerType == PlayerData.PlayerType.Mount)
        {
            avatarBodyPart = body.AddComponent<PetBodyPart>();
        }
        else if (playerType == PlayerData.PlayerType.SingleEscortCar)
        {
            avatarBodyPart = body.AddComponent<EscortBodyPart>();
        }
        return avatarBodyPart;
    }

    /// <summary>
    /// Weapon, wing and mount parts are named after their part enum. An unknown type logs an error
    /// and still takes a generic pooled object, so that object is scaled but null is returned.
    /// </summary>
    public static IAvatarPart CreateSubPart(PlayerData.OutlookProperty type, Transform parent)
    {
        IAvatarPart result = null;
        GameObject gameObject;
        if (type == PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON)
        {
            gameObject = Pool.Get(PlayerAniConifg.parts.WEAPON.ToString(), ResConfig.PLAYER_OTHER_PART, parent);
            gameObject.name = PlayerAniConifg.parts.WEAPON.ToString();
            result = gameObject.AddComponent<WeaponPart>();
            // The weapon alone is raised 0.2 units in world space after it is attached.
            gameObject.transform.position += new Vector3(0f, 0.2f, 0f);
        }
        else if(type == PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING)
        {
            gameObject = Pool.Get(PlayerAniConifg.parts.WING.ToString(), ResConfig.PLAYER_OTHER_PART, parent);
            gameObject.name = PlayerAniConifg.parts.WING.ToString();
            result = gameObject.AddComponent<WingPart>();
        }
        else if (type == PlayerData.OutlookProperty.OUTLOOK_PROPERTY_MOUNT)
        {
            gameObject = Pool.Get(PlayerAniConifg.parts.MOUNT.ToString(), ResConfig.PLAYER_OTHER_PART, parent);
            gameObject.name = PlayerAniConifg.parts.MOUNT.ToString();
            result = gameObject.AddComponent<MountPart>();
        }
        else
        {
            JZLog.LogError("error part type!!!!!!!", string.Empty);
            gameObject = Pool.Get(ResConfig.PLAYER_OTHER_PART, parent);
        }
        // The scale of 65 applies on every branch, including the error branch.
        gameObject.transform.localScale = new Vector3(65f, 65f, 1f);
        return result;
    }

    /// <summary>
    /// The label is reset to white and empty text, since it may come back from the pool with
    /// earlier values. It sits 12 units up at half scale.
    /// </summary>
    public static UILabel CreatePlayerName(Transform parent)
    {
        GameObject gameObject = Pool.Get("PlayerName", ResConfig.PLAYER_NAME, parent);
        gameObject.name = "PlayerName";
        UILabel component = gameObject.GetComponent<UILabel>();
        component.color = Color.white;
        component.text = string.Empty;
        gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        gameObject.transform.localPosition = new Vector3(0f, 12f, 1f);
        return component;
    }

    /// <summary>
    /// Placed at 21 units, above the player name at 12. Unlike the name, its colour is not reset.
    /// </summary>
    public static UILabel CreateGuildName(Transform parent)
    {
        GameObject gameObject = Pool.Get("GuildName", ResConfig.GUILD_NAME, parent);
        gameObject.name = "GuildName";
        gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        gameObject.transform.localPosition = new Vector3(0f, 21f, 1f);
        UILabel component = gameObject.GetComponent<UILabel>();
        component.text = string.Empty;
        return component;
    }

    /// <summary>
    /// Starts the bar at 0 and restores its foreground sprite, so a pooled bar does not keep an old
    /// value or sprite.
    /// </summary>
    public static UISlider CreatePlayerHPBar(Transform parent)
    {
        GameObject gameObject = Pool.Get("hpBar", ResConfig.HP_BAR, parent.transform);
        gameObject.name = "hpBar";
        gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        gameObject.transform.localPosition = new Vector3(-20f, 0f, 1f);
        UISlider component = gameObject.GetComponent<UISlider>();
        component.value = 0f;
        ReSetHPSlider(component);
        return component;
    }

    /// <summary>
    /// Shared by CreatePlayerHPBar and any caller that needs to put back the default bar sprite.
    /// </summary>
    public static void ReSetHPSlider(UISlider _slider)
    {
        _slider.foregroundWidget.GetComponent<UISprite>().spriteName = "ZJ_xiao_jdt1";
    }

    /// <summary>
    /// Reuses an existing label when one is given; otherwise it takes one from the pool. Unlike the
    /// sprite variant, it calls NGUITools.AddChild with the parent on every call, including for a
    /// reused label.
    /// </summary>
    public static UILabel CreatePlayerTitle(Transform parent, UILabel instant, string titleName)
    {
        GameObject gameObject;
        if (instant != null)
        {
            gameObject = instant.gameObject;
        }
        else
        {
            gameObject = Pool.Get("title", ResConfig.PLAYER_TITLE, parent);
        }
        NGUITools.AddChild(parent.gameObject, gameObject, false);
        gameObject.name = "title";
        UILabel component = gameObject.GetComponent<UILabel>();
        component.text = titleName;
        gameObject.transform.localScale = new Vector3(0.55f, 0.55f, 1f);
        return component;
    }


    /// <summary>
    /// Reuses the given sprite when present. MakePixelPerfect sizes the widget to the new sprite
    /// before the 0.55 scale is set.
    /// </summary>
    public static UISprite CreatePlayerTitle_Sprite(Transform parent, UISprite instant, string titleName)
    {
        GameObject gameObject;
        if (instant != null)
        {
            gameObject = instant.gameObject;
        }
        else
        {
            gameObject = Pool.Get("title_sprite", ResConfig.PLAYER_TITLE_Sprite, parent);
        }
        gameObject.name = "title_sprite";
        UISprite component = gameObject.GetComponent<UISprite>();
        component.spriteName = titleName;
        component.MakePixelPerfect();
        gameObject.transform.localScale = new Vector3(0.55f, 0.55f, 1);
        return component;
    }

    /// <summary>
    /// Full scale, placed 110 units up.
    /// </summary>
    public static UILabel CreatePKHonor(Transform parent)
    {
        GameObject gameObject = Pool.Get("PKHonor", ResConfig.PLAYER_PKHonore, parent);
        gameObject.name = "PKHonor";
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.transform.localPosition = new Vector3(0f, 110f, 1f);
        return gameObject.GetComponent<UILabel>();
    }

    /// <summary>
    /// Only names the pooled object; its scale and position are left as the pool returned them.
    /// </summary>
    public static MonsterHonorView CreateHonorMonsterInfo(Transform parent)
    {
        GameObject gameObject = Pool.Get("honorView", ResConfig.MONSTER_HONOR_VIEW, parent);
        gameObject.name = "honorView";
        return gameObject.GetComponent<MonsterHonorView>();
    }

    /// <summary>
    /// Uses the scale of 65 shared with sub-parts and the effect layer.
    /// </summary>
    public static tk2dSpriteAnimator CreateTargetEffect(Transform transform)
    {
        GameObject gameObject = Pool.Get("targetEffect", ResConfig.TARGET_EFFECT, transform);
        gameObject.name = "targetEffect";
        gameObject.transform.localScale = new Vector3(65f, 65f, 1f);
        return gameObject.GetComponent<tk2dSpriteAnimator>();
    }

    /// <summary>
    /// Returns the object itself rather than a component, so callers can parent effects under it.
    /// </summary>
    public static GameObject CreateUEffectLayer(Transform transform)
    {
        GameObject gameObject = Pool.Get("UEffectLayer", ResConfig.UEFFECT_LAYER, transform);
        gameObject.name = "UEffectLayer";
        gameObject.transform.localScale = new Vector3(65f, 65f, 1f);
        return gameObject;
    }

    /// <summary>
    /// Scale and position are left as the pool returned them.
    /// </summary>
    public static UISprite CreateFightMark(Transform transform)
    {
        GameObject gameObject = Pool.Get("FightMark", ResConfig.FIGHT_MARK, transform);
        gameObject.name = "FightMark";
        return gameObject.GetComponent<UISprite>();
    }

    /// <summary>
    /// The boss and strengthen effects share a scale of 50.
    /// </summary>
    public static tk2dSpriteAnimator CreateBossEffect(Transform transform)
    {
        GameObject gameObject = Pool.Get("BossEffect", ResConfig.BOSS_EFFECT, transform);
        gameObject.name = "BossEffect";
        gameObject.transform.localScale = new Vector3(50f, 50f, 1f);
        return gameObject.GetComponent<tk2dSpriteAnimator>();
    }

    public static tk2dSpriteAnimator CreateStrengthenEffect(Transform transform)
    {
        GameObject gameObject = Pool.Get("strengthenEffect", ResConfig.STRENGTHEN_EFFECT, transform);
        gameObject.name = "strengthenEffect";
        gameObject.transform.localScale = new Vector3(50f, 50f, 1f);
        return gameObject.GetComponent<tk2dSpriteAnimator>();
    }

    /// <summary>
    /// Scale and position are left as the pool returned them.
    /// </summary>
    public static UISprite CreateEscortLetter(Transform transform)
    {
        GameObject gameObject = Pool.Get("EscortLetter", ResConfig.ESCORT_LETTER, transform);
        gameObject.name = "EscortLetter";
        return gameObject.GetComponent<UISprite>();
    }
}
