/*
 * Loads the clothes animation that makes up a player's body. InitPart only acts when the player
 * has no clothes. In that case it loads either the fixed "s_0000" resource from the default path,
 * when IsHIddleAround is set and isMe says the player is someone else, or the newer clothes id for
 * the player's career and sex from the man or woman path. UpdatePart treats configID first as a
 * goods config, then as cross-server fashion data, and otherwise falls back to the newer clothes
 * id. It then builds the folder path from the fashion flag or the player's sex.
 */
using UnityEngine;
using Config;

/// <summary>
/// 衣服 身体 翅膀 武器 坐骑
/// </summary>

public class PlayerBodyPart : BasePart 
{
    /// <summary>
    /// Put in front of the default "0000" id and the newer clothes id, but not in front of ids read
    /// from goods or fashion data.
    /// </summary>
    private string animatiomprefix = "s_";

    public override void InitPart(PlayerVO data)
    {
        vo = data;
        if (!vo.HasClothes())
        {
            string aniname = string.Empty;
            if (ManagerTemplate<PlayerManager>.instance.IsHIddleAround && !ManagerTemplate<PlayerManager>.instance.isMe(vo))
            {
                aniname = animatiomprefix + "0000";              
                partAniFollow.UpdatePartView(aniname, ResConfig.HERO_ANI_DEFAULT_PATH, AnimationResData.AniType.clothes);
            }
            else
            {
                aniname = animatiomprefix + ManagerTemplate<ItemManager>.instance.getNewerClothesID(vo.career,vo.sex);
                partAniFollow.UpdatePartView(aniname,
                 vo.sex == (int)SearchSexType.Man ? ResConfig.HERO_MAN_ANI_PATH + aniname+"/" : ResConfig.HERO_WOMEN_ANI_PATH + aniname+"/"
                , AnimationResData.AniType.clothes);
            }
        }
    }
    public override void UpdatePart(long configID, long fashionID)
    {
        // The "0000" shortcut applies only when both ids are zero. Elsewhere in this method
        // fashionID is never read.
        if (configID == 0 && fashionID == 0 && ManagerTemplate<PlayerManager>.instance.IsHIddleAround && !ManagerTemplate<PlayerManager>.instance.isMe(vo))
        {
            partAniFollow.UpdatePartView(animatiomprefix + "0000", ResConfig.HERO_ANI_DEFAULT_PATH, AnimationResData.AniType.clothes);
            return;
        }
        Goodscfg good = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(configID);
        string sceneResId = string.Empty;
        bool isfashion=false;
        if (good != null)
        {
            sceneResId = good.sceneResId;
        }
        else
        {
            // The fashion lookup takes configID narrowed to int.
            FashionData fashionData = ManagerTemplate<CrossServiceBattleManager>.instance.GetFashionDataById((int)configID);
            if (fashionData != null)
            {
                isfashion = true;
                sceneResId = vo.sex == (int)SearchSexType.Man ? fashionData.manSceneResId : fashionData.womanSceneResId;
            }
            else
            {
                // The fallback id already carries the prefix, so it still ends up under the
                // sex-based path.
                sceneResId = animatiomprefix + ManagerTemplate<ItemManager>.instance.getNewerClothesID(vo.career,vo.sex);
            }
        }
        string path = string.Empty;
        if (isfashion)
        {
            path = ResConfig.FASHION_ANI_PATH + sceneResId+"/";
        }else {
        // For non-fashion clothes the base path depends on sex, and the id is added as a folder.
        // For example, sceneResId "s_12" for a man gives HERO_MAN_ANI_PATH + "s_12/".
        path=vo.sex == (int)SearchSexType.Man ?
      ResConfig.HERO_MAN_ANI_PATH + sceneResId+"/" : ResConfig.HERO_WOMEN_ANI_PATH + sceneResId+"/";
        
       }
        // The result is not used. Unlike the other parts, the body never hides itself on a failed
        // load.
        bool isEquip = partAniFollow.UpdatePartView(sceneResId, path, AnimationResData.AniType.clothes);
    }
}
