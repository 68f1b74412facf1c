/*
 * Drives an in-game action bar: skill buttons, the auto-attack toggle, friend blessing, mail, a
 * quick potion button and a rage (anger) meter. Start binds click handlers and starts a one-second
 * AutoUsePotion poll, while OnEnable and OnDisable add and remove the same event-manager listeners
 * in matching pairs. Potion state is spread over mCurrentPotionCfgID, the saved PotionID setting
 * and the isPotionCanUse gate, which OnClickbtnPotion closes and ReactivePotionUse reopens after
 * the item's cooldown. _OnUpdateAngleCD computes the meter fill and sets _isShowEffectFull, which
 * OnSkillCdOver later reads to decide whether to show the full-anger effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using System.Linq;
using System;
using Config;

public class ActionButtonGroup : MonoBehaviour
{
    /// <summary>
    /// 快捷按钮容器
    /// </summary>
    public UIButton btnAutoATK;
    public UISprite AutoATKIcon;
    public UIButton btnBlessing;
    public UIButton btnHonor;
    public UIButton btnPotion;
    public UISprite ImgPotion;
    public UIButton btnClosePotionStorage;
    public UIItemStorage PotionStorage;
    public GameObject potionStorage;
    /// <summary>
    /// Seconds the potion button has been held, counted up by PressTimeGrow and reset to 0 on
    /// release.
    /// </summary>
    float deltaTime;
    public List<UIButton> btnSkillList = new List<UIButton>();
    public List<UILabel> skillOpenLvList = new List<UILabel>();
    public List<UISprite> iconSkillList = new List<UISprite>();
    public UISprite spPotion;
    public UILabel txtPotionNum;
    public GameObject potionCDAni;
    private InvGameItem mCurrentPotion;
    /// <summary>
    /// Config id of the potion bound to the quick button; 0 means none is bound, and a click then
    /// opens the potion panel instead of using an item.
    /// </summary>
    private long mCurrentPotionCfgID;
    /// <summary>
    /// Cooldown overlay spawned under btnPotion; a new one is added only when this is null or has
    /// no TweenAniController.
    /// </summary>
    private GameObject cdAni;
    /// <summary>
    /// Set by _OnUpdateAngleCD when anger reaches the skill cost, read later by OnSkillCdOver.
    /// </summary>
    private bool _isShowEffectFull;
    /// <summary>
    /// 怒气进度显示
    /// </summary>
    public UISprite anger_cd;
    /// <summary>
    /// 怒气增加特效
    /// </summary>
    public GameObject angerEffectAdd;
    /// <summary>
    /// 怒气满后特效
    /// </summary>
    public GameObject angerEffectFull;
    public UISpriteAnimation spAniButton0;

    public UIButton btnStepWalk;
    /// <summary>
    /// Use gate: cleared when a potion is used, restored by ReactivePotionUse; while false,
    /// AutoUsePotion does nothing.
    /// </summary>
    private bool isPotionCanUse = true;

    public float farthestDistance = 12.0f;
    public GameObject ButtonEffectPanel;
    public GameObject ButtonEffect;

    public UIButton btnMail;
    List<long> hasChoose = new List<long>();

    void Awake()
    {
        // Each anger effect gets a render-queue adjuster set to 3020 so its particles draw at that
        // queue.
        angerEffectAdd.AddComponent<AdjuestParticleRenderQueueExtern>().renderQueue = 3020;
        angerEffectAdd.SetActive(false);
        angerEffectAdd.transform.localScale = Vector3.one;

        angerEffectFull.SetActive(false);
        angerEffectFull.AddComponent<AdjuestParticleRenderQueueExtern>().renderQueue = 3020;
        angerEffectFull.transform.localPosition = new Vector3(-24f, 30f);
    }

    void Start()
    {
        BindButtonFunc();
        // The potion sprite stays blank until a potion is chosen.
        spPotion.spriteName = string.Empty;
        spAniButton0.OnAniFinished = OnButton0AniFinsh;
        // Restores the last saved potion selection so the first click can use it.
        mCurrentPotionCfgID = SettingManager.instance.uisettingData.PotionID;
        Pool.GetComponent<UIEventListener>(btnStepWalk).onClick = OnClickbtnStepWalk;
        btnStepWalk.gameObject.SetActive(true);
        Pool.GetComponent<UIEventListener>(btnPotion).onClick = OnClickbtnPotion;

        Pool.GetComponent<UIEventListener>(btnClosePotionStorage).onClick = OnClickbtnClosePotionStorage;
        Pool.GetComponent<UIEventListener>(btnBlessing).onClick = OnClickbtnBlessing;

        Pool.GetComponent<UIEventListener>(btnMail).onClick = _OnClickBtnMail;

        // First call runs at once, then every second, so the potion count, icon and HP-protection
        // check stay current.
        InvokeRepeating("AutoUsePotion", 0, 1f);
    }
    void OnEnable()
    {
        // Refreshes potion and anger right away instead of waiting for the next poll or event.
        AutoUsePotion();
        // Yield hides the count label for one frame and shows it again on the next.
        base.StartCoroutine("Yield");
        // SKILL_CD_OVER is registered with SkillManager.instance as sender, the rest with
        // EventManager.instance; OnDisable must remove each with the same sender and handler.
        EventManager.instance.AddEventListener(EventManager.instance, "EAT_DRUG", onEatDrug);
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_ANGLE", _OnUpdateAngleCD);
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_BTN_MAIL_STATUS", ShowBtnMail);
        EventManager.instance.AddEventListener(SkillManager.instance, "SKILL_CD_OVER", OnSkillCdOver);
        EventManager.instance.AddEventListener(EventManager.instance, "PLAYER_USER_SKILL_SUCCESS", _OnUpdateAngleCD);

        _OnUpdateAngleCD();
    }

    IEnumerator Yield()
    {
        txtPotionNum.gameObject.SetActive(false);
        yield return null;
        // Unity's bool conversion is false if the label was destroyed during the skipped frame.
        if (txtPotionNum)
        {
            txtPotionNum.gameObject.SetActive(true);
        }
    }

    void OnDisable()
    {
        // Mirrors every registration in OnEnable, so no handler runs on a disabled bar.
        EventManager.instance.RemoveEventListener(EventManager.instance, "EAT_DRUG", onEatDrug);

        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_ANGLE", _OnUpdateAngleCD);

        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_BTN_MAIL_STATUS", ShowBtnMail);

        EventManager.instance.RemoveEventListener(SkillManager.instance, "SKILL_CD_OVER", OnSkillCdOver);

        EventManager.instance.RemoveEventListener(EventManager.instance, "PLAYER_USER_SKILL_SUCCESS", _OnUpdateAngleCD);
    }

    /// <summary>
    /// 点击一键祝福
    /// </summary>
    /// <param name="go"></param>
    void OnClickbtnBlessing(GameObject go)
    {
        SocialManager.instance.BlessingAllFriends();
        // The button stays hidden until UpdateBlessingCount shows it again with a new count.
        btnBlessing.gameObject.SetActive(false);
    }

    public void UpdateBlessingCount(int count)
    {
        if (!btnBlessing.gameObject.activeInHierarchy)
            btnBlessing.gameObject.SetActive(true);
        // The count becomes the label text, e.g. 3 gives "3".
        btnBlessing.SetButtonLabel(count + string.Empty, true);
    }

    void OnButton0AniFinsh()
    {
        spAniButton0.gameObject.SetActive(false);
    }

    void OnClickbtnStepWalk(GameObject go)
    {
        PlayButtonEffect();
        SelectTargetGuideHintHandle();
    }

    /// <summary>
    /// 处理选择目标提示
    /// </summary>
    private void SelectTargetGuideHintHandle()
    {
        // Two-step guide: hint id One advances to Two, Two ends the guide with 0, each dispatching
        // GUIDE_HINT_EVENT; any other id does nothing.
        if (SettingManager.instance.uisettingData.SelectTargetHintShowingId == TipsManager.GuideSelectTargetTipsIdOne)
        {     //当第一个和第二个一定会存在
            SettingManager.instance.uisettingData.SelectTargetHintShowingId = TipsManager.GuideSelectTargetTipsIdTwo;
            EventManager.instance.DispatchEvent(SettingManager.instance, "GUIDE_HINT_EVENT", TownUI.GuideType.SelectTarget);
        }
        else if (SettingManager.instance.uisettingData.SelectTargetHintShowingId == TipsManager.GuideSelectTargetTipsIdTwo)
        {
            SettingManager.instance.uisettingData.SelectTargetHintShowingId = 0;
            EventManager.instance.DispatchEvent(SettingManager.instance, "GUIDE_HINT_EVENT", TownUI.GuideType.SelectTarget);
        }
    }

    /// <summary>
    /// 锁定目标
    /// </summary>
    public void PlayButtonEffect()
    {             
        // Locks onto the target FindTarget(true) returns, or clears the current target when none
        // is found.
        GameObject go = FightManager.instance.FindTarget(true);
        if (go != null)
            FightManager.instance.SetSelectedAvatar(go.GetComponent<PlayerVO>());
        else
            FightManager.instance.cleanCurTarget();
    }

    void OnClickbtnClosePotionStorage(GameObject go)
    {
        potionStorage.SetActive(false);
    }

    void onEatDrug(params object[] args)
    {
        // Uses a potion first, then starts a cooldown overlay for the bound potion, falling back
        // to the saved PotionID when no potion is bound.
        OnClickbtnPotion(null);

        long cfgID = mCurrentPotionCfgID;
        if(mCurrentPotionCfgID == 0)
            cfgID = SettingManager.instance.uisettingData.PotionID;
        Config.Goodscfg goodsCfg = ItemManager.instance.GetGoodsCfg(cfgID);
        if (goodsCfg != null)
        {
            if (this.cdAni == null || cdAni.GetComponent<TweenAniController>() == null)
            {
                // Config cooldown is in milliseconds, e.g. 5000 gives 5 seconds.
                float cd = goodsCfg.cd / 1000f;    //CD时间
                cdAni = NGUITools.AddChild(this.btnPotion.gameObject, potionCDAni, true);

                SimplCDAniController Controller = cdAni.GetComponent<SimplCDAniController>();
                Controller.CDTime = cd;
            }
        }
    }

    /// <summary>
    /// 使用药物 
    /// </summary>
    /// <param name="go"></param>
    void OnClickbtnPotion(GameObject go)
    {
        // A dead player (hp 0) cannot use or open potions.
        if (PlayerManager.me.hp == 0)
        {
            return;
        }
        // Fetched before branching: more than one entry disables the button during cooldown, and
        // zero entries let a real click open the panel even while the gate is closed.
        List<InvGameItem> crossPotion = ItemManager.instance.SpecifyItem(mCurrentPotionCfgID);
        if (mCurrentPotionCfgID != 0)
        {
            //普通药水
            if (isPotionCanUse)
            {

                float cd = 0.0f;
                List<InvGameItem> list = ItemManager.instance.SpecifyItem(mCurrentPotionCfgID);
                
                if (list.Count > 0)
                {
                    //满血时原地不动
                    if (list[0].mitemcfg.type == 3 && PlayerManager.me.hp == PlayerManager.me.hp_lim)
                    {
                        TipsManager.ShowTip(3241);
                        return;
                    }
                    // Consumes one unit from the first matching stack.
                    ItemManager.UseItem(list[0].miteminfo.id, 1);
                }
                else
                {
                    // Out of stock: clears the binding and lets AutoUsePotion pick the next
                    // eligible potion; the gate is still open at this point, so that call runs.
                    mCurrentPotionCfgID = 0;
                    spPotion.spriteName = string.Empty;
                    AutoUsePotion();
                }
                // Closed even when nothing was used; cd then stays 0 and ReactivePotionUse reopens
                // it at once.
                isPotionCanUse = false;
                if (crossPotion.Count > 1)
                {
                    btnPotion.isEnabled = false;
                }

                // Milliseconds to seconds, e.g. 2500 gives a 2.5-second delay before
                // ReactivePotionUse.
                if (list.Count > 0)
                    cd = list[0].mitemcfg.cd / 1000f;
                if (cd > 0)
                    Invoke("ReactivePotionUse", cd);
                else
                    ReactivePotionUse();
            }

        }
        else
        {
            if (ManagerTemplate<PlayerManager>.instance.isDeaded())
                return;

            //药品仓库
            if (isPotionCanUse || (go != null && crossPotion.Count ==0))
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/RoleComPanel", true, "23");
                ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Backpack/GetItemPanel", true);
            }
        }
    }

    void ReactivePotionUse()
    {
        // Reopens both the gate and the button disabled when more than one entry was found.
        isPotionCanUse = true;
        btnPotion.isEnabled = true;
    }

    /// <summary>
    /// Walks autoUseHpIds in table order, skipping ids with no config or a level or inner level
    /// above the player's, and binds the first one with stock whose item level fits the player.
    /// Arena scenes skip it, a null scene does not. With HP protection on, it uses a potion when hp
    /// &lt; hp_lim * LimitHPValue, e.g. 1000 * 0.3 means below 300.
    /// </summary>
    public void AutoUsePotion()
    {
        Config.SceneTemplate scene = MapSceneManager.instance.getCurMapInfo();
        if (isPotionCanUse)
        {
            if (scene == null || scene.sceneType != ConfigGroup.SCENE_TYPE_ARENA)
            {
                List<int> autoUseHpIds = new List<int>(ConfigDataManage.getInstance().DataConstantTbl.data[0].autoUseHpIds);
                List<InvGameItem> list = null;
                for (int i = 0; i < autoUseHpIds.Count; i++)
                {
                    Config.Goodscfg bottleLevelData = ItemManager.instance.GetGoodsCfg(autoUseHpIds[i]);
                    if (bottleLevelData == null)
                        continue;
                    if (PlayerManager.me.lv < bottleLevelData.level || PlayerManager.me.inner_lv < bottleLevelData.innerLevel)
                        continue;
                    list = ItemManager.instance.SpecifyItem(bottleLevelData.id);
                    if (list != null && list.Count > 0 && list[0].itemcfg.level <= PlayerManager.me.lv)
                    {
                        int count = 0;
                        // Sums all stacks, e.g. stacks of 20 and 5 show "25".
                        list.ForEach(delegate(InvGameItem item) { count += item.miteminfo.total; });
                        txtPotionNum.text = count.ToString();
                        mCurrentPotionCfgID = list[0].itemcfg.id;
                        // Saved so Start, CheckUsePotion and onEatDrug can restore this choice.
                        SettingManager.instance.uisettingData.PotionID = (int)mCurrentPotionCfgID;
                        //开启自动吃药防护和角色小于设定hp
                        if (SettingManager.instance.autoAtkData.IsHPProtected == 1 && PlayerManager.me.hp < PlayerManager.me.hp_lim * SettingManager.instance.autoAtkData.LimitHPValue)
                        {
                            OnClickbtnPotion(null);    //使用药物                       
                            //添加CD
                            if (this.cdAni == null || cdAni.GetComponent<TweenAniController>() == null)
                            {
                                float cd = list[0].itemcfg.cd / 1000f;    //CD时间
                                cdAni = NGUITools.AddChild(this.btnPotion.gameObject, potionCDAni, true);
                                SimplCDAniController Controller = cdAni.GetComponent<SimplCDAniController>();
                                Controller.CDTime = cd;
                            }
                        }
                        // Icon sprite names are the potion id followed by "_hpicon".
                        ImgPotion.spriteName = bottleLevelData.id + "_hpicon";
                        btnPotion.normalSprite = bottleLevelData.id + "_hpicon";
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reloads the saved choice; with no stock left it clears the binding, the sprite and the
    /// count, otherwise it shows the total of all stacks.
    /// </summary>
    public void CheckUsePotion()
    {
        mCurrentPotionCfgID = SettingManager.instance.uisettingData.PotionID;
        if (mCurrentPotionCfgID != 0)
        {
            List<InvGameItem> list = ItemManager.instance.SpecifyItem(mCurrentPotionCfgID);
            if (list.Count == 0)
            {
                mCurrentPotionCfgID = 0;
                spPotion.spriteName = string.Empty;
                txtPotionNum.text = string.Empty;
            }
            else
            {
                int count = 0;
                foreach (InvGameItem item in list)
                {
                    count += item.total;
                }
                txtPotionNum.text = count.ToString();
                InvGameItem assemblyItem = new InvGameItem(mCurrentPotionCfgID,0,0);
            }
        }
    }

    void OnPressbtnPotion(GameObject go, bool state)
    {
        // Press hides the storage and starts counting once per second; release reopens potion use
        // and resets the count.
        if (state)
        {
            potionStorage.SetActive(false);
            InvokeRepeating("PressTimeGrow", 0, 1f);
        }
        else
        {
            ReactivePotionUse();
            // Without arguments this cancels every pending Invoke on this component: the
            // AutoUsePotion poll and any queued ReactivePotionUse as well as PressTimeGrow.
            CancelInvoke();
            deltaTime = 0;
        }
    }

    void PressTimeGrow()
    {
        deltaTime++;
        // The first tick runs at once and gives 1, so the storage opens on the third tick, about
        // two seconds after the press, and resends the notification each second after that.
        if (deltaTime > 2)
        {
            potionStorage.SetActive(true);
            PureMVC.Patterns.Facade.Instance.SendNotification("TOWN_OPEN_POTION_STORAGE");
        }
    }

    public void OnAutoATKStateChange()
    {
        // Keeps the toggle and all three button sprites in step with FightManager.ENABLE_AUTO_ATK;
        // OTManager supplies the icon name for each state.
        btnAutoATK.GetComponent<UIToggle>().value = FightManager.ENABLE_AUTO_ATK;
        string iconName = FightManager.ENABLE_AUTO_ATK ? OTManager.Get("AutoATKIconName_true") : OTManager.Get("AutoATKIconName_false");
        btnAutoATK.normalSprite = iconName;
        btnAutoATK.pressedSprite = iconName;
        btnAutoATK.hoverSprite = iconName;

        if (ManagerTemplate<PlayerInputManager>.instance.IsPlayerMoving())
            return;
    }

    public void Refresicon()
    {
        //技能等级图标更新
        DelayCallManager.Instance().AddDelay(delegate(object msgArg)
        {
            for (int i = 0; i < this.iconSkillList.Count; i++)
            {
                Config.Skillcfg skillcfg = SkillManager.instance.GetSetSkillCfg(i + 1);
                if (skillcfg != null)
                {
                    this.iconSkillList[i].spriteName = skillcfg.icon + string.Empty;
                }
                else
                {
                    this.iconSkillList[i].spriteName = string.Empty;
                }
            }
            for (int i = 0; i < this.skillOpenLvList.Count; i++)
            {                
                if (SkillManager.instance.OwnSkills.Count > i)
                {
                    GameSkill skill = SkillManager.instance.OwnSkills[i + 1];
                    if (skill != null)
                    {
                        int skillId = skill.baseskillcfg.id;
                        Config.DataGroupSkillDetail skillGroupSkillDetail = SkillManager.instance.GetGroupSkillDetail(skillId);
                        if (skillGroupSkillDetail != null)
                        {
                            // Below the open level the label shows the level with the "级开启"
                            // suffix; otherwise it is cleared and hidden.
                            if (PlayerManager.me.lv < skillGroupSkillDetail.openLevel)
                            {
                                skillOpenLvList[i].text = skillGroupSkillDetail.openLevel + "级开启";
                            }
                            else
                            {
                                skillOpenLvList[i].text = string.Empty;
                                skillOpenLvList[i].gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        JZLog.LogError("技能数据配置错误", string.Empty);
                    }
                }
            }          
            // Also refreshes the anger meter, since skill changes can change whether the anger
            // skill is open.
            _OnUpdateAngleCD(); 
        }, null, 5);
    }

    void BindButtonFunc()
    {
        this.btnSkillList.ForEach(delegate(UIButton btn)
        {
            // Uses += so the handler adds to any existing click handler; BindButtonFunc runs only
            // from Start.
            Pool.GetComponent<UIEventListener>(btn).onClick += OnClickbtnSkill;
        });
        Pool.GetComponent<UIEventListener>(btnAutoATK).onClick = OnClickbtnAutoATK;
    }

    void OnClickbtnSkill(GameObject go)
    {
        int index = btnSkillList.FindIndex(delegate(UIButton btn) { return btn.gameObject == go; });
        if (index >= 0 && index < btnSkillList.Count)
            EventManager.instance.DispatchEvent(FightManager.instance, "USER_INPUT_ATK", index + 1);
    }

    void OnClickbtnAutoATK(GameObject go)
    {
        // While moving, the toggle is forced back off and auto-attack state does not change.
        if (ManagerTemplate<PlayerInputManager>.instance.IsPlayerMoving())
        {
            btnAutoATK.GetComponent<UIToggle>().value = false;
            return;
        }

        if (FightManager.ENABLE_AUTO_ATK)
        {
            FightManager.CleanAutoATKState();
            // Turning auto-attack off also resets the active task id to 0.
            ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
        }
        else
        {
            FightManager.SetAutoATKState();
        }
    }

    void _OnClickBtnMail(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mail/MailPanel");
    }

    void ShowBtnMail(params object[] args)
    {
        // Expects a bool in args[0]; with no arguments the button is left as it is.
        if (args != null && args.Length > 0)
        {
            bool show = (bool)args[0];
            this.btnMail.gameObject.SetActive(show);
        }
    }

    private void OnSkillCdOver(params object[] args)
    {
        // Only the anger skill's cooldown end matters; its full effect returns if the last anger
        // update found the meter full.
        if (args.Length <= 0) return;

        int angleSkillIndex = (int)args[0];
        if (angleSkillIndex != ManagerTemplate<SkillManager>.instance.AngleSkillIndex())
            return;

        angerEffectFull.SetActive(this._isShowEffectFull);
    }

    /// <summary>
    /// 更新怒气
    /// </summary>
    /// <param name="args"></param>
    void _OnUpdateAngleCD(params object[] args)
    {
        // Fill is anger over cost, e.g. 50 / 200 gives 0.25. A changed fill below 1 plays the add
        // effect; a fill of 1 or more marks the meter full. If the skill is not open or there is
        // no player, _isShowEffectFull keeps its previous value.
        bool needPlay = false;

        bool isAngleSkillOpned = ManagerTemplate<SkillManager>.instance.isAngleSkillOpned();
        anger_cd.gameObject.SetActive(isAngleSkillOpned);
        if (isAngleSkillOpned && PlayerManager.me != null)
        {
            float angelCostValue = ManagerTemplate<SkillManager>.instance.AngelCostValue;
            float f = PlayerManager.me.anger / angelCostValue;
            if (anger_cd.fillAmount != f)
            {
                anger_cd.fillAmount = f;
                needPlay = true;
            }
            _isShowEffectFull = false;
            if (f >= 1.0f)
            {
                needPlay = false;
                _isShowEffectFull = true;
            }
        }

        StopCoroutine(ShowAngerEffect());
        if (needPlay)
        {
            angerEffectAdd.SetActive(true);
            angerEffectFull.SetActive(false);
            StartCoroutine(ShowAngerEffect());
        }

        if (_isShowEffectFull == true)
        {
            // When full, the add effect hides and the full effect shows unless the anger skill is
            // cooling down; with no anger-skill index it always shows.
            angerEffectAdd.SetActive(false);
            int angleSkillIndex = ManagerTemplate<SkillManager>.instance.AngleSkillIndex();
            if (angleSkillIndex >= 0)
            {
                bool isInCd = SkillIsInCd(angleSkillIndex);
                angerEffectFull.SetActive(!isInCd);
            }
            else
            {
                angerEffectFull.SetActive(true);
            }
        }
    }

    /// <summary>
    /// False when the slot has no skill; otherwise true while FightManager reports remaining
    /// cooldown above 0. The public-cooldown out value is ignored.
    /// </summary>
    bool SkillIsInCd(int skillIndex)
    {
        if (!ManagerTemplate<SkillManager>.instance.SetSkills.ContainsKey(skillIndex))
            return false;

        bool skillIsInCDPublic = false;
        float cd1 = ManagerTemplate<FightManager>.instance.GetSkillCDRunning(ManagerTemplate<SkillManager>.instance.SetSkills[skillIndex].baseskillcfg, out skillIsInCDPublic);
        return cd1 > 0f;
    }

    IEnumerator ShowAngerEffect()
    {
        angerEffectAdd.SetActive(false);

        // Waits to the end of the frame, then moves the add effect only if the full effect is not
        // active.
        yield return new WaitForEndOfFrame();
        if (angerEffectFull.activeInHierarchy == false)
        {
            angerEffectAdd.SetActive(true);
            float maxRadio = anger_cd.width / 2f;
            // The angle runs clockwise from the top: fill 0.25 on a 100-wide meter gives angle π/2
            // and position (50, 0).
            float radio = anger_cd.fillAmount * Mathf.PI * 2;
            if (radio == 0)
            {
                // At zero fill the effect is already shown and stays at its previous position.
                yield break;
            }
            float x = Mathf.Sin(radio) * maxRadio;
            float y = Mathf.Cos(radio) * maxRadio;

            angerEffectAdd.transform.localPosition = new Vector3(x, y);
        }
    }
}
