/*
 * Drives the mount training panel. showInfoProperty takes a MountGetResp, which OnEnable reads
 * from MountManager's cached info, and refreshes the name, tier, stars, power digits, attribute
 * rows and material cost, then sets or animates the progress slider. A coroutine started in
 * OnEnable sums progress from MountManager's practice response and collects critical values into
 * crisgroup; ShowCritEffect later turns them into a single rate effect. When the mount is at full
 * stars and has a next tier, control passes to SkipToUpgrade and MountUpgradeStage. If the slider
 * is still animating, that hand-off waits for the slider's completion callback. The shared flags
 * _firstOpen, _firstInit and UpgradeFlag decide whether the slider snaps or animates and whether
 * effects replay.
 */
#region
using System;
using System.Collections;
using System.Collections.Generic;
using Config;
using NetProtocol;
using UnityEngine;
using Random = System.Random;

#endregion

public class NewRideProperty : MonoBehaviour
{
    public GameObject powerValue;
    public GameObject OnePointFiveRate;
    public GameObject TwoRate;
    public GameObject ThreeRate;
    public GameObject FiveRate;
    public GameObject TenRate;
    public GameObject CritEffect;
    private int needShowCrit = 0;
    public UILabel LevelStageLabel;
    public UILabel nRideName;
    public UISprite imgRideJieji;
    public UIButton nUpBT;
    public UIButton nDownBT;
    public UIButton nClickbt;
    public UIButton nLeftArrowbt;
    public UIButton nRightArrowbt;
    public UISlider nSlider;
    public TextureAssetLoader rideImageLoader;
    public GameObject tempPropertyUnit;
    public NewRideStarsPoints starpoint;
    public UILabel nUpLeft;
    public UILabel nVipChanceLabel;
    private MountGetResp info;
    public NewRidePanel praticeRide;
    public NewRideChoice choiceRide;
    public UILabel nSliderProcess;
    private Mountcfg infocfg;
    public UISprite nSpiteMateial;
    public UISprite nSpiteBcoin;
    public UISprite nSpiteCoin;
    public UILabel nTopRide;
    public UIGrid nGridnew;
    public UISprite nMaterial;
    public GameObject nLVupObj;
    public GameObject nSliderObj;
    public GameObject nEffect;
    public GameObject levelUpEffect;

    public UILabel txtPower;
    public UILabel txtPracticeDes;
    public UILabel txtMountDes;

    public PropertyUnit lvProperty;

    /// <summary>
    /// Digit sprites for the power number, filled lazily from the children named "1" to "7" under
    /// powerValue, so at most seven digits can be shown.
    /// </summary>
    private List<UISprite> _powerImgs = new List<UISprite>();
    private List<PropertyUnit> propertyUnitListnew = new List<PropertyUnit>();

    /// <summary>
    /// Incremented alongside curValue by PlayFun each frame; showInfoProperty seeds it from
    /// cur_progress only on its first call.
    /// </summary>
    private int LastProcess = 0;

    private MountPracticeResp upinfo;
    private MountPracticeCfg practCfg;
    private bool mIsFirst = true;
    private float nTime = 1;
    private Mountcfg mcfg;
    /// <summary>
    /// Animated counterpart of processinfo: PlayFun raises it toward the Valueall total frame by
    /// frame.
    /// </summary>
    private int curValue = 0;
    /// <summary>
    /// Running total of progress values summed from practice responses by Valueall.
    /// </summary>
    private int processinfo = 0;
    /// <summary>
    /// Star count last seen by the slider animation; a change in it replays levelUpEffect.
    /// SkipToUpgrade sets it to 0.
    /// </summary>
    private int lastStar = 0;
    public bool BeenUpgrade = false; /** 是否进阶过 */
    public bool UpgradeFlag = false; /** 是否重新开始进度条(经过进阶处理之后) */
    public bool SliderProcessing = false;
    /// <summary>
    /// Critical values above 100 from practice responses, waiting to be shown; ShowCritEffect uses
    /// only the last entry and then clears the list.
    /// </summary>
    private List<int> crisgroup = new List<int>();
    private List<GameObject> crisnumberObj = new List<GameObject>();
    private Color _descOriginalColor = new Color(0.63529414f, 0.7411765f, 0.80784315f, 1);
    private Color _timeHindColor = Color.red;
    public MountUpgradeStageCtrl MountUpgradeStage;
    /// <summary>
    /// When true, the next SliderHandle call snaps the slider instead of animating it; OnEnable,
    /// OnDisable and a completed upgrade set it back to true.
    /// </summary>
    private bool _firstInit = true;
    private bool clockinfo = true;
    
