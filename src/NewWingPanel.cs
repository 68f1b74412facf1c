/*
 * Panel child for a wing display that caches its button label in Awake and does nothing on
 * refresh.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using NetProtocol;

public class NewWingPanel : NewActivityChild
{
    public UILabel desc;
    public UIButton btn;
    UILabel btnText;
    public UITexture wingPic;
    public UILabel wingName;
	TextureAssetLoader picLoader;
	/// <summary>
	/// Fetches or adds a TextureAssetLoader on wingPic's GameObject on every access.
	/// </summary>
	TextureAssetLoader PicAssetLoader { get { picLoader = wingPic.GetComponent<TextureAssetLoader>(); if (picLoader == null) { picLoader = wingPic.gameObject.AddComponent<TextureAssetLoader>(); } return picLoader; } }

    public int CurrentVipLv
    {
        get
        {
            // A vip value of 98 is reported as level 1; any other value is returned as an int
            // unchanged.
            if (PlayerManager.me.vip == 98)
            {
                return 1;
            }
            return (int)PlayerManager.me.vip;
        }
    }

    void Awake()
    {
        btnText = btn.GetComponentInChildren<UILabel>();
    }

    protected override void OnUpdatePanel()
    {
    }

}
