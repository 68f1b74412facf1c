/*
 * Renders one kill-boss progress row with three parts: the target text with progress substituted,
 * reward icons filtered to the local player's career and sex, and a claim button driven by the
 * response's a_state and p_state. Clicking claim while p_state is 1 disables the button and sends
 * a reward request with the config id cast to short.
 */
using Config;
using NetProtocol;
using System.Collections.Generic;
using UnityEngine;

public class BossActRewardItem : MonoBehaviour {
    public GameObject icopos;
    public UILabel nDesRewardtxt;
    public UIButton nGetRewardBt;
    public UISlider nSlider;
    public UILabel nProcesstxt;
    public UISprite nisOverSp;

    private KillBossActivityCfg _cfginfo;
    private MountActivityInfo _respinfo;

    private List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();

    void Start() {
        Pool.GetComponent<UIEventListener>(nGetRewardBt).onClick = GetRewardBt;
    }

    private void GetRewardBt(GameObject go) {
        // p_state 1 is the only value that sends a request. Disabling first blocks repeat clicks;
        // the button is re-enabled only when SetInfo runs again.
        if (_cfginfo != null && _respinfo.p_state == 1) {
            nGetRewardBt.isEnabled = false;
            ManagerTemplate<MountManager>.instance.GetRewardReq((short)_cfginfo.id);
        }
    }
    public void SetInfo(KillBossActivityCfg cfg, MountActivityInfo resp) {
        _cfginfo = cfg;
        _respinfo = resp;
        nDesRewardtxt.text = PrireLin.Managers.OTManager.instance.Format(cfg.targetDesc, new string[] { resp.progress.ToString() });
        int cfgindex = 0;
        //奖励
        for (int i = 0; i < cfg.reward.Count; i++) {
            Goodscfg cfggood = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.reward[i].type);
            // A reward gets a slot only if its goods config exists and matches the player's career
            // and sex, or uses the unlimited values. cfgindex counts only the shown rewards.
            if (cfggood != null && (cfggood.career == PlayerManager.me.career || cfggood.career == ConfigGroup.CAREER_UNLIMITED) && (cfggood.sex == PlayerManager.me.sex || cfggood.sex == ConfigGroup.SEX_UNLIMITED)) {
                CommonItemSlot ci = null;
                if (nRewardsGood.Count <= cfgindex) {
                    Vector3 pos = icopos.transform.localPosition;
                    // New slots are placed 120 units right of icopos per shown index; for example,
                    // the third shown reward sits at icopos.x + 240.
                    pos.x += cfgindex * 120;
                    ci = ManagerTemplate<UIManager>.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                    ci.gameObject.transform.localPosition = pos;
                    ci.gameObject.transform.localScale = icopos.transform.localScale;
                    nRewardsGood.Add(ci);
                } else {
                    ci = nRewardsGood[cfgindex];
                }
                nRewardsGood[cfgindex].UpdateSlotWithNum(cfg.reward[i].type, Vector3.zero, cfg.reward[i].num, nRewardsGood[cfgindex].txtItemName);
                nRewardsGood[cfgindex].border.gameObject.SetActive(true);
                nRewardsGood[cfgindex].gameObject.SetActive(true);
                cfgindex++;
            }
        }
        // Hides slots left over from an earlier call that showed more rewards.
        for (int i = cfgindex; i < nRewardsGood.Count; i++) {
            nRewardsGood[i].gameObject.SetActive(false);
        }
        //按钮状态 可领：true 默认：false
        string processCol = string.Empty;
        // The button is disabled for a_state 1 or 5 and for p_state 0 or 2; any other combination
        // enables it.
        if (_respinfo.a_state == 1 || _respinfo.a_state == 5 || _respinfo.p_state == 0 || _respinfo.p_state == 2) {
            nGetRewardBt.isEnabled = false;
        } else {
            nGetRewardBt.isEnabled = true;
            processCol = "[00ff00]";
        }
        // 按钮状态 已领取：true 未领取：false
        if (_respinfo.p_state == 2) {
            processCol = "[00ff00]";
            nisOverSp.gameObject.SetActive(true);
            nGetRewardBt.gameObject.SetActive(false);
        } else {
            nisOverSp.gameObject.SetActive(false);
            nGetRewardBt.gameObject.SetActive(true);
        }
    }
}
