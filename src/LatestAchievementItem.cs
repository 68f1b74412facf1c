/*
 * Shows one recent achievement's icon and name. Awake caches both children, and the properties
 * fetch them again only if they are still unset.
 */
using Config;
using UnityEngine;

public class LatestAchievementItem : MonoBehaviour {

    private UISprite _icon;
    private UILabel _achievementName;

    public UISprite icon
    {
        get
        {
            if(null == _icon)
            {
                _icon = UIUtil.GetChildByName<UISprite>(gameObject, "icon");
            }
            return _icon;
        }
    }

    public UILabel achievementName
    {
        get
        {
            if (null == _achievementName)
            {
                _achievementName = UIUtil.GetChildByName<UILabel>(gameObject, "achievementName");
            }
            return _achievementName;
        }
    }

	void Awake()
    {
        _icon = UIUtil.GetChildByName<UISprite>(gameObject, "icon");
        _achievementName = UIUtil.GetChildByName<UILabel>(gameObject, "achievementName");
    }
    
    /// <summary>
    /// cfg must not be null, since its fields are read directly.
    /// </summary>
    public void SetData(CfgAchievement cfg)
    {
        icon.spriteName = cfg.icon;
        achievementName.text = cfg.name;
    }
}