    private void Start()
    {
        MountUpgradeStage.FirstInit();
    }
    
    /// <summary>
    /// Enables the once-per-second refresh of the countdown text in Update; SliderHandle turns it
    /// on only while cur_progress is above zero.
    /// </summary>
    private bool _showCd;
    private float _second = 1;

    private void Update()
    {
        if (!_showCd) return;
        // Counts down one second of frame time so the countdown text is rebuilt once per second
        // rather than every frame.
        _second -= Time.deltaTime;
        if (_second > 0) return;
        RemainTimeDescUpdate();
        _second = 1;
    }

    private void RemainTimeDescUpdate()
    {
        // Seconds left until the day boundary of the server clock shifted by 3600 * 8 seconds. For
        // example, if (now + 28800) % 86400 is 82800, diff is 3600 and the label shows one hour.
        var diff = 86400L - (ManagerTemplate<TimeManager>.instance.CurServerTimeSec() + 3600 * 8) % 86400L;
        var timeStr = TimeManager.TimeFormat_Full((float) diff);
        // Replaces ASCII colons with full-width ones so the time matches the surrounding Chinese
        // text.
        timeStr = timeStr.Replace(":", "：");
        txtPracticeDes.text = "当前驯化度将于" + timeStr + "后清空";
    }

    private void GotoMountSoul(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mount/MountPanel", true, "1", 0, null, 100, false);
    }

    void OnEnable()
    {
        // Stops any PlayFun left from the previous activation before starting a fresh one, so two
        // coroutines never add to curValue at once.
        StopAllCoroutines();
        if (null != crisnumberObj)
        {
            // Destroys the stored objects back to front, then replaces both lists with empty ones
            // so no leftover crit values carry over into the new session.
            for (int i = crisnumberObj.Count - 1; i >= 0; i--)
            {
                Destroy(crisnumberObj[i]);
            }
        }
        crisgroup = new List<int>();
        crisnumberObj = new List<GameObject>();
        StartCoroutine(PlayFun());
        // Keeps the previous lastStar when MountManager has no cached info yet.
        lastStar = null != ManagerTemplate<MountManager>.instance.MountInfo ? ManagerTemplate<MountManager>.instance.MountInfo.star : lastStar;
        // With _firstOpen set, ShowCritEffect returns early and SliderHandle writes the progress
        // label once, so reopening the panel does not replay old effects.
        _firstOpen = true;
        if (null != ManagerTemplate<MountManager>.instance.MountInfo)
        {
            showInfoProperty(ManagerTemplate<MountManager>.instance.MountInfo);
            _firstOpen = true;
            _firstInit = true;
        }
    }
    
    void OnDisable()
    {
        _firstInit = true;
        // Hides every effect so none is still showing the next time the panel opens.
        DisableCritEffect();
        ClearRateEffect();
        levelUpEffect.SetActive(false);
    }

