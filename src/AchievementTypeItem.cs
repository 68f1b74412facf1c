/*
 * Card for one achievement type on the overview, showing its icon, name and completion progress
 * for the current player's career. Child lookups are lazy properties, but Awake caches the active
 * node and hooks its button. A click opens the achievement panel on the type's first achievement.
 */
using Config;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class AchievementTypeItem:MonoBehaviour
{
    private GameObject _active;
    public GameObject active
    {
        get
        {
            if(null == _active)
            {
                _active = UIUtil.GetChildByName<Transform>(gameObject, "active").gameObject;
            }
            return _active;
        }
    }

    private GameObject _inactive;
    public GameObject inactive
    {
        get
        {
            if(null == _inactive)
            {
                _inactive = UIUtil.GetChildByName<Transform>(gameObject, "inactive").gameObject;
            }
            return _inactive;
        }
    }
    private UISprite _icon;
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
    private UILabel _typeName;
    public UILabel typeName
    {
        get
        {
            if(null == _typeName)
            {
                _typeName = UIUtil.GetChildByName<UILabel>(gameObject, "typeName");
            }
            return _typeName;
        }
    }
    private UIProgressBar _progressBar;
    public UIProgressBar progressBar
    {
        get
        {
            if(null == _progressBar)
            {
                _progressBar = UIUtil.GetChildByName<UIProgressBar>(gameObject, "progressBar");
            }
            return _progressBar;
        }
    }
    
    private UILabel _progressValue;
    public UILabel progressValue
    {
        get
        {
            if(null == _progressValue)
            {
                _progressValue = UIUtil.GetChildByName<UILabel>(gameObject, "progressValue");;
            }
            return _progressValue;
        }
    }
    private UIButton _btnSelf;
    private CfgAchievementTypeInfo _cfg;

    
    /// <summary>
    /// SetData must set _cfg before any click, because the click handler reads _cfg.type.
    /// </summary>
    void Awake()
    {
        _active = UIUtil.GetChildByName<Transform>(gameObject, "active").gameObject;
        _btnSelf = _active.GetComponent<UIButton>();
        Pool.GetComponent<UIEventListener>(_btnSelf).onClick = _OnClickSelf;
    }

    

    /// <summary>
    /// A null config switches the card to its inactive state and returns. Otherwise totalNum counts
    /// this type's achievements for the player's career, and the bar shows finished over total: 3
    /// of 12 gives 0.25 and "3/12".
    /// </summary>
    public void SetData(CfgAchievementTypeInfo typeInfo)
    {
        _cfg = typeInfo;
        if(null == typeInfo)
        {
            active.SetActive(false);
            inactive.SetActive(true);
            return;
        }
        active.SetActive(true);
        inactive.SetActive(false);
        icon.spriteName = typeInfo.icon;
        typeName.text = typeInfo.name;
        int totalNum = ManagerTemplate<AchievementManager>.instance.achievementTypeDict
            [typeInfo.type].FindAll(e => e.career == PlayerManager.me.career).Count;
        int finishNum = ManagerTemplate<AchievementManager>.instance.
            GetFinishedAchievementsNumByType(typeInfo.type);
        progressBar.value = (finishNum * 1f) / (totalNum * 1f);
        progressValue.text = finishNum.ToString() + "/"+totalNum;
    }

    /// <summary>
    /// A type with no achievements does nothing. Otherwise it builds "3#&lt;id&gt;" from the first
    /// entry in the type's unfiltered list, so the panel's _FunPanel opens the list section that
    /// contains that achievement.
    /// </summary>
    private void _OnClickSelf(GameObject go)
    {
        if(ManagerTemplate<AchievementManager>.instance.achievementTypeDict[_cfg.type].Count <= 0)
        {
            return;
        }

        var param = (int)(AchievementPanel.MenuType.Achievement) + "#" +
                    ManagerTemplate<AchievementManager>.instance.achievementTypeDict[_cfg.type][0].id;
        ManagerTemplate<UIManager>.instance.ShowUIPanel(@"UI/Prefab/Achievement/AchievementPanel", false, param);
    }
}
