/*
 * On Awake, loads the body and weapon atlases from Resources under paths built from
 * GameConfig.playerViewCfg. It then shows the south-facing idle frame on both sprites and enlarges
 * the object 2.5 times in x and y.
 */
using UnityEngine;
public class RoleImageController : MonoBehaviour
{
    public UISprite body;
    public UISprite weapon;

    void Awake()
    {
        InitRoleImage();
    }

    void InitRoleImage()
    {
        /* magic stuff */
        string path = GameConfig.playerViewCfg + 2 + "/Body_Ani/magic_body";
        // The as cast yields null if the asset is missing or is not a UIAtlas.
        body.atlas = Resources.Load(path, typeof(UIAtlas)) as UIAtlas;
        body.spriteName = "DIR_SOUTH_ACT_IDEL_BODY_00";

        string wpath = GameConfig.playerViewCfg + 2 + "/Weapon_Ani/magic_weapon";
        weapon.atlas = Resources.Load(wpath, typeof(UIAtlas)) as UIAtlas;
        weapon.spriteName = "DIR_SOUTH_ACT_IDEL_WEAPON_00";

        gameObject.transform.localScale = new Vector3(2.5f, 2.5f, 1);
    }

    enum Looks
    {
        None,
        Warrior,
        Magic,
    }
}