    private IEnumerator PlayFun()
    {
        while (true)
        {
            // Exits the otherwise endless loop when LoopChecker reports a breaker for this key.
            if (LoopChecker.CheckBreaker("NewRideProperty.PlayFun"))
            {
                break;
            }

            var allvalue = Valueall();
            if (crisgroup.Count > 0)
            {
                ShowCritEffect(true);
            }
            // Per-frame step is ceil(betweenValue * deltaTime / nTime). With nTime = 1 and a gap
            // of 120, a 0.016 s frame adds ceil(1.92) = 2, so the gap closes in about one second.
            var betweenValue = allvalue - curValue;
            while (curValue < allvalue)
            {
                // Clearing isUping while animating stops Valueall from adding the same practice
                // response again on the next pass.
                ManagerTemplate<MountManager>.instance.isUping = false;
                LastProcess += (int) Math.Ceiling(betweenValue * Time.deltaTime / nTime);
                curValue += (int) Math.Ceiling(betweenValue * Time.deltaTime / nTime);
                yield return 0;
            }

            yield return 0;
        }
    }

    private int Valueall()
    {
        // Adds a practice response's progress only while MountManager marks an upgrade as in
        // flight; otherwise the stored total is returned unchanged.
        if (null != ManagerTemplate<MountManager>.instance.MountUpinfo && ManagerTemplate<MountManager>.instance.isUping)
        {
            upinfo = ManagerTemplate<MountManager>.instance.MountUpinfo;
            for (int i = 0; i < upinfo.progress_cris.Length; i++)
            {
                processinfo += upinfo.progress_cris[i].progress;
                int criticalHit = upinfo.progress_cris[i].critical;
                // Only critical values above 100 are queued for a rate effect.
                if (criticalHit > 100)
                {
                    crisgroup.Add(criticalHit);
                }
            }
        }

        return processinfo;
    }


    private void ShowFashionTexture()
    {
        // A fashion of 0 means the base mount image from the config; any other value uses the
        // fashion's large resource.
        string image = info.fashion == 0 ? infocfg.panelResourceId : ManagerTemplate<MountManager>.instance.GetMountFashionCfg(info.fashion).resourceBig;
        rideImageLoader.SetAsset(image);
    }


    private void ShowATKPower()
    {
        if (_powerImgs.Count == 0)
        {
            for (int index = 0; index < 7; index++)
            {
                // Caches the children named "1" to "7" under powerValue in order, so index i holds
                // the i-th digit from the left.
                _powerImgs.Add(UIUtil.GetChildByName<UISprite>(powerValue, (index + 1).ToString()));
            }
        }

        string powerStr = info.power.ToString();
        for (int i = 0; i < _powerImgs.Count; i++)
        {
            
            // Each digit of power picks the sprite "JS_1" plus that digit. For power 4321, slots 0
            // to 3 show "JS_14", "JS_13", "JS_12" and "JS_11", and slots 4 to 6 are hidden.
            if (i < powerStr.Length)
            {
                _powerImgs[i].gameObject.SetActive(true);
                _powerImgs[i].spriteName = "JS_1" + powerStr[i];
            }
            else
            {
                _powerImgs[i].gameObject.SetActive(false);
            }
        }
    }

    private bool CheckUpgradeRequirement()
    {
        /** (满星)等级*/
        if (info.star == infocfg.starsPerId && infocfg.upgradeCond.Count > 0 && 0 != infocfg.nextId)
        {
            // Copying SliderProcessing makes SkipToUpgrade return at once while the slider is
            // animating; the slider's completion callback then clears the flag and calls
            // SkipToUpgrade.
            UpgradeFlag = SliderProcessing;
            SkipToUpgrade(infocfg, info);
            return true;
        }
        return false;
    }

    private void SliderHandle()
    {
        if (info.cur_progress > 0)
        {
            _showCd = true;
            RemainTimeDescUpdate();
            
        }
        else
        {
            _showCd = false;
        }
            
        
        if (_firstInit)
        {
            // The first display after opening or an upgrade sets the slider directly to
            // cur_progress / maxProcess; later updates animate toward it.
            nSlider.value = info.cur_progress * 1f / practCfg.maxProcess;
            _firstInit = false;
        }
        else
        {
            SliderProcessing = true;
            SliderMoveHandle();
        }

        // The progress label is written here only once per opening; SliderMoveHandle writes it on
        // animated updates.
        if (!_firstOpen) return;
        nSliderProcess.text = info.cur_progress + "/" + practCfg.maxProcess;
        _firstOpen = false;
    }

