/*
 * A row in the skill list that shows one skill's name, level, description, cooldown, target type,
 * use cost and rune (fuwen) slots, and grows to reveal an extra group while its toggle is on. Rows
 * keep each other in place through the shared "SKILL_ITEM_SELECT" event: a row that opens or
 * closes broadcasts its index, and rows below it move their local y by height_expend -
 * height_normal (202) so the list stays contiguous. SetInfo has to run before the player clicks,
 * because both click handlers read cachedGameSkill and the isLevelEnough/isCoinEnough flags it
 * fills in. Level-up and rune-wear clicks go out as PureMVC notifications to SkillCommand, and the
 * row at index 0 opens itself two frames after each enable.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Core;
using NetProtocol;
using PureMVC.Patterns;
using Config;
using System;

public class SkillItem : MonoBehaviour
{
    public UIToggle toggle;
    public UISprite bg_item;
    public BoxCollider boxcollider;
    public UISprite bg_choosed;

    public UILabel skillName;
    public UILabel skillLevel;
    public UILabel skillDesc;
    public UILabel needLevel;
    public UILabel cost;
    public UISprite skillIcon;
    public UISprite skillIcon_bg;
    public UIButton btnLevelUp;
    public GameObject hint;
    public GameObject extendGroup;
    public UILabel label_type;
    public UILabel label_cd;
    public UILabel label_magic;
    public UILabel label_levelUpEffect;
    public UILabel label_fuwenEffect;
    /// <summary>
    /// fuwen_icons, btn_fuwenEquip and fuwen_locks are read with the same index as
    /// mskillinfo.fuwen_info, so each needs at least as many entries as that array.
    /// </summary>
    public List<UISprite> fuwen_icons;
    public List<UIButton> btn_fuwenEquip;
    public List<UISprite> fuwen_locks;
    public UISprite fuwen_choosed;
    public GameObject fuwen_equipped;
    public UISprite fuwen_equippedIcon;


    /// <summary>
    /// Position of this row in SkillManager.UiShowskills. Row 0 is opened automatically on enable,
    /// and the last row drives the panel scroll reset in onToggleChange.
    /// </summary>
    [HideInInspector]
    public int index;
    /// <summary>
    /// True while this row sits shifted down by 202 because a row above it is open. Every shift
    /// down is paired with a shift back up that clears it, so the row never moves twice in one
    /// direction.
    /// </summary>
    bool isExpend = false;
    /// <summary>
    /// Background heights for the open and closed states. Their difference, 332 - 130 = 202, is how
    /// far rows below an open row move.
    /// </summary>
    int height_expend = 332;
    int height_normal = 130;
    /// <summary>
    /// Scratch vectors reused for every position change instead of allocating new ones.
    /// </summary>
    Vector3 tmpColliderSize = new Vector3();
    Vector3 tmpColliderCenter = new Vector3();
    Vector3 tmpLocalPosition = new Vector3();
    GameSkill cachedGameSkill;
    bool isCoinEnough;
    bool isLevelEnough;
    /// <summary>
    /// Stays false until the toggle first turns off, so the panel scroll reset in onToggleChange is
    /// skipped on that first close.
    /// </summary>
    bool forgetOneTime = false;
    /// <summary>
    /// Set from the player's function check in SetInfo. Rune clicks and icon colour and animation
    /// depend on it.
    /// </summary>
    bool isFuwenModuleOpend = false;
    private void Awake()
    {
        // Each rune icon gets a ping-pong scale tween here. SetInfo turns these tweens on only
        // when the rune module is open and no rune is worn.
        for (int i = 0; i < fuwen_icons.Count; i++)
        {
            var tweenScale = fuwen_icons[i].gameObject.AddComponent<TweenScale>();
            tweenScale.from = Vector3.one * 0.9f;
            tweenScale.to = Vector3.one;
            tweenScale.style = UITweener.Style.PingPong;
        }
    }
    void OnDestroy()
    {
        // Matches the registration in Start, so the shared EventManager stops calling a destroyed
        // row.
        EventManager.instance.RemoveEventListener(EventManager.instance, "SKILL_ITEM_SELECT", onSelectItemChanged);
    }
    void Start()
    {
        EventDelegate.Add(toggle.onChange, new EventDelegate.Callback(onToggleChange));
        EventManager.instance.AddEventListener(EventManager.instance, "SKILL_ITEM_SELECT", onSelectItemChanged);
        Pool.GetComponent<UIEventListener>(btnLevelUp).onClick = OnClickBtnLevelUp;
        btn_fuwenEquip.ForEach(btn =>
        {
            Pool.GetComponent<UIEventListener>(btn).onClick = OnClickBtnFuwenEquip;
        });
        // Allowing no option lets the toggle switch off, which is how an open row collapses.
        toggle.optionCanBeNone = true;
    }

    void OnClickBtnFuwenEquip(GameObject go)
    {
        // The clicked button's position selects the fuwen_info entry at the same position.
        int index = btn_fuwenEquip.FindIndex(btn => btn.gameObject == go);
        FuwenInfo fuwenInfo = cachedGameSkill.mskillinfo.fuwen_info[index];
        // A locked rune (level 0), or a closed rune module, only shows a tip and sends nothing.
        if (!isFuwenModuleOpend || fuwenInfo.level == 0)
        {
            TipsManager.ShowTip(2021);
            return;
        }
        // A request goes out only for a rune that is not worn (load 0). Clicking the worn rune
        // does nothing.
        if (fuwenInfo.load == 0)
        {
            var req = new WearFuwenReq();
            req.skill_id = cachedGameSkill.mskillinfo.skill_id;
            req.fuwen_id = fuwenInfo.id;
            var facade = PureMVC.Patterns.Facade.Instance;
            facade.SendNotification(SkillCommand.NAME, req, "Wear_Fuwen");
        }
    }

    void OnEnable()
    {
        // On re-enable, every row except row 0 is reset to closed: its extra group is hidden, any
        // downward shift is undone and its toggle is turned off.
        if (index != 0)
        {
            extendGroup.SetActive(false);
            if (isExpend)
            {
                tmpLocalPosition = transform.localPosition;
                tmpLocalPosition.y += height_expend - height_normal;
                transform.localPosition = tmpLocalPosition;
                isExpend = false;
            }

            if (toggle.value)
            {
                bg_item.height = height_normal;
                bg_choosed.gameObject.SetActive(false);
                toggle.value = false;
            }
        }
        // Start runs after the first OnEnable. Waiting two frames means every row enabled in the
        // same frame has registered for SKILL_ITEM_SELECT before row 0 opens and broadcasts.
        StartCoroutine(test());
    }
    IEnumerator test()
    {
        yield return null;
        yield return null;
        if (gameObject != null && index == 0)
        {
            toggle.value = true;
            onToggleChange();
        }
    }

    /// <summary>
    /// args[0] is the sender's index. args[1] is false when the sender opened and true when it
    /// closed, as dispatched from onToggleChange.
    /// </summary>
    void onSelectItemChanged(params object[] args)
    {
        int selectIndex = (int)args[0];
        bool selfChanged = (bool)args[1];
        if (!selfChanged)
        {
            // On an open, rows below the opener shift down once, and shifted rows at or above it
            // move back up. Example: with row 2 open, rows 3 and up are shifted. If row 4 opens,
            // rows 3 and 4 move back up and rows 5 and up stay down.
            if (selectIndex < index && !isExpend)
            {
                tmpLocalPosition = transform.localPosition;
                tmpLocalPosition.y -= height_expend - height_normal;
                transform.localPosition = tmpLocalPosition;
                isExpend = true;
            }
            else if (selectIndex >= index && isExpend)
            {
                tmpLocalPosition = transform.localPosition;
                tmpLocalPosition.y += height_expend - height_normal;
                transform.localPosition = tmpLocalPosition;
                isExpend = false;
            }
        }
        else
        {
            // On a close, every shifted row at or after the closer's index moves back up.
            if (selectIndex <= index && isExpend)
            {
                tmpLocalPosition = transform.localPosition;
                tmpLocalPosition.y += height_expend - height_normal;
                transform.localPosition = tmpLocalPosition;
                isExpend = false;
            }
        }
    }
    void onToggleChange()
    {
        if (toggle.value)
        {
            // Opening grows both backgrounds to 332, shows the extra group and tells the other
            // rows to make room.
            bg_item.height = height_expend;
            bg_choosed.height = height_expend;

            extendGroup.SetActive(true);
            EventManager.instance.DispatchEvent(EventManager.instance, "SKILL_ITEM_SELECT", index, false);
        }
        else
        {
            bg_item.height = height_normal;
            extendGroup.SetActive(false);
            // A closing row broadcasts only when it is not itself shifted down.
            if (!isExpend)
            {
                EventManager.instance.DispatchEvent(EventManager.instance, "SKILL_ITEM_SELECT", index, true);
            }

            // flag stays true only when no toggle in group 68 is on.
            bool flag = true;
            for (int i = 0; i < UIToggle.list.size; i++)
            {
                if (UIToggle.list[i].group == 68)
                {
                    if (UIToggle.list[i].value)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            // Only the last row resets the panel, and only when closing with no toggle in group 68
            // on, after its first close, and with at least 6 skills. Example: with 8 skills, the
            // panel y becomes 206 + 136 * 2 = 478 and clipOffset.y becomes -478.
            if (ManagerTemplate<SkillManager>.instance.UiShowskills.Count - 1 == index)
            {
                if (flag)
                {
                    if (forgetOneTime)
                    {
                        if (ManagerTemplate<SkillManager>.instance.UiShowskills.Count >= 6)
                        {
                            // The panel is looked up two parents above this row. A missing panel
                            // just skips the reset.
                            UIPanel panel = transform.parent.parent.GetComponent<UIPanel>();
                            if (null != panel)
                            {
                                panel.transform.localPosition = new Vector3(0, 206 + 136 * (ManagerTemplate<SkillManager>.instance.UiShowskills.Count - 6), 0);
                                panel.clipOffset = new Vector2(0, -(206 + 136 * (ManagerTemplate<SkillManager>.instance.UiShowskills.Count - 6)));
                            }
                        }
                    }
                }
            }
            forgetOneTime = true;
        }
    }
    /// <summary>
    /// Both checks use the flags from the last SetInfo call. Neither flag is recomputed at click
    /// time.
    /// </summary>
    void OnClickBtnLevelUp(GameObject go)
    {
        // 升级条件1：角色等级
        if (!isLevelEnough)
        {
            TipsManager.ShowOTTip("skill_levelUp_less_lv");
            return;
        }
        // 升级条件2：角色金币
        if (!isCoinEnough)
        {
            TipsManager.ShowOTTip("skill_levelUp_less_coin");
            return;
        }
        UplvSkillReq req = new UplvSkillReq();
        req.skill_id = cachedGameSkill.mskillinfo.skill_id;
        var facade = PureMVC.Patterns.Facade.Instance;
        facade.SendNotification(SkillCommand.NAME, req, "SKILL_UP_LV");

        // The row is set back to open after the request is sent.
        toggle.value = true;
    }


    /// <summary>
    /// Fills every widget from gameSkill. A worn rune (fuwenCfg) adds to the description, sets the
    /// rune effect line and can change the target type. Any exception is logged and leaves the row
    /// partly filled.
    /// </summary>
    public void SetInfo(int index, GameSkill gameSkill)
    {
        try
        {
            this.index = index;

            cachedGameSkill = gameSkill;
            // Hidden first, and shown again only if the loop finds a worn rune.
            fuwen_choosed.gameObject.SetActive(false);
            btnLevelUp.gameObject.SetActive(true);
            FuwenCfg fuwenCfg = null;
            isFuwenModuleOpend = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)FunctionType.FUWEN);
            bool fuwenLoaded = false;
            int firstValidFuwenIndex = -1;
            // The loop records the worn rune (load 1) and the first unlocked rune (level != 0). If
            // more than one is worn, the last one found wins.
            for (int i = 0; i < cachedGameSkill.mskillinfo.fuwen_info.Length; i++)
            {
                fuwen_equipped.SetActive(false);
                var one = cachedGameSkill.mskillinfo.fuwen_info[i];
                FuwenCfg fuwenCfgTmp = ManagerTemplate<SkillManager>.instance.GetFuwenCfg(one.id, one.level);
                if (cachedGameSkill.mskillinfo.fuwen_info[i].load == 1)
                {
                    fuwenLoaded = true;
                    fuwenCfg = fuwenCfgTmp;
                    fuwen_choosed.gameObject.SetActive(true);
                    // The chosen marker moves under the worn slot and is scaled to 0.6.
                    fuwen_choosed.transform.parent = fuwen_locks[i].transform.parent;
                    fuwen_choosed.transform.localPosition = Vector3.zero;
                    fuwen_choosed.transform.localScale = Vector3.one * 0.6f;
                }
                if (cachedGameSkill.mskillinfo.fuwen_info[i].level != 0 && firstValidFuwenIndex == -1)
                {
                    firstValidFuwenIndex = i;
                }
                fuwen_locks[i].gameObject.SetActive(cachedGameSkill.mskillinfo.fuwen_info[i].level == 0);
                // A level-0 rune can have no config, so its icon comes from the level-1 config.
                fuwen_icons[i].spriteName = fuwenCfgTmp == null ? ManagerTemplate<SkillManager>.instance.GetFuwenCfg(one.id, 1).icon.ToString() : fuwenCfgTmp.icon.ToString();
                fuwen_icons[i].color = isFuwenModuleOpend && cachedGameSkill.mskillinfo.fuwen_info[i].level != 0 ? Color.white : Color.gray;
                fuwen_icons[i].MakePixelPerfect();
            }
            // When no rune is worn but one is unlocked, the server is asked to wear the first
            // unlocked rune. Example: levels [0, 2, 1] with none worn sends fuwen_info[1].id.
            if (!fuwenLoaded && firstValidFuwenIndex != -1)
            {
                var req = new WearFuwenReq();
                req.skill_id = cachedGameSkill.mskillinfo.skill_id;
                req.fuwen_id = cachedGameSkill.mskillinfo.fuwen_info[firstValidFuwenIndex].id;
                var facade = PureMVC.Patterns.Facade.Instance;
                facade.SendNotification(SkillCommand.NAME, req, "Wear_Fuwen");
            }


            for (int i = 0; i < cachedGameSkill.mskillinfo.fuwen_info.Length; i++)
            {
                // The pulsing tweens run only while the module is open and nothing is worn.
                var flag = isFuwenModuleOpend && null == fuwenCfg;
                fuwen_icons[i].GetComponent<TweenScale>().enabled = flag;
            }
            if (fuwenCfg != null)
            {
                fuwen_equipped.SetActive(true);
                fuwen_equippedIcon.spriteName = fuwenCfg.icon.ToString();
                // Config for the next rune level. Null means the worn rune is at max level.
                var fuwenCfgNT = ManagerTemplate<SkillManager>.instance.GetFuwenCfg(fuwenCfg.id, fuwenCfg.level + 1);
                label_fuwenEffect.text = fuwenCfgNT != null ? "[a3bed1]符文升级：" + StringFormat(fuwenCfgNT.descNext, fuwenCfgNT.descValue.ToArray()) : "[a3bed1]符文已达到最大等级";
            }
            else
            {
                fuwen_equipped.SetActive(false);
                label_fuwenEffect.text = string.Empty;
            }

            skillIcon.spriteName = cachedGameSkill.skillcfg.icon.ToString();
            skillIcon.color = Color.white;
            skillIcon_bg.color = Color.white;
            skillName.text = cachedGameSkill.skillcfg.name + "  Lv" + cachedGameSkill.skillcfg.level;
            string skillDescStr = "[a3bed1]" + StringFormat(cachedGameSkill.skillcfg.desc, cachedGameSkill.skillcfg.descValue.ToArray()) + "[-]";
            if (fuwenCfg != null)
            {
                skillDescStr = skillDescStr + "\n[a3bed1]" + StringFormat(fuwenCfg.desc, fuwenCfg.descValue.ToArray());
            }
            skillDesc.text = skillDescStr;


            // No next upgrade config means the skill is at max level, so cost and the level-up
            // button are hidden.
            if (cachedGameSkill.nextskillupcfg == null)
            {
                needLevel.text = string.Empty;
                cost.gameObject.SetActive(false);
                label_levelUpEffect.text = "[a3bed1]技能已达到最大等级";
                btnLevelUp.gameObject.SetActive(false);
            }
            else
            {
                string levelLimit = string.Empty;

                // Level and coin are compared with condition[0] and costCur[0]. The number is
                // coloured differently when met or not met, and the button is enabled only when
                // both are met.
                if (gameSkill.mskillinfo.status == 1) //升级技能
                {
                    if (PlayerManager.me.lv >= cachedGameSkill.nextskillupcfg.condition[0].value)
                    {
                        levelLimit = "[a3bed1]升级需求：[-][6bcfff]Lv" + cachedGameSkill.nextskillupcfg.condition[0].value;
                        isLevelEnough = true;
                    }
                    else
                    {
                        levelLimit = "[a3bed1]升级需求：[-][ff4848]Lv" + cachedGameSkill.nextskillupcfg.condition[0].value;
                        isLevelEnough = false;
                    }

                    cost.gameObject.SetActive(true);
                    if (PlayerManager.me.coin >= cachedGameSkill.nextskillupcfg.costCur[0].value)
                    {
                        cost.text = "[a3bed1]金币：[-][6bcfff]" + cachedGameSkill.nextskillupcfg.costCur[0].value;
                        isCoinEnough = true;
                    }
                    else
                    {
                        cost.text = "[a3bed1]金币：[-][ff4848]" + cachedGameSkill.nextskillupcfg.costCur[0].value;
                        isCoinEnough = false;
                    }

                    btnLevelUp.isEnabled = isLevelEnough && isCoinEnough;
                }
                else
                {
                    // A skill that is not active is greyed out and shows the activation level from
                    // skillupcfg, with the button disabled.
                    skillIcon.color = Color.gray;
                    skillIcon_bg.color = Color.gray;

                    // 未激活，需求条件文本
                    levelLimit = "[a3bed1]激活需求：[-][a3bed1]Lv" + cachedGameSkill.skillupcfg.condition[0].value;
                    cost.gameObject.SetActive(false);
                    btnLevelUp.isEnabled = false;
                }
                needLevel.text = levelLimit;
                label_levelUpEffect.text = "[a3bed1]技能升级：" + StringFormat(cachedGameSkill.nextskillcfg.descNext, cachedGameSkill.nextskillcfg.descValue.ToArray());
            }

            // Guild modifiers for cooldown and cost are keyed by skill id.
            var isAgang = ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict.ContainsKey(cachedGameSkill.mskillinfo.skill_id);

            // Percent terms are in 1/10000 units. Example: cdTime 5000 ms, _cdPresent -1000 and
            // _cdValue 0.5 give 5 * 9000 / 10000 - 0.5 = 4 seconds. Without a modifier the
            // cooldown is cdTime / 1000.
            var cd = isAgang ? cachedGameSkill.skillcfg.cdTime / 1000f * (10000 + ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict[cachedGameSkill.mskillinfo.skill_id]._cdPresent) / 10000f -
                ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict[cachedGameSkill.mskillinfo.skill_id]._cdValue : cachedGameSkill.skillcfg.cdTime / 1000f;

            // With a modifier, the cost is useCost[0].value * (10000 + _angerPresent) / 10000 -
            // _angerValue, truncated to int. Example: 100, -2000 and 5 give 75. Otherwise it is 0,
            // and the base cost is filled in below.
            var costValue = isAgang ? (int)(cachedGameSkill.skillcfg.useCost[0].value * (10000 + ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict[cachedGameSkill.mskillinfo.skill_id]._angerPresent) / 10000f -
                ManagerTemplate<GuildManager>.instance.GuildSkillCDAnageDict[cachedGameSkill.mskillinfo.skill_id]._angerValue)
                : 0;

            label_cd.text = "冷却时间：" + cd + "秒";
            string tempStr = "单体";
            // A worn rune's range decides single or group targeting in place of the skill's own
            // range.
            if (fuwenCfg != null)
            {
                if (fuwenCfg.range != ConfigGroup.SKILL_RANGE_SINGLE)
                {
                    tempStr = "群体";
                }
            }
            else if (cachedGameSkill.skillcfg.range != ConfigGroup.SKILL_RANGE_SINGLE)
            {
                tempStr = "群体";
            }

            label_type.text = tempStr;
            string costStr = "无消耗";

            if (cachedGameSkill.skillcfg.useCost.Count > 0)
            {
                // A cost of 0, whether there is no modifier or the modified value came to 0, falls
                // back to the base cost.
                if (costValue == 0)
                    costValue = cachedGameSkill.skillcfg.useCost[0].value;


                costStr = PrireLin.Managers.OTManager.instance.GetOT(cachedGameSkill.skillcfg.useCost[0].playerAttr) + " : " + costValue + "点";
            }
            label_magic.text = costStr;

            // The hint is shown only when an upgrade exists and both the level and coin checks
            // passed.
            hint.SetActive(cachedGameSkill.nextskillupcfg != null && isLevelEnough && isCoinEnough);
        }
        catch (Exception e)
        {
            DaltaVo.LogError("SkillItem SetInfo Exception, Excepetion Detail : " + e.ToString());
        }
    }


    /// <summary>
    /// Replaces "#1", "#2", ... in order with the matching args. Example: "deal #1 to #2 targets"
    /// with [30, 3] gives "deal 30 to 3 targets".
    /// </summary>
    string StringFormat(string sourceStr, int[] args)
    {
        string target = sourceStr;
        for (int i = 0; i < args.Length; i++)
        {
            int arg = args[i];
            string str = "#" + (i + 1);
            target = target.Replace(str, arg.ToString());
        }
        return target;
    }
}
