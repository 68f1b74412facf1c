/*
 * Drives the main-screen function buttons and the "function opened" announcement in an NGUI
 * interface. Containers in funcContainerList are filled from UIManager function groups, and the
 * two top rows swap between an inner and an outer set with slide tweens, while a half-second poll
 * lights a marker when either row holds a hint. ShowOpenFunction shows one newly opened panel at a
 * time and queues the rest in WaitingShowPanelIDList; OnFunctionOpenAniFinish reveals the new
 * button and starts the next one. Skill-equip animations follow a similar one-at-a-time queue,
 * Update counts up a power-gain label, and a FunctionTimer flags timed daily activities every two
 * seconds.
 */
using System;
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;

public class FunctionOpenController : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Used by position as well as by location: SetTopFunctinInOrNot needs at least eight entries,
    /// and indices 2, 3, 6 and 7 are treated as the switchable top rows there and in
    /// M_CheckOpenFunction.
    /// </summary>
    public System.Collections.Generic.List<FunctionContainer> funcContainerList = new System.Collections.Generic.List<FunctionContainer>();
    public System.Collections.Generic.List<FunctionHider> FunctionHiderList = new System.Collections.Generic.List<FunctionHider>();
    /// <summary>
    /// Becomes false when an announcement starts and true again only when OnFunctionOpenAniFinish
    /// finds the waiting queue empty.
    /// </summary>
    public bool isAllFunOpenFinish = true;
    public UIButton btnOpenFunction;
    public UISprite spFunctionICON;
    public UILabel txtFunctionOpenHint;
    /// <summary>
    /// First-in, first-out queue of opened panels still to announce. Ids are added while another
    /// announcement or the new-skill hint is showing, or while the current scene type is listed in
    /// the config's noShow.
    /// </summary>
    private System.Collections.Generic.List<NetProtocol.PanelId> WaitingShowPanelIDList = new System.Collections.Generic.List<NetProtocol.PanelId>();

    public UnityEngine.GameObject cover;
    public UnityEngine.GameObject OpenFuncHintContainer;
    public UIPlayTween twOpenFunc;
    public UIPlayTween twOpenFuncDesc;
    public TweenPosition twOpenFuncPos;

    public System.Collections.Generic.List<UnityEngine.GameObject> TargetPosList = new System.Collections.Generic.List<UnityEngine.GameObject>();
    /// <summary>
    /// Duration of each slide tween, and also how long SmoothEffectWait waits before switching the
    /// grid on or off.
    /// </summary>
    private float smoothEffectTime = 0.25f;

    //被激活的功能模块
    private int m_curOpenFunctionId = int.MinValue;

    /// <summary>
    /// Runs every 0.5 seconds through InvokeRepeating, started in Start. The marker turns on if
    /// either of the two top-right containers of the current layer has a hint: the _in locations
    /// when isShowIn is true, otherwise the plain ones.
    /// </summary>
    private void SetInoutHint() {
        var res = false;
        //默认状态的里层
        if (isShowIn) {
            //默认展开状态的上左
            FunctionContainer upLeft = funcContainerList.Find(e => e.location == FunctionContainer.Location.TopRight1_in);
            res = hasHintInFunctionContainer(upLeft);
            if (!res) {
                //默认展开状态的上右
                FunctionContainer upRight = funcContainerList.Find(e => e.location == FunctionContainer.Location.TopRight2_in);
                res = hasHintInFunctionContainer(upRight);
            }
        } else {
            //查陪下层的上左
            FunctionContainer upLeft = funcContainerList.Find(e => e.location == FunctionContainer.Location.TopRight1);
            res = hasHintInFunctionContainer(upLeft);
            if (!res) {
                //下层的上右
                FunctionContainer upRight = funcContainerList.Find(e => e.location == FunctionContainer.Location.TopRight2);
                res = hasHintInFunctionContainer(upRight);
            }
        }

        hint_functonInAndOut.SetActive(res);
    }

    /// <summary>
    /// Returns true at the first unit that has a hint. The callback records the match in res and
    /// returns true to end the search.
    /// </summary>
    private bool hasHintInFunctionContainer(FunctionContainer functionContainer) {
        var res = false;

        var unitList = functionContainer.FunctionUnitList;
        ListUtils.Find(ref unitList, unit => {
            // && binds tighter than ||, so this is (status 1 and its UI open) or (hint object
            // active in the hierarchy).
            if (unit.btnFunction.hint.status == 1 && ManagerTemplate<PlayerManager>.instance.isOpenUI(unit.fcfg.openIndex)
                || unit.btnFunction.hint.gameObject.activeInHierarchy) {
                res = true;
                return true;
            }
            return false;
        });

        return res;
    }

    void Awake() {
        NGUITools.AdjustDepth(gameObject, gameObject.layer + 200);

        // Created here and ticked from Update on every frame.
        functionTimer = new FunctionTimer();
    }

    /// <summary>
    /// Registers a repeating delayed callback that keeps returning Continue while any container's
    /// grid is still enabled and active, or while a slide effect runs. It returns Exit once
    /// everything has settled.
    /// </summary>
    public void CheckGridPosition() {
        DelayCallManager.Instance()
            .AddDelay((msgArg) => {
                bool isWait = false;

                ListUtils.Find(ref funcContainerList, item => {
                    if (item.grid.enabled && item.grid.gameObject.activeInHierarchy) {
                        isWait = true;
                        return true;
                    }
                    return false;
                });

                if (isWait || isRunSmoothEffect) {
                    return DelayCallManager.Repeat.Continue;
                }
                return DelayCallManager.Repeat.Exit;
            }, null, 60, true, false, true);
    }

    /// <summary>
    /// Does nothing with fewer than eight containers. Showing the inner layer snaps containers 2
    /// and 3 into place and slides 6 and 7 out; hiding does the reverse. Of each outgoing pair, the
    /// second container slides to y 90 and the first to y 0.
    /// </summary>
    public void SetTopFunctinInOrNot(bool isShowIn) {


        if (funcContainerList == null || funcContainerList.Count < 8) {
            return;
        }

        this.isShowIn = isShowIn;
        // Cancels pending SmoothEffectWait coroutines. Without this, a wait left over from an
        // earlier toggle could later switch a grid to the old active state. This also stops any
        // other coroutine running on this behaviour.
        StopAllCoroutines();
        if (isShowIn) {
            SetSmoothEffect(funcContainerList[2], true, 0f);
            SetSmoothEffect(funcContainerList[3], true, 0f);

            SetSmoothEffect(funcContainerList[6], false, 0f);
            SetSmoothEffect(funcContainerList[7], false, 90f);

        } else {
            SetSmoothEffect(funcContainerList[2], false, 0f);
            SetSmoothEffect(funcContainerList[3], false, 90f);

            SetSmoothEffect(funcContainerList[6], true, 0f);
            SetSmoothEffect(funcContainerList[7], true, 0f);
        }
    }

    /// <summary>
    /// Computes one target point (x 90, the given y, the grid's own local z). When showing, it
    /// snaps every child to that point and turns on animateSmoothly so the grid's next reposition
    /// animates the children from there. When hiding, it tweens each child to that point over
    /// smoothEffectTime. In both cases SmoothEffectWait then switches the grid itself.
    /// </summary>
    private void SetSmoothEffect(FunctionContainer functionContainer, bool isActive, float y) {
        	
        UIGrid grid = functionContainer.grid;
        Transform child = null;
        Vector3 xyz = new Vector3(90, y, grid.gameObject.transform.localPosition.z);

        if (isActive) {
            grid.animateSmoothly = true;
            for (var i = 0; i < grid.gameObject.transform.childCount; i++) {
                child = grid.gameObject.transform.GetChild(i);
                child.localPosition = xyz;
            }
        } else {
            for (var i = 0; i < grid.gameObject.transform.childCount; i++) {
                child = grid.gameObject.transform.GetChild(i);
                TweenPosition.Begin(child.gameObject, smoothEffectTime, xyz);
            }
        }
        // Each call sets the flag. The first SmoothEffectWait to finish clears it, and
        // CheckGridPosition keeps waiting while it is set.
        isRunSmoothEffect = true;
        StartCoroutine(SmoothEffectWait(grid, isActive, functionContainer));
    }


    /// <summary>
    /// 更改功能布局
    /// </summary>
    public void BuildFunction() {
        // Pairs each container with the UIManager group whose buildLocation equals the container's
        // location enum cast to int; for example, a location with value 3 takes the group built
        // for 3. A container with no matching group is not rebuilt, but it still runs
        // CheckAllFunction.
        ListUtils.ForEach(ref funcContainerList, fc => {
            int location = (int)fc.location;
            FunctionGroup functionGroup = ManagerTemplate<UIManager>.instance.FunctionGroupList.Find(e => e.ficfg.buildLocation == location);
            if (functionGroup != null) {
                fc.Build(functionGroup);
            }
            fc.CheckAllFunction();
        });
    }

    public void CheckFunctionCloseStatus() {
        for (var i = 0; i < funcContainerList.Count; i++) {
            funcContainerList[i].CheckFunctionCloseStatus();
        }
    }

    public void CheckAllFunctionHint() {
        ListUtils.ForEach(ref funcContainerList, fc => {
            fc.CheckHint();
        });
    }

    /// <summary>
    /// The order matters: the marker and every hider are hidden first, then CheckOwnFunction shows
    /// again the hiders for panels the player already owns. The current power is saved so that
    /// later changes are measured from it. If the config data is not loaded, intervalTime stays 0,
    /// so the auto-dismiss deadline falls on the same server second the announcement opens.
    /// </summary>
    void Start() {
        hint_functonInAndOut.SetActive(false);
        ResetAllFunction();
        CheckOwnFunction();

        Pool.GetComponent<UIEventListener>(btnOpenFunction).onClick = OnClickbtnOpenFunction;
        Pool.GetComponent<NewSkillHintController>(newSkillHintController).OnShowNewSkillFinish = OnShowNewSkillFinish;

        mPower = PlayerManager.me.power;

        if (ConfigDataManage.getInstance().DataContant != null) {
            intervalTime = ConfigDataManage.getInstance().DataContant.panelDisppealTime;
        }

        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_PREPARED", OnEnter, false, false);

        InvokeRepeating("SetInoutHint", 0, 0.5f);
    }

    void OnDestroy() {
        Destroy();
    }

    /// <summary>
    /// Undoes the event subscription and the InvokeRepeating set up in Start.
    /// </summary>
    void Destroy() {
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_PREPARED", OnEnter);

        CancelInvoke("SetInoutHint");

    }

    private void OnClickbtnMoreFunction(UnityEngine.GameObject go) {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/MainPanel/MoreFunctionPanel", true, string.Empty, 0, null, 100, false);
    }

    private bool isRunSmoothEffect = false;
    /// <summary>
    /// Waits for the tween, then sets the grid's active state. It waits for the end of the frame
    /// before SpringPos, so the grid is already active when SpringPos runs. It waits one more frame
    /// end before clearing isRunSmoothEffect.
    /// </summary>
    private System.Collections.IEnumerator SmoothEffectWait(UIGrid grid, bool isActive, FunctionContainer functionContainer) {
        yield return new WaitForSeconds(smoothEffectTime);
        grid.gameObject.SetActive(isActive);
        yield return new WaitForEndOfFrame();
        if (isActive) {
            functionContainer.SpringPos();
        }
        yield return new WaitForEndOfFrame();
        isRunSmoothEffect = false;
        yield return null;
    }

    public System.Collections.Generic.List<GameObject> SkillPosList = new System.Collections.Generic.List<GameObject>();
    private System.Collections.Generic.List<GameSkill> WaitingShowSkillList = new System.Collections.Generic.List<GameSkill>();

    #region 功能开放系列
    /// <summary>
    /// The panel last announced. It is compared with each new pid and is sent along with the
    /// TOWN_FUN_OPEN_GUILD notification.
    /// </summary>
    private NetProtocol.PanelId mpid;

    public UISprite spSkillICON;
    public UIPlayTween twEquipSkill;
    public TweenPosition twEquipSkillPos;

    /// <summary>
    /// While true, further calls to ShowOpenFunction only queue their pid.
    /// </summary>
    public bool isCurFuncOpening = false;
    private bool isCurSkillEquiping = false;

	private GameSkill mSkill;
    /***
     * 战力增长提示动画
     * */
    public UIPlayTween ptwShowPower;
    public RollNumController powerhint;
    public UILabel powerLabelHint;
    /// <summary>
    /// The power value last seen. Only increases over it trigger the gain animation.
    /// </summary>
    private int mPower;
    public NewSkillHintController newSkillHintController;


    /// <summary>
    /// 内外功能显示特效
    /// </summary>
    public UnityEngine.GameObject hint_functonInAndOut;

    /// <summary>
    /// 是否展开时该显示内层
    /// 默认展开时优先显示外层
    /// </summary>
    private bool isShowIn;

    #region 延时消失
    /// <summary>
    /// 是否开启自动消失
    /// </summary>
    private bool autoDisppeal = false;

    /// <summary>
    /// 超时时间
    /// </summary>
    private long disppealTime = 0;

    /// <summary>
    /// 时间间隔
    /// </summary>
    private int intervalTime = 0;

    #endregion
    #region 每秒判断系列
    private FunctionTimer functionTimer;
    #endregion
    #region 增长特效计算
    private bool isStartHint = false;
    /// <summary>
    /// Per-frame step, equal to ceil(gain / frameCount). For a gain of 25 and frameCount 10 the
    /// step is 3, so the label reads 3, 6, … 24, then is clamped to 25.
    /// </summary>
    private int interval;
    private int cachedAddNum = -1;

    /// <summary>
    /// 完成所需帧数
    /// </summary>
    public int frameCount = 10;

    #endregion

    /// <summary>
    /// 检查开放功能，显示开放特效
    /// </summary>
    /// <param name="pid"></param>
    public void ShowOpenFunction(NetProtocol.PanelId pid) {
        // If the current scene type is in noShow, the pid is queued and the next SCENE_PREPARED
        // retries it through OnEnter. A targetpos of 99 bypasses the noShow check and fails the
        // targetpos != 99 check below, so that pid is neither shown nor queued.
        Config.FunctionOpenCfg cfg = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(pid.id);

        if (cfg.noShow.Count > 0) {
            for (int j = 0; j < cfg.noShow.Count; j++) {
                if (cfg.noShow[j] == ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType && cfg.targetpos!=99) {
                    WaitingShowPanelIDList.Add(pid);
                    return;
                }
            }   
        }

        if (cfg.targetpos != 99) 
        {
            // While an announcement or the new-skill hint is showing, the pid goes to the back of
            // the queue. OnFunctionOpenAniFinish, OnShowNewSkillFinish and OnEnter later take from
            // the front.
            if (!isCurFuncOpening && !newSkillHintController.isShowing) 
            {
                isCurFuncOpening = true;
                isAllFunOpenFinish = false;

                if (mpid != pid) {
                    mpid = pid;
                    Config.FunctionOpenCfg OpenPanelCfg = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(pid.id);
                    if (OpenPanelCfg != null) {
                        //记录下开放功能的ID
                        m_curOpenFunctionId = pid.id;

                        // The deadline is set only when none is pending. funAniShow and
                        // OnFunctionOpenAniFinish reset it to 0, and Update calls funAniShow once
                        // server time reaches it, the same as a click.
                        if (disppealTime == 0) {
                            disppealTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec() + intervalTime;
                            autoDisppeal = true;
                        }

                        OpenFuncHintContainer.SetActive(true);

                        spFunctionICON.gameObject.SetActive(true);
                        // Restores the icon's position and alpha, which the tweens of an earlier
                        // announcement may have changed.
                        spFunctionICON.gameObject.transform.localPosition = Vector3.zero;
                        spFunctionICON.alpha = 1;
                        txtFunctionOpenHint.gameObject.SetActive(true);
                        txtFunctionOpenHint.alpha = 1;

                        // Must come before the tween plays, because it sets where the icon flies
                        // to.
                        SetFunctionDestination(pid.id);

                        ManagerTemplate<AniResManager>.instance.SetFunctionIcon(spFunctionICON, OpenPanelCfg.icon);
                        spFunctionICON.MakePixelPerfect();

                        // [b] is NGUI bold markup placed before the configured description.
                        txtFunctionOpenHint.text = "[b]" + OpenPanelCfg.desc;
                        btnOpenFunction.gameObject.SetActive(true);

                        cover.SetActive(true);
                        btnOpenFunction.isEnabled = true;

                    }

                }
            } else {
                WaitingShowPanelIDList.Add(pid);
            }

        }
    }


    /// <summary>
    /// 点击按钮打开
    /// </summary>
    /// <param name="go"></param>
    private void OnClickbtnOpenFunction(UnityEngine.GameObject go) {
        funAniShow();
    }

    /// <summary>
    /// Disables the button so a second click or the timeout cannot replay the description tween,
    /// and clears auto-dismiss for this announcement.
    /// </summary>
    private void funAniShow() {
        btnOpenFunction.isEnabled = false;

        twOpenFuncDesc.Play(true);

        disppealTime = 0;
        autoDisppeal = false;
    }

    /// <summary>
    ///  功能开启通知文字提示完毕
    /// </summary>
    public void OnFunctionOpenHintFinish() {
        twOpenFunc.Play(true);
    }
    /// <summary>
    /// 场景准备完毕
    /// </summary>
    /// <param name="args"></param>
    private void OnEnter(params object[] args) {
        // When the scene is ready, a non-empty queue is flushed through the finish handler, which
        // shows the next queued panel.
        if (WaitingShowPanelIDList.Count > 0) {
            OnFunctionOpenAniFinish();
        }
    }

    /// <summary>
    /// Shows a hidden FunctionHider whose hideModule matches the opened id. It then looks for the
    /// first container holding a unit for that id. In the switchable top rows it animates the unit
    /// in if the container is active, and otherwise just activates it. Any other container re-runs
    /// CheckAllFunction.
    /// </summary>
    private void M_CheckOpenFunction() {
        //先从隐藏的功能里面找
        ListUtils.ForEach(ref FunctionHiderList, it => {

            if (!it.gameObject.activeInHierarchy) {
                if ((int)it.hideModule == m_curOpenFunctionId) {
                    it.gameObject.SetActive(true);
                }
            }

        });

        for (var i = 0; i < funcContainerList.Count; i++) {
             int index = funcContainerList[i].FunctionUnitList.FindIndex(it => it.openIndex == m_curOpenFunctionId);
             if (index >= 0) {

                // Cleared on a match so a repeated call, for example from OnEnter, does not insert
                // the same unit again.
                m_curOpenFunctionId = int.MinValue;

                if (i == 2 || i == 3 || i == 6 || i == 7) {
                    if (funcContainerList[i].gameObject.activeInHierarchy) {
                        funcContainerList[i].SprintPosAddOne(index);
                    }
                    else {
                        // 如果功能按钮是刚开启的，“执行顺序对动画的影响”   ，则goITF 处于隐藏状态 
                        // 这里强制设置为显示状态
                        funcContainerList[i].FunctionUnitList[index].gameObject.SetActive(true);
                    }
                }
                else {
                    funcContainerList[i].CheckAllFunction();
                }
                break;
            }
        }
    }

    /// <summary>
    /// isCurFuncOpening must be false before the next queued pid reaches ShowOpenFunction,
    /// otherwise that pid would just be queued again. The notification goes out last, so mpid may
    /// already be the next announced panel.
    /// </summary>
    public void OnFunctionOpenAniFinish() {
        OpenFuncHintContainer.SetActive(false);

        M_CheckOpenFunction();

        ListUtils.ForEach(ref funcContainerList, fc => {
            fc.CheckAllFunction();
        });

        isCurFuncOpening = false;

        disppealTime = 0;
        autoDisppeal = false;

        if (WaitingShowPanelIDList.Count > 0) {
            // Takes from the front. Remove deletes the first equal entry, which is this one at
            // index 0.
            NetProtocol.PanelId pid = WaitingShowPanelIDList[0];
            WaitingShowPanelIDList.Remove(pid);
            ShowOpenFunction(pid);
        } else {
            isAllFunOpenFinish = true;
            btnOpenFunction.gameObject.SetActive(false);
            cover.SetActive(false);

            // AllAniFinish removes itself when it runs, so it fires once each time the queue
            // empties.
            newSkillHintController.OnShowNewSkillFinish += AllAniFinish;
            newSkillHintController.OnNewSkillAniFinish();
        }

        Facade.Instance.SendNotification("TOWN_FUN_OPEN_GUILD", mpid);
    }

    /// <summary>
    /// 所有的魂石功能已经开启
    /// </summary>
    /// <param name="go"></param>
    private void AllAniFinish(GameObject go) {
        ManagerTemplate<UIManager>.instance.IsHasLevelPanelToShow();
        newSkillHintController.OnShowNewSkillFinish -= AllAniFinish;
    }

    /// <summary>
    /// Only activates hiders for panels found in OwnPanelList and never hides any; Start calls
    /// ResetAllFunction first to start from all hidden.
    /// </summary>
    public void CheckOwnFunction() {
        var ownpanellist = ManagerTemplate<PlayerManager>.instance.OwnPanelList;
        ListUtils.ForEach(ref FunctionHiderList, it => {
            if (!it.gameObject.activeInHierarchy) {
                if (ownpanellist.Exists(item => item.id == (int)it.hideModule)) {
                    it.gameObject.SetActive(true);
                }
            }
        });

        ListUtils.ForEach(ref funcContainerList, fc => {
            fc.CheckAllFunction();
        });
    }

    private void ResetAllFunction() {
        ListUtils.ForEach(ref FunctionHiderList, hider => {
            hider.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// 主界面用来设置功能开启的目的地坐标
    /// </summary>
    /// <param name="id"></param>
    private void SetFunctionDestination(byte id) {
        // targetpos indexes TargetPosList directly, so it must be a valid index. Pids with 99
        // never reach here.
        int TargetPosID = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(id).targetpos;
        Vector3 destination = new Vector3(0f, 0f, 0f);
        destination = TargetPosList[TargetPosID].transform.localPosition;

        twOpenFuncPos.to = destination;
    }


    /// <summary>
    /// Hooked up in Start: when the new-skill hint ends, the oldest queued announcement is retried.
    /// If one is still running, ShowOpenFunction puts that pid back at the end of the queue.
    /// </summary>
    private void OnShowNewSkillFinish(UnityEngine.GameObject go) {
        if (WaitingShowPanelIDList.Count > 0) {
            NetProtocol.PanelId pid = WaitingShowPanelIDList[0];
            WaitingShowPanelIDList.Remove(pid);
            ShowOpenFunction(pid);
        }
    }

    /// <summary>
    /// 自动装备显示特效
    /// </summary>
    /// 
    public void ShowAutoEquipSkill(GameSkill skill) {
        // Plays one equip animation at a time, flying the skill icon to its slot position. Skills
        // that arrive meanwhile wait in WaitingShowSkillList until OnSkillEquipAniFinish takes the
        // oldest.
        if (!isCurSkillEquiping) {
            isCurSkillEquiping = true;

            if (mSkill != skill) {
                mSkill = skill;
                spSkillICON.gameObject.SetActive(true);
                spSkillICON.gameObject.transform.localPosition = Vector3.zero;
                spSkillICON.alpha = 1;
                spSkillICON.spriteName = skill.skillcfg.icon.ToString();

                //设置技能装备的目的地坐标
                SetSkillDestinaion(mSkill);

                // resetOnPlay restarts the tween from its beginning each time, so a second skill
                // does not continue from where the first one stopped.
                twEquipSkill.resetOnPlay = true;
                twEquipSkill.Play(true);

            }

        } else {
            WaitingShowSkillList.Add(skill);
        }
    }


    /// <summary>
    /// 主界面用来设置技能装备的目的地坐标
    /// </summary>
    /// <param name="skill"></param>
    private void SetSkillDestinaion(GameSkill skill) {
        Vector3 destination = new Vector3(0f, 0f, 0f);
        // skill.slot indexes SkillPosList, so every slot needs an entry there.
        destination = SkillPosList[skill.slot].transform.localPosition;

        twEquipSkillPos.to = destination;
    }

    /// <summary>
    /// 自动装备魔魂转移动画播放完成
    /// </summary>
    public void OnSkillEquipAniFinish() {
        isCurSkillEquiping = false;

        if (WaitingShowSkillList.Count > 0) {
            GameSkill skill = WaitingShowSkillList[0];
            WaitingShowSkillList.Remove(skill);
            ShowAutoEquipSkill(skill);
        }

    }

    /// <summary>
    /// 计算战力变化提示
    /// </summary>
    public void OnShowPowerChangeHint(NetProtocol.PlayerAllInfo info) {
        if (info == null) {
            return;
        }
        // A drop in power only updates mPower. A gain plays the power tween, then starts the
        // counting label after a delay in frames of (int)(0.2 / deltaTime) + 1; at 1/16-second
        // frames that is 3 + 1 = 4.
        if (mPower != info.power) {
            if (mPower < info.power) {
                int num = info.power - mPower;
                mPower = info.power;
                ptwShowPower.Play(true);
                DelayCallManager.Instance().AddDelay((msgArg) => { SetLabelHint((int)msgArg); }, num, 
                    (int)(0.2f/ UnityEngine.Time.deltaTime) + 1, true, false, true);

            } else {
                mPower = info.power;
            }
        }
    }

    /// <summary>
    /// 根据增长值，使用lerp插值出现文字增长效果。
    /// </summary>
    /// <param name="addnum"></param>
    private void SetLabelHint(int addnum) {
        // Starts the count from "0" toward the gain; Update advances it.
        cachedAddNum = addnum;
        powerLabelHint.gameObject.SetActive(true);
        powerLabelHint.text = "0";
        isStartHint = true;
        interval = Mathf.CeilToInt((float)cachedAddNum / (float)frameCount);
    }

    /// <summary>
    /// The label counts up by reading its own text back, adding interval and clamping to the
    /// target. It stops once the text equals the target string, so the text must hold only the
    /// number while counting.
    /// </summary>
    private void Update() {

        if (functionTimer != null) {
            functionTimer.Update();
        }

        //动画效果计算
        if (isStartHint) {
            //增长结束
            if (powerLabelHint.text == cachedAddNum.ToString()) {
                isStartHint = false;
            } else {//增长计算
                int curValueNum = int.Parse(powerLabelHint.text);
                curValueNum += interval;
                if (curValueNum > cachedAddNum) {
                    curValueNum = cachedAddNum;
                }
                powerLabelHint.text = curValueNum.ToString();
            }
        }



        //消除计算
        if (autoDisppeal && autoDisppeal && disppealTime != 0) {
            // Once server time reaches the deadline, the announcement advances as if the button
            // had been clicked, and funAniShow resets the deadline to 0 so this runs once.
            if (ManagerTemplate<TimeManager>.instance.CurServerTimeSec() >= disppealTime) {
                funAniShow();
            }
        }

    }

    #endregion

}

/// <summary>
/// 功能开启定时器
/// </summary>
public class FunctionTimer {
    /// <summary>
    /// 2秒
    /// </summary>
    private float time;
    /// <summary>
    /// Function ids currently flagged as about to open. The Contains check before adding keeps each
    /// id in the list at most once.
    /// </summary>
    private System.Collections.Generic.List<int> openFunction = new System.Collections.Generic.List<int>();
    /// <summary>
    /// 是否是每日活动
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> activityFun = new System.Collections.Generic.Dictionary<int, int>();
    public FunctionTimer() {
        init();
    }
    private void init() {
        activityFun.Add(52, 2);//竞技场
        activityFun.Add(63, 3);//试练塔
        activityFun.Add(84, 5);//远征军
        activityFun.Add(74, 4);//世界boss
    }

    /// <summary>
    /// Accumulates frame time and runs the removal pass, then the addition pass, every two seconds.
    /// Resetting to 0 drops any time past the two seconds.
    /// </summary>
    public void Update() {
        time += UnityEngine.Time.deltaTime;
        if (time >= 2) {
            time = 0;
            timeUnShow();
            timeShow();
        }
    }

    /// <summary>
    /// Ids in activityFun are removed when DailyActivityLogic reports them ended. Ids 85 and 99 are
    /// checked against their managers instead. The refresh event is sent when dispatch is true
    /// after the loop.
    /// </summary>
    private void timeUnShow() {
        if (openFunction.Count == 0) {
            return;
        }

        bool dispatch = false;
        // Removing from openFunction inside this loop is safe only because checkDailyActivityEnd
        // removes just the current entry and the bound is read on each pass; after a removal the next
        // entry shifts into i and is skipped until the next two-second check.
        for (int i = 0; i < openFunction.Count; i++) {
            int temp = openFunction[i];
            if (activityFun.ContainsKey(temp)) {
                dispatch = dispatch || checkDailyActivityEnd(activityFun[temp], temp);
            }
            //85 is gold miner   99 : escort
            else if (temp == 85) {
                dispatch = !ManagerTemplate<DungeonsManager>.instance.isGoldMinerWillOpen();
            } else if (temp == 99) {
                dispatch = !ManagerTemplate<EscortManager>.instance.IsEscortWillOpen;
            }
        }
        if (dispatch) {
            EventManager.instance.DispatchEvent(EventManager.instance, "SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT", new object[0]);
        }
    }

    /// <summary>
    /// Checks the activities in a fixed order and returns at the first one newly added, so at most
    /// one activity id is added per tick. Others that are ready are picked up on later ticks, two
    /// seconds apart.
    /// </summary>
    private void timeShow() {
        bool flag;
        //竞技场
        flag = checkDailyActivityOpen(2, 52);
        if (flag) {
            return;
        }
        //试练塔
        flag = checkDailyActivityOpen(3, 63);
        if (flag) {
            return;
        }
        //远征军
        flag = checkDailyActivityOpen(5, 84);
        if (flag) {
            return;
        }
        //世界boss
        flag = checkDailyActivityOpen(4, 74);
        if (flag) {
            return;
        }
        //护送
        flag = ManagerTemplate<EscortManager>.instance.IsEscortWillOpen;
        if (flag) {
            return;
        }
        //试炼之地
        flag = ManagerTemplate<DungeonsManager>.instance.isGoldMinerWillOpen();
    }

    /// <summary>
    /// 判断活动即将开启
    /// </summary>
    /// <param name="dailyActivityId"></param>
    /// <param name="fmId"></param>
    /// <returns></returns>
    private bool checkDailyActivityOpen(int dailyActivityId, int fmId) {
        // Skips ids already flagged. A newly flagged id also triggers the main-panel refresh
        // event.
        if (!openFunction.Contains(fmId)) {
            bool isWillOpen = DailyActivityLogic.isWillOpen(dailyActivityId, fmId);
            if (isWillOpen) {
                openFunction.Add(fmId);
                EventManager.instance.DispatchEvent(EventManager.instance, "SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT", new object[0]);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 判断活动已结束
    /// </summary>
    /// <param name="dailyActivityId"></param>
    /// <param name="fmId"></param>
    /// <returns></returns>
    private bool checkDailyActivityEnd(int dailyActivityId, int fmId) {
        // Only ids already in the list are checked, so an activity is never reported as ended
        // before it was flagged as opening.
        if (openFunction.Contains(fmId)) {
            bool isEnd = DailyActivityLogic.isEnd(dailyActivityId, fmId);
            if (isEnd) {
                openFunction.Remove(fmId);
                return true;
            }
        }
        return false;
    }
}