    private void SliderMoveHandle()
    {
        nSliderProcess.text = info.cur_progress + "/" + practCfg.maxProcess;
        // Moves the slider to the new fraction over 0.5 seconds. The first delegate re-enables the
        // one-key button and ends the processing state; the second replays levelUpEffect only when
        // the star count has changed.
        nSlider.MoveToByTime(info.cur_progress * 1f / practCfg.maxProcess, true, 0.5f, true, new EventDelegate(delegate
        {
            praticeRide.OneKeyLevelUpBtn.isEnabled = true;
            SliderProcessing = false;
            if (UpgradeFlag)
            {
                // Resets UpgradeFlag to false before SkipToUpgrade, which returns immediately
                // while the flag is set.
                UpgradeFlag = SliderProcessing;
                // Uses MountManager's current info rather than the fields captured earlier, since
                // more responses may have arrived during the animation.
                SkipToUpgrade(ManagerTemplate<MountManager>.instance.GetMountCfg(ManagerTemplate<MountManager>.instance.MountInfo.cfg_id),
                    ManagerTemplate<MountManager>.instance.MountInfo);
            }
        }), () =>
        {
            levelUpEffect.gameObject.SetActive(false);
            if (lastStar != info.star)
            {
                lastStar = info.star;
                levelUpEffect.gameObject.SetActive(true);
            }
        });
    }

    public void showInfoProperty(MountGetResp rep)
    {
        // Must run before any other display step, because they all read info and infocfg.
        info = rep;
        infocfg = ManagerTemplate<MountManager>.instance.GetMountCfg(rep.cfg_id);

        ShowFashionTexture();
        ShowSelectRideInfo(infocfg);
        ShowATKPower();

        // At full stars with a next tier, the upgrade panel is shown and the training display
        // below is skipped.
        if (CheckUpgradeRequirement()) return;

        if (this.BeenUpgrade)
        {
            // Turning the effect off and on again restarts it. _firstInit is set so the slider
            // snaps for the new tier instead of animating from the old value.
            levelUpEffect.SetActive(false);
            levelUpEffect.SetActive(true);
            this.BeenUpgrade = false;
            _firstInit = true;
            ClearAllEffect();
        }
		this.MountUpgradeStage.Reset();
        praticeRide.sendTheResp(rep);
        choiceRide.sendResptoChoice(rep, infocfg);
        crisgroup = new List<int>();
        if (this.mIsFirst)
        {
            mcfg = ManagerTemplate<MountManager>.instance.GetMountCfg(rep.cfg_id);
            LastProcess = rep.cur_progress;
        }
        mIsFirst = false;

        // oper_type 0 shows the up button and 1 shows the down button; any other value hides both.
        nUpBT.gameObject.SetActive(rep.oper_type == 0);
        nDownBT.gameObject.SetActive(rep.oper_type == 1);
        // When the config has no next id, the practice config for star 9 is used; otherwise the
        // current star's config is used.
        practCfg = ManagerTemplate<MountManager>.instance.GetMountPraticeCfg(infocfg.lv,
            infocfg.nextId == 0 ? 9 : rep.star);
        ShowCritEffect();
        praticeRide.btClickup.isEnabled = true;


        //进度条逻辑
        SliderHandle();

        // practCfg.desc is split on the full-width semicolon: the first part goes to the mount
        // description, and the second part is the practice text used when no countdown is running.
        var descs = practCfg.desc.Split('；');
        if (descs.Length > 0)
        {
            txtMountDes.text = descs[0];
        }
        if (descs.Length > 1 && !_showCd)
        {
            txtPracticeDes.color = _descOriginalColor;
            txtPracticeDes.text = descs[1];
        }
        else
        {
            txtPracticeDes.color = _timeHindColor;
            RemainTimeDescUpdate();
        }
        
        // Full stars, no points and no next id means the top tier, so training controls are hidden
        // and the final message is shown.
        if (rep.star == infocfg.starsPerId && rep.point == 0 && 0 == infocfg.nextId)
        {
            nTopRide.text = "恭喜你，已将坐骑升到至尊顶级！";
            nClickbt.isEnabled = false;
            nSliderObj.SetActive(false);
            nLVupObj.SetActive(false);
        }
        this.ShowAttrisData();
        this.ShowOrHideArrow();
        starpoint.StarsPoints(rep, infocfg);
        UpRideMaterial();
        nGridnew.Reposition();
    }
    private bool _firstOpen;

