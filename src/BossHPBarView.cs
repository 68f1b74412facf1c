/*
 * Draws a boss health display split into stacked bars of EveryHpBarNum points each. It has a front
 * slider for the current bar, a trailing middle slider that eases after HP changes, a bar-count
 * label and a drop-ownership label. OnEnable seeds its state from the fight manager's selected
 * target and subscribes to hurt and owner events, and OnDisable unsubscribes them. BossGetHurt
 * only caches HP; the bar is redrawn when UpdateBossBar is called with the target's data.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;

public class BossHPBarView : MonoBehaviour
{
    public const string BOSS_HP_BAR = "BOSS_HP_BAR";

    public TargetInfoView InfoView;

    /// <summary>
    /// Fraction passed to Mathf.Lerp on each UpdateBossBar call, so the middle slider covers that
    /// share of the remaining gap per call; at 0.2, a slider at 0.8 heading to 0.5 moves to 0.74.
    /// </summary>
    public float missTime = 0.2f;

    [HideInInspector]
    public long bossId;
    private long lastBossId;
    private long monIndex;
    private int _currentHP;
    private long lastId;
    private int state;

    /// <summary>
    /// Last HP seen for the same target; it is set to int.MaxValue after a reset, so the next
    /// comparison reads as a drop.
    /// </summary>
    private int cachedCurHp = int.MaxValue;

    /// <summary>
    /// Shared by all instances and built on first use in bossChange.
    /// </summary>
    private static Dictionary<string, int> policyMap;

    void OnEnable()
    {
        var target = ManagerTemplate<FightManager>.instance.selectedTarget;
        if (target == null) return;
        var data = target.GetComponent<PlayerVO>();
        if (data == null) return;
        bossId = data.playerID;
        // Setting lastBossId equal to bossId means the UpdateBossBar call below does not run
        // bossChange.
        lastBossId = bossId;
        _currentHP = data.curHP;
        // The middle slider starts at the fill of the current bar: 2500 HP with 1000 per bar gives
        // 500 / 1000 = 0.5.
        InfoView.BossMidHealthSlider.value = (float)(_currentHP % data.EveryHpBarNum) / (float)data.EveryHpBarNum;
        UpdateBossBar(data);
        EventManager.instance.AddEventListener(BOSS_HP_BAR, "SKILL_HURT_EFFECT", BossGetHurt);
        EventManager.instance.AddEventListener(MonsterManager.instance, "EVENT_MONSTER_OWNER", OwnerChange);
        // Cleared after UpdateBossBar, so the ownership label stays empty until bossChange or an
        // owner event sets it.
        InfoView.txtDropoutPlayer.text = string.Empty;
    }

    void BossGetHurt(params object[] args)
    {
        var target = ManagerTemplate<FightManager>.instance.selectedTarget;
        if (target == null) return;
        var data = target.GetComponent<PlayerVO>();
        if (data == null) return;
        // Only caches the HP; the sliders change on the next UpdateBossBar call.
        _currentHP = data.curHP;
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(BOSS_HP_BAR, "SKILL_HURT_EFFECT", BossGetHurt);
        EventManager.instance.RemoveEventListener(MonsterManager.instance, "EVENT_MONSTER_OWNER", OwnerChange);
        bossId = 0;
    }

    /// <summary>
    /// Runs when UpdateBossBar sees a different boss id. It looks up the monster config by monIndex
    /// and maps its dropVest policy to a label. A missing config or policy, or a policy not in the
    /// map, leaves the label as it was.
    /// </summary>
    private void bossChange()
    {
        lastBossId = bossId;
        Config.MonData monData = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(monIndex);
        if (monData == null) return;
        var policy = monData.dropVest;
        if (policy == null) return;

        if (policyMap == null)
        {
            policyMap = new Dictionary<string, int>(3);
            policyMap.Add("all", 0);
            policyMap.Add("lasthit", 1);
            policyMap.Add("damage_3", 2);
        }

        int value;
        if (policyMap.TryGetValue(policy, out value))
        {
            switch (value)
            {
                case 0: InfoView.txtDropoutPlayer.text = "无归属"; break;
                case 1: InfoView.txtDropoutPlayer.text = "击杀者"; break;
                case 2: InfoView.txtDropoutPlayer.text = "伤害前三名"; break;
            }
        }
    }

    private void OwnerChange(params object[] args)
    {
        // args[0] must be a boxed long monster id and args[1] the owner name. The label is only
        // replaced for the boss on show and a non-empty name, and it overrides the policy text.
        long monId = (long)args[0];
        string name = args[1] as string;
        if (bossId == monId && name != null && name != string.Empty)
        {
            InfoView.txtDropoutPlayer.text = name;
        }
    }

    public void UpdateBossBar(PlayerVO data)
    {
        monIndex = data.ConfigID;
        bossId = data.playerID;
        // A new boss takes its HP straight from data instead of the value cached by BossGetHurt,
        // then refreshes the drop label.
        if (lastBossId != bossId)
        {
            _currentHP = data.curHP;
            bossChange();
        }

        int bossBarCount = 0;

        // At one bar or less no count is shown; otherwise 2500 HP at 1000 per bar shows X2.
        if (_currentHP <= data.EveryHpBarNum)
        {
            InfoView.bossHealthBarAmount.text = string.Empty;
        }
        else
        {
            bossBarCount = _currentHP / data.EveryHpBarNum;
            InfoView.bossHealthBarAmount.text = "X" + bossBarCount.ToString();
        }

        InfoView.bossName.text = ColorConst.colorString04 + data.nickName + "[-]";
        InfoView.bossLevel.text = "Lv" + data.level.ToString();

        var progress = InfoView.BossHealthBardSlider.foregroundWidget as UISprite;

        // Cycles five bar colours by count: 2 bars gives index 3, so the front sprite is
        // ZJ_boss_03jdt.
        var index = bossBarCount % 5 + 1;

        if (null != progress)
        {
            progress.spriteName = "ZJ_boss_0" + index + "jdt";
        }

        var progress2 = InfoView.BossHealthBardSlider.backgroundWidget as UISprite;

        if (_currentHP <= data.EveryHpBarNum)
        {
            progress2.gameObject.SetActive(false);
        }
        else
        {
            if (null != progress2)
            {
                // The background uses the previous colour in the cycle, wrapping 1 to 5, so the
                // bar beneath looks like the next one down.
                if (index - 1 <= 0)
                    index = 5;
                else
                    index--;
                progress2.spriteName = "ZJ_boss_0" + index + "jdt";
            }
            progress2.gameObject.SetActive(true);
        }

        // The fill of the top bar is the remainder divided by one bar's size.
        float val = (float)(_currentHP % data.EveryHpBarNum) / (float)data.EveryHpBarNum;

        InfoView.BossHealthBardSlider.value = val;

        // The first display snaps the middle slider and announces the boss id through
        // ANI_RES_LOAD_COMP.
        if (!InfoView.bossHealthBar.activeInHierarchy)
        {
            InfoView.BossMidHealthSlider.value = val;
            InfoView.bossHealthBar.SetActive(true);
            bossId = data.playerID;
            EventManager.instance.DispatchEvent(EventManager.instance, "ANI_RES_LOAD_COMP", data.playerID, false);
        }
        else
        {
            // Switching targets snaps instead of animating and resets the direction tracking.
            if (lastId != data.playerID)
            {
                InfoView.BossMidHealthSlider.value = val;
                lastId = data.playerID;
                cachedCurHp = int.MaxValue;
                state = 0;
            }
            else
            {
                float cur = InfoView.BossMidHealthSlider.value;

                // state keeps its last direction when HP is unchanged, so repeated calls keep
                // easing toward val.
                if (cachedCurHp < _currentHP) state = 1;
                else if (cachedCurHp > _currentHP) state = -1;

                cachedCurHp = _currentHP;

                if (state == 1)
                {
                    // Healing past a bar boundary leaves the remainder smaller than the slider, so
                    // restarting from 0 makes it fill up on the new bar; both sliders ease
                    // together.
                    if (cur > val)
                    {
                        cur = 0;
                    }
                    InfoView.BossMidHealthSlider.value = Mathf.Lerp(cur, val, missTime);
                    InfoView.BossHealthBardSlider.value = Mathf.Lerp(cur, val, missTime);
                }
                else if (state == -1)
                {
                    // Damage that crosses into the next bar makes the remainder larger, so
                    // starting from 1 drains from full. Only the middle slider eases, because the
                    // front one already shows val.
                    if (cur < val)
                    {
                        cur = 1;
                    }
                    InfoView.BossMidHealthSlider.value = Mathf.Lerp(cur, val, missTime);
                }
            }
        }
    }
}
