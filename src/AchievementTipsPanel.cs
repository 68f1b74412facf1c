/*
 * Shows a short-lived pop-up for one achievement with claim and go-to buttons. _Init wires both
 * buttons and starts a coroutine that hides the panel after LIFE_TIME seconds. Closing always
 * posts CHECK_AND_SHOW_ACHIEVEMENT_TIPS so another pending tip can be shown. UpdateContent fills
 * in the name, a shortened description and the icon from the achievement config.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementTipsPanel:Panel
{
    private UILabel _achievementNameLabel;
    private UILabel _achievementDescLabel;
    private UISprite _achievementIconImg;
    private UIButton _claimBtn;
    public UILabel achievementNameLabel
    {
        get
        {
            if(null == _achievementNameLabel)
            {
                _achievementNameLabel = UIUtil.GetChildByName<UILabel>(gameObject, "achievementNameLabel");
            }
            return _achievementNameLabel;
        }
    }
    public UILabel achievementDescLabel
    {
        get
        {
            if(null == _achievementDescLabel)
            {
                _achievementDescLabel = UIUtil.GetChildByName<UILabel>(gameObject, "achievementDescLabel");
            }
            return _achievementDescLabel;
        }
    }

    public UISprite achievementIconImg
    {
        get
        {
            if(null == _achievementIconImg)
            {
                _achievementIconImg = UIUtil.GetChildByName<UISprite>(gameObject, "achievementIconImg");
            }
            return _achievementIconImg;
        }
    }
    public UIButton claimBtn
    {
        get
        {
            if(null == _claimBtn)
            {
                _claimBtn = UIUtil.GetChildByName<UIButton>(gameObject, "claimBtn");
            }
            return _claimBtn;
        }
    }
    /// <summary>
    /// Seconds the tip stays up before it closes itself.
    /// </summary>
    public const float LIFE_TIME = 5f;
    private UIButton _gotoBtn;
    private int _achievementId = 0;

    public UIButton gotoBtn
    {
        get
        {
            if(null == _gotoBtn)
            {
                _gotoBtn = UIUtil.GetChildByName<UIButton>(gameObject, "gotoBtn");
            }
            return _gotoBtn;
        }
    }

    /// <summary>
    /// An unknown id leaves the previous content in place. A description longer than 12 characters
    /// is cut, so a 15-character text shows its first 12 plus "...". The icon is sized to its
    /// sprite and then scaled to 60%.
    /// </summary>
    public void UpdateContent(int achId)
    {
        _achievementId = achId;
        Config.CfgAchievement info = ManagerTemplate<AchievementManager>.instance.GetAchievementInfo(_achievementId);
        if(null == info)
        {
            return;
        }
        achievementNameLabel.text = info.name;
        if(info.desc.Length > 12)
        {
            achievementDescLabel.text = info.desc.Substring(0,12) + "...";
        }
        else{
            achievementDescLabel.text = info.desc;
        }
        achievementIconImg.spriteName = info.icon;
        achievementIconImg.MakePixelPerfect();
        achievementIconImg.transform.localScale = new Vector3(0.6f, 0.6f, 1);
    }

    protected override void _Init()
    {
        base._Init();
        Pool.GetComponent<UIEventListener>(claimBtn).onClick = _OnClickClaim;
        Pool.GetComponent<UIEventListener>(gotoBtn).onClick = _OnClickGotoBtn;
        _PrepareToKillSelf();
    }

    private void _PrepareToKillSelf()
    {
        StartCoroutine(_KillSelf());
    }

    /// <summary>
    /// Waits LIFE_TIME seconds, then closes and asks for the next tip.
    /// </summary>
    private IEnumerator _KillSelf()
    {
        yield return new WaitForSeconds(LIFE_TIME);
        _KillAndCheck();
    }

    private void _KillAndCheck()
    {
        _CloseSelf();
        _CheckOthers();
    }

    private void _CloseSelf()
    {
        gameObject.SetActive(false);
    }

    private void _CheckOthers()
    {
        Facade.Instance.SendNotification("CHECK_AND_SHOW_ACHIEVEMENT_TIPS");
    }

    /// <summary>
    /// Stops the timeout coroutine first so it cannot close and notify a second time, then sends
    /// the claim request and closes.
    /// </summary>
    private void _OnClickClaim(GameObject go)
    {
        StopAllCoroutines();
        ((Facade.Instance.RetrieveProxy(AchievementProxy.NAME)) as AchievementProxy).RequestClaimAchievementRewards(_achievementId);
        _KillAndCheck();
    }

    private void _OnClickGotoBtn(GameObject go)
    {
        // Opens the achievement panel with "3#id", which its _FunPanel reads as
        // MenuType.Achievement for this achievement.
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Achievement/AchievementPanel", true, "3#" + _achievementId);
    }
}