    public void SkipToUpgrade(Mountcfg mountCfg, MountGetResp mountInfo)
    {
        // Ignored while UpgradeFlag is set; SliderMoveHandle's completion callback clears the flag
        // and calls this again.
        if (UpgradeFlag) return;
        // Replays the level-up effect only when the panel was not just opened.
        if (!_firstOpen)
        {
            levelUpEffect.SetActive(false);
            levelUpEffect.SetActive(true);
        }
        BeenUpgrade = true;
        praticeRide.btClickup.isEnabled = true;
        praticeRide.OneKeyLevelUpBtn.isEnabled = true;
        MountUpgradeStage.InitUpgradeStatePanel(mountCfg, mountInfo);
        // Resetting lastStar to 0 makes the next slider animation treat any star value as a
        // change.
        lastStar = 0;
        _firstOpen = true;
    }

    private void ClearAllEffect()
    {
        DisableCritEffect();
        ClearRateEffect();
        crisgroup.Clear();
    }
    private int currentShowEffect = 0;

    private void ShowCritEffect(bool isRateEffect = false)
    {
        // Suppressed right after opening, so crit effects left over from earlier sessions do not
        // play.
        if (_firstOpen) return;
        // PlayFun passes true to show only the rate effect; the default call also restarts the
        // general crit effect.
        if (!isRateEffect)
        {
            DisableCritEffect();
            EnableCritEffect();
        }
        if (0 == crisgroup.Count) return;
        ClearRateEffect();
        // Only the most recent critical value is shown; the queue is cleared so each value plays
        // once.
        currentShowEffect = crisgroup[crisgroup.Count - 1];
        crisgroup.Clear();
        ShowRateEffect();
    }

    private void ShowRateEffect()
    {
        // Each supported critical value turns one rate object off and on to restart it; any other
        // value shows nothing.
        switch (currentShowEffect)
        {
            case 150:
                OnePointFiveRate.SetActive(false);
                OnePointFiveRate.SetActive(true);
                break;
            case 200:
                TwoRate.SetActive(false);
                TwoRate.SetActive(true);
                break;
            case 300:
                ThreeRate.SetActive(false);
                ThreeRate.SetActive(true);
                break;
            case 500:
                FiveRate.SetActive(false);
                FiveRate.SetActive(true);
                break;
            case 1000:
                TenRate.SetActive(false);
                TenRate.SetActive(true);
                break;
        }
    }

    private void EnableCritEffect()
    {
        CritEffect.SetActive(false);
        CritEffect.SetActive(true);
    }

    private void ClearRateEffect()
    {
        DisableOnePointFive();
        DisableTwo();
        DisableThree();
        DisableFive();
        DisableTen();
    }

    private void DisableTen()
    {
        TenRate.SetActive(false);
    }

    private void DisableOnePointFive()
    {
        OnePointFiveRate.SetActive(false);
    }

    private void DisableTwo()
    {
        TwoRate.SetActive(false);
    }

    private void DisableThree()
    {
        ThreeRate.SetActive(false);
    }

    private void DisableFive()
    {
        FiveRate.SetActive(false);

    }

    private void DisableCritEffect()
    {
        CritEffect.SetActive(false);
    }

