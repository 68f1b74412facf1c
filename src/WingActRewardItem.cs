/*
 * Draws one wing activity reward row: progress text, claim button state, a claimed marker and a
 * row of reward item slots. SetInfo stores the config and server entry that the claim click later
 * reads, so it must run before the button is clicked. Reward slots are created on demand and
 * reused on later calls, and slots past the current count are hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using Config;

/// <summary>
/// Represents the wing act reward item.
/// </summary>
public class WingActRewardItem : MonoBehaviour
{
    public GameObject icopos;
    public UILabel nDesRewardtxt;
    public UIButton nGetRewardBt;
    public UISlider nSlider;
    public UILabel nProcesstxt;
    public UISprite nisOverSp;
    Config.FbRewardCfg _cfginfo;
    NetProtocol.MountActivityInfo _respinfo;
    List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();
    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(nGetRewardBt).onClick = GetRewardBt;
    }

    void GetRewardBt(GameObject go)
    {
        // The button is disabled at once so a repeated click cannot send a second claim; the
        // config id is narrowed to short for the request.
        if (_cfginfo != null && _respinfo.p_state == 1)
        {
            nGetRewardBt.isEnabled = false;
            ManagerTemplate<MountManager>.instance.GetWingActRewardReq((short)_cfginfo.id);
        }
    }

    public void SetInfo(Config.FbRewardCfg cfg, NetProtocol.MountActivityInfo resp)
    {
        _cfginfo = cfg;
        _respinfo = resp;
		//赋值
        nDesRewardtxt.text = OTManager.instance.Format(cfg.targetDesc, new string[]{resp.progress.ToString()});
        string colorheaad = string.Empty;
        // An expired or maxed activity, or a reward that is not reached or already claimed,
        // disables the button; every other case enables it.
        if (_respinfo.a_state == (int)MountManager.ACT_STATUS.EXPIRED ||
            _respinfo.a_state == (int)MountManager.ACT_STATUS.MAX ||
            _respinfo.p_state == (int)MountManager.PLAYER_REWARD_STATUS.NOT_ACT ||
            _respinfo.p_state == (int)MountManager.PLAYER_REWARD_STATUS.ALREADY_GET_AWARD)
        {
            nGetRewardBt.isEnabled = false;
        }
        else
        {
            nGetRewardBt.isEnabled = true;
            colorheaad = "[00ff00]";
        }

        // A claimed reward hides the button and shows the claimed marker; otherwise the marker is
        // hidden and the button shown.
        if (_respinfo.p_state == (int)MountManager.PLAYER_REWARD_STATUS.ALREADY_GET_AWARD)
        {
            nGetRewardBt.SetButtonLabel("已领取");
            colorheaad = "[00ff00]";
            nisOverSp.gameObject.SetActive(true);
            nGetRewardBt.gameObject.SetActive(false);
        }
        else
        {
            nisOverSp.gameObject.SetActive(false);
            nGetRewardBt.gameObject.SetActive(true);
        }

        //预处理显示内容
        int kkk = 0;

        // Only rewards whose goods config exists and whose career and sex match the player, or are
        // unlimited, get a slot; kkk counts the slots used so far.
        for (int i = 0; i < cfg.reward.Count; ++i)
        {
            Config.Goodscfg goodscfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.reward[i].type);
            if (goodscfg != null)
            {
                if (goodscfg.career == PlayerManager.me.career || goodscfg.career == ConfigGroup.CAREER_UNLIMITED)
                {
                    if (goodscfg.sex == PlayerManager.me.sex || goodscfg.sex == ConfigGroup.SEX_UNLIMITED)
                    {
                        CommonItemSlot slot = null;
                        // A missing slot is created from icopos and shifted 120 units right per
                        // index, so the third shown reward (kkk 2) sits at icopos x + 240.
                        if (nRewardsGood.Count <= kkk)
                        {
                            var newpos = icopos.transform.localPosition;
                            newpos.x += kkk * 120;

                            slot = ManagerTemplate<UIManager>.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);

                            slot.gameObject.transform.localPosition = newpos;
                            slot.gameObject.transform.localScale = icopos.transform.localScale;
                            nRewardsGood.Add(slot);
                        }
                        else
                        {
                            slot = nRewardsGood[kkk];
                        }
                        nRewardsGood[kkk].UpdateSlotWithNum(cfg.reward[i].type, Vector3.zero,
                            cfg.reward[i].num, nRewardsGood[kkk].txtItemName);
                        nRewardsGood[kkk].border.gameObject.SetActive(true);
                        
                        nRewardsGood[kkk].gameObject.SetActive(true);

                        ++kkk;
                    }
                }
            }
        }

        // Hides slots left from an earlier call that had more matches, e.g. 4 slots with 2 matches
        // hides slots 2 and 3.
        for (int j = kkk; j < nRewardsGood.Count; ++j)
        {
            nRewardsGood[j].gameObject.SetActive(false);
        }
    }
}
