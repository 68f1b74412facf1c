/*
 * Drives one day tile of the seven-day login reward. UpdateItem fills the tile from a config entry
 * and decides whether it looks claimable, locked or already claimed. Clicking the tile background
 * dispatches CLICK_SEVEN_LOGIN_DAY_ITEM on ActivityManager with the entry id. Awake must run
 * before UpdateItem, because it finds the child widgets and loads both background textures. The
 * select frame is hidden on every update and shown only through SetSelectStatus.
 */
using UnityEngine;
using PrireLin.Managers;

public class SevenDayLoginRewardItem : MonoBehaviour
{
    private UITexture _imgItemBg;
    private UITexture _imgReward;
    private UISprite _imgSelectFrame;
    private UISprite _imgBeenReward;
    private UILabel _txtConditionCanReward;
    private UILabel _txtConditionCantReward;
    private UILabel _txtReward;
    private UIButton _btnSelf;
    private Texture _canRewardBg;
    private Texture _cantRewardBg;
    [HideInInspector]
    public int Id;
    private Config.CfgLoginSeven _cfg;

    void Awake()
    {
        _imgSelectFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgSelectFrame", true);
        _imgBeenReward = UIUtil.GetChildByName<UISprite>(gameObject, "imgBeenReward", true);
        _imgReward = UIUtil.GetChildByName<UITexture>(gameObject, "imgReward", true);
        _imgItemBg = UIUtil.GetChildByName<UITexture>(gameObject, "imgItemBg", true);
        _txtConditionCanReward = UIUtil.GetChildByName<UILabel>(gameObject, "txtConditionCanReward", true);
        _txtConditionCantReward = UIUtil.GetChildByName<UILabel>(gameObject, "txtConditionCantReward", true);
        _txtReward = UIUtil.GetChildByName<UILabel>(gameObject, "txtReward", true);
        // The button is taken from the background child, so the tile background is the click
        // target.
        _btnSelf = UIUtil.GetChildByName<UIButton>(gameObject, "imgItemBg", true);
        _btnSelf.onClick.Add(new EventDelegate(OnClickSelf));
        _canRewardBg = Resources.Load<Texture>("UI/Texture/Activity/dk");
        _cantRewardBg = Resources.Load<Texture>("UI/Texture/Activity/dk1");
    }

    void OnClickSelf()
    {
        EventManager.instance.DispatchEvent(ManagerTemplate<ActivityManager>.instance, "CLICK_SEVEN_LOGIN_DAY_ITEM", new object[] { _cfg.id });
    }

    public void UpdateItem(Config.CfgLoginSeven itemCfg)
    {
        _imgReward.mainTexture = Resources.Load<Texture>("UI/Texture/Activity/" + itemCfg.resources);
        _imgReward.MakePixelPerfect();
        _cfg = itemCfg;
        Id = _cfg.id;
        _imgSelectFrame.gameObject.SetActive(false);

        bool received = ManagerTemplate<ActivityManager>.instance.GetLoginSevenReceiveState(itemCfg.id);
        // A claimed day gets the claimable background plus the claimed stamp; an unclaimed day is
        // decided by its limit condition.
        if (received)
        {
            SetMaskActive(false, true);
        }
        else
        {
            // Locked means the requirement is not met yet, e.g. a level limit of 30 with the
            // player at 25 gives 30 > 25 and a locked tile. A condition not listed here leaves the
            // mask as it was.
            switch (_cfg.limit.condition)
            {
                case Config.ConfigGroup.LOGIN_SEVEN_CONDITION_LEVEL:
                    SetMaskActive(_cfg.limit.value > PlayerManager.me.lv, false);
                    break;
                case Config.ConfigGroup.LOGIN_SEVEN_CONDITION_LOGIN_DAY:
                    SetMaskActive(ManagerTemplate<ActivityManager>.instance.LoginSevenResp.id < _cfg.limit.value, false);
                    break;
                case Config.ConfigGroup.LOGIN_SEVEN_CONDITION_LEVEL_REINCARNATION:
                    SetMaskActive(PlayerManager.me.inner_lv < _cfg.limit.value, false);
                    break;
            }
        }

        // Both labels get the same text; SetMaskActive decides which one is visible.
        _txtConditionCanReward.text = itemCfg.describe;
        _txtConditionCantReward.text = itemCfg.describe;

        // Only the first goods of the reward entry for the player's career is named, and every
        // early return leaves the previous reward text in place.
        Config.LoginSevenRewardGoodsCareer careerReward = itemCfg.rewards.Find(item => item.career == PlayerManager.me.career);
        if (careerReward == null)
        {
            return;
        }
        if (careerReward.goods.Count <= 0)
        {
            return;
        }
        Config.Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(careerReward.goods[0].goodsId);
        if (goodsCfg == null)
        {
            return;
        }
        _txtReward.text = goodsCfg.name;
    }

    public void SetSelectStatus(bool isSelect)
    {
        _imgSelectFrame.gameObject.SetActive(isSelect);
    }

    /// <summary>
    /// cantReward chooses the background texture and which condition label shows, while imgActive
    /// separately toggles the claimed stamp.
    /// </summary>
    public void SetMaskActive(bool cantReward, bool imgActive)
    {
        _imgItemBg.mainTexture = !cantReward ? _canRewardBg : _cantRewardBg;
        _txtConditionCantReward.gameObject.SetActive(cantReward);
        _txtConditionCanReward.gameObject.SetActive(!cantReward);
        _imgBeenReward.gameObject.SetActive(imgActive);
    }
}