    public void ShowSelectRideInfo(Mountcfg cfg)
    {
        MountFashionCfg cfgfashion = ManagerTemplate<MountManager>.instance.GetMountFashionCfg(info.fashion);
        if (cfgfashion != null)
            nRideName.text = cfgfashion.name;
        else
            nRideName.text = cfg.name;
        imgRideJieji.spriteName = "CB_" + cfg.lv + "jie";
        Mountcfg curRidecfg = ManagerTemplate<MountManager>.instance.GetMountCfg(info.cfg_id);
        // Lower tiers than the owned mount display all 10 stars, the same tier shows the owned
        // star count, and higher tiers show none.
        if (cfg.lv < curRidecfg.lv)
        {
            starpoint.SetStar(10);
        }
        else if (cfg.lv == curRidecfg.lv)
        {
            starpoint.SetStar(info.star);
        }
        else
        {
            starpoint.SetStar(0);
        }
    }

    public void CalNextupCfg(Mountcfg cfg, out int nextLv, out int nextStar)
    {
        // Computes the next tier and star from the owned star count. With curMaxStar 10, star 3
        // gives star 4 in the same tier; star 9 gives star 0 of the next tier, or star 10 when
        // already at the maximum tier.
        int mountMaxLv = ManagerTemplate<MountManager>.instance.getMountMaxLv(PlayerManager.me.career);
        int curMaxStar =
            ManagerTemplate<MountManager>.instance.getMountLvMaxStar(PlayerManager.me.career, cfg.lv);
        int lastStarInLv = curMaxStar - 1;
        if (info.star == lastStarInLv && cfg.lv >= mountMaxLv)
        {
            nextStar = curMaxStar;
            nextLv = cfg.lv;
        }
        else if (info.star < lastStarInLv)
        {
            nextStar = info.star + 1;
            nextLv = cfg.lv;
        }
        else
        {
            if (cfg.lv < mountMaxLv)
            {
                nextStar = 0;
                nextLv = cfg.lv + 1;
            }
            else
            {
                nextStar = curMaxStar;
                nextLv = cfg.lv;
            }
        }
    }

    /**显示属性值*/

    private void ShowAttrisData()
    {
        MountAttrsCfg attrCurlevel = ManagerTemplate<MountManager>.instance.GetMountAttrsCfg(info.cfg_id, info.star);
        int star;
        int lv;
        CalNextupCfg(infocfg, out lv, out star);
        // Star 0 means the next step is a new tier, so the next attribute config is looked up
        // under cfg_id + 1.
        long curCfg = star == 0 ? info.cfg_id + 1 : info.cfg_id;
        MountAttrsCfg attrNextlevel = ManagerTemplate<MountManager>.instance.GetMountAttrsCfg(curCfg, star);
        if (attrCurlevel != null)
        {
            List<StrNum> clientlist = new List<StrNum>(attrCurlevel.clientProperties);
            string propkey = string.Empty;
            string propvalue = string.Empty;
            string difVal = string.Empty;
            PropertyUnit propertyUnit = null;
            for (int i = 0; i < clientlist.Count; i++)
            {
                propkey = clientlist[i].str;
                propvalue = clientlist[i].num.ToString();
                // The increase is written only when the next level has an attribute at the same
                // index. If it does not, difVal keeps the text from the previous row.
                if (attrNextlevel != null && i < attrNextlevel.clientProperties.Count)
                {
                    int dif = attrNextlevel.clientProperties[i].num - clientlist[i].num;

                    difVal = dif.ToString();
                }

                // Reuses existing rows and clones tempPropertyUnit under the grid only when more
                // attributes exist than rows.
                if (i < propertyUnitListnew.Count)
                {
                    propertyUnit = propertyUnitListnew[i];
                }
                else
                {
                    GameObject go = NGUITools.AddChild(nGridnew.gameObject, tempPropertyUnit);
                    go.SetActive(true);
                    propertyUnit = go.GetComponent<PropertyUnit>();
                    propertyUnitListnew.Add(propertyUnit);
                }

                propertyUnit.SetPropertyDirectly(propkey, propvalue);
                propertyUnit.txtNextValue.text = difVal;
                propertyUnit.arrowSprite.gameObject.SetActive(true);
                // For tier 5 at star 10, the arrow is hidden and the increase is shown as 0.
                if (infocfg.lv == 5 && info.star == 10)
                {
                    propertyUnit.arrowSprite.gameObject.SetActive(false);
                    propertyUnit.txtNextValue.text = "0";
                }
            }

            LevelStageLabel.text = infocfg.lv + "阶" + info.star + "星";
            if (_powerImgs.Count == 0)
            {
                for (int index = 0; index < 7; index++)
                {
                    _powerImgs.Add(UIUtil.GetChildByName<UISprite>(powerValue, (index + 1).ToString()));
                }
            }
            string powerStr = info.power.ToString();
            for (int i = 0; i < _powerImgs.Count; i++)
            {
                
                if (i < powerStr.Length)
                {
                    _powerImgs[i].gameObject.SetActive(true);
                    _powerImgs[i].spriteName = "JS_1" + powerStr[i];
                }
                else
                {
                    _powerImgs[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void UpRideMaterial()
    {
        // Starts from a hidden, zero-count state, so nothing stale remains when no condition
        // matches.
        nUpLeft.text = "0";
        nSpiteMateial.gameObject.SetActive(false);
        nSpiteBcoin.gameObject.SetActive(false);
        nSpiteCoin.gameObject.SetActive(false);
        // Shows one material requirement as owned/needed using NGUI colour tags: the first tag
        // when enough is owned, otherwise a different tag on the owned count. Returns whether the
        // requirement is met.
        Func<GoodsList, bool> handle = goodsInfo =>
        {
            var materailNum = goodsInfo.num;
            var materialSelfNum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(goodsInfo.goodsId);
            var mountUpOnce = false;
            nMaterial.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsSpriteName(goodsInfo.goodsId);
            nSpiteMateial.gameObject.SetActive(true);
            if (materialSelfNum >= materailNum)
            {
                nUpLeft.text = "[a3bed1]" + CurrencyUtil.GetCurrencyNum(materialSelfNum, true ,false, true) + "/" + materailNum;
                mountUpOnce = true;
            }
            else
            {
                nUpLeft.text = "[ff4848]" + CurrencyUtil.GetCurrencyNum(materialSelfNum,true,false,true) + "[-][a3bed1]/" + materailNum;
            }
            return mountUpOnce;
        };
        // The first condition always exists here. When it is met, the second condition, paid with
        // a currency, is not shown.
        if (handle(infocfg.upCond[0])) return;
        if (infocfg.upCond.Count > 1)
        {
            int nExchangeNum = infocfg.upCond[1].num;
            var curCount = ManagerTemplate<PlayerManager>.instance.GetCurrencyNum(infocfg.upCond[1].goodsId);
            // The currency condition replaces the display only when the player can afford it;
            // otherwise the first material's shortfall stays visible.
            if (curCount >= nExchangeNum)
            {
                nMaterial.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsSpriteName(infocfg.upCond[1].goodsId);
                nUpLeft.text = "[a3bed1]" + CurrencyUtil.GetCurrencyNum(curCount, true,false, true) + "/" + nExchangeNum;
            }
        }
    }

    public void _RefreshCoins()
    {
        UpRideMaterial();
    }


    private void ShowOrHideArrow()
    {
        // Uses the mount selected in MountManager for display, falling back to this panel's own
        // config when none is selected.
        Mountcfg selectinfo = ManagerTemplate<MountManager>.instance.ShowMount;
        if (selectinfo == null)
        {
            selectinfo = this.infocfg;
        }
        ShowSelectRideInfo(selectinfo);
        Mountcfg lastcfg = ManagerTemplate<MountManager>.instance.GetLastMountCfgByNextID(selectinfo.id);
    }
}
