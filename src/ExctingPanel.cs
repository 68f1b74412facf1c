/*
 * Builds the daily-activity list panel. On each enable it reads which game functions the player
 * owns, then fills one toggle row per activity from that activity's daily config: whether the row
 * is shown, its time-window text, its in-progress mark, its level lock, its title, its background
 * and its vertical position. It then sorts the grid alphabetically by the names those rows were
 * given. The row fillers share the scratch field tmpDailyActivityCfg and the dictionary
 * mDirIsInTime, which OnEnable clears first so that each row adds its key once. Toggle handlers,
 * wired once in Awake, show or hide a cloned detail view for the chosen activity. _FunPanel
 * selects a row by a function-type code, and the index of the open button in btnList decides which
 * daily red point is reported on a click or on disable.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using CfgWorldBossPanelInfoOpenTimes = Config.OpenEndTime;
using PlayTime = Config.TimeConfig;
using System;
using System.Linq;

/// <summary>
/// 日常活动
/// </summary>
public class ExctingPanel : Panel {
        /// <summary>
        /// Row spacing in local units. The row methods use the same literal 115 when they place
        /// each toggle at -115 × (order − 1), so a row with order 1 sits at y 0 and a row with
        /// order 3 sits at y -230.
        /// </summary>
        private const int toggleDistance = 115;

        //怪物攻城
        public UILabel startime_monster;
        /// <summary>
        /// Hidden by MonsterInfo on every refresh. The grandparent object of this label is the one
        /// that gets renamed so the alphabetic grid sort can order the monster row.
        /// </summary>
        public UILabel nIng_monster;

        //世界BOSS
        public UILabel startime_bossSerarch;
        public UILabel nIng_bossSerarch;

        public UILabel startime_worldboss;
        public UILabel nIng_worldboss;
        /// <summary>
        /// Shows the world boss panel config's startChance in parentheses. WorldBossInfo writes it
        /// only when the first table entry is present.
        /// </summary>
        public UILabel times_worldboss;

        //跨服争霸
        public UILabel startime_kingOfPk;
        public UILabel nIng_kingOfPk;

        //寻宝活动
        public UILabel starttime_treasure;
        public UILabel nIng_treasure;
        //藏宝图内容
        public ClonePrefab clone_TreasureMap;
        //藏宝图开关
        public UIToggle nTreasureMapTog;
        public GameObject nTreasureMapImg;
        public UILabel nTreasureMapTitle;

        //镖车押送
        public UILabel startime_dailyEscort;
        public UILabel nIng_dailyEscort;
        /// <summary>
        /// Shown only when EscortManager reports double escort rewards and the player meets the
        /// escort unlock level.
        /// </summary>
        public GameObject doubleIcon;

        //情报搜集
        public UILabel startime_dailyEscor_info;
        public UILabel nIng_dailyEscort_info;

        //跨服战场
        public UILabel startime_kuafu;
        public UILabel nIng_kuafu;

        //地下皇宫
        public UILabel starttime_underground_place;
        public UILabel nIng_underground_place;

        //符文宝藏
        public UILabel starttime_gold_miner;
        public UILabel nIng_gold_miner;

        /// <summary>
        /// Time-window label for the offer-task row. showOfferTaskInfo writes the coloured window
        /// text here, or the unlock-level text when the player's level is too low.
        /// </summary>
        public UILabel txtofferTaskStartTime;
        /// <summary>
        /// Hidden on every refresh. Its grandparent object carries the sort name for the offer-task
        /// row, just as the nIng labels do for the other rows.
        /// </summary>
        public UILabel txtOfferTaskStatus;

        //怪物攻城实例
        public ClonePrefab clone_monster;
        //世界BOSS实例
        public ClonePrefab clone_worldboss;
        //残暴BOSS实例
        public ClonePrefab clone_bossSearch;
        //跨服争霸实例
        public ClonePrefab clone_kingOfPk;
        //镖车押送实例
        public ClonePrefab clone_dailyEscort;
        //情报搜集实例
        public ClonePrefab clone_dailyEscort_info;
        //跨服战场实例
        public ClonePrefab clone_kuafu;
        // 悬赏任务实例
        public ClonePrefab clone_offer_task;
        //得得宝藏实例
        public ClonePrefab clone_underground_place;
        //符文宝藏实例
        public ClonePrefab clone_gold_miner;
        

        /// <summary>
        /// Scrolled by ScrollTo so that a row selected through _FunPanel, when it lies well down
        /// the grid, comes into view.
        /// </summary>
        public UIScrollView nScrollView;

        //怪物攻城开关
        public UIToggle nMosterTog;
        //世界BOSS开关
        public UIToggle nWorldBossTog;
        //残暴BOSS开关
        public UIToggle nBossSearchTog;
        //跨服争霸开关
        public UIToggle nKingOfPkTog;
        //镖车押送开关
        public UIToggle nDailyEscortTog;
        //情报搜集开关
        public UIToggle nDailyEscortTog_info;
        //跨服战场开关
        public UIToggle nKuafuTog;
        // 悬赏任务开关
        public UIToggle nOfferTaskTog;
        //得得宝藏开关
        public UIToggle nUndergroundPlaceTog;
        //符文宝藏开关
        public UIToggle nGoldMinerTog;

        /// <summary>
        /// In-progress marks, one per row. Each row method shows its mark only while the activity
        /// is inside a time window, and for most rows only when a related function flag or level
        /// check also passes.
        /// </summary>
        public GameObject nMosterImg;
        public GameObject nWorldBossImg;
        public GameObject nBossSearchImg;
        public GameObject nKingOfPkImg;
        public GameObject nDailyEscortImg;
        public GameObject nDailyEscortImg_info;
        public GameObject nKuafuImg;
        public GameObject nOfferTaskImg;
        public GameObject nUndergroundPlaceImg;
        public GameObject nGoldMinerImg;

        /// <summary>
        /// Row titles. Each takes its text from the config name and is coloured colorC when the
        /// level requirement is met, or colorA when it is not.
        /// </summary>
        public UILabel nMosterTitle;
        public UILabel nWorldBossTitle;
        public UILabel nBossSearchTitle;
        public UILabel nKingOfPkTitle;
        public UILabel nDailyEscortTitle;
        public UILabel nDailyEscortTitle_info;
        public UILabel nKuafuTitle;
        public UILabel nOfferTaskTitle;
        public UILabel nUndergroundPlaceTitle;
        public UILabel nGoldMinerTitle;

        /// <summary>
        /// Row backgrounds, loaded on each refresh from UI/Texture/Activity/ followed by the
        /// config's resId and cast to Texture.
        /// </summary>
        public UITexture ttMonsterBg;
        public UITexture ttWorldBossBg;
        public UITexture ttBossSearchBg;
        public UITexture ttKingOfPkBg;
        public UITexture ttDailyEscortBg;
        public UITexture ttDailyEscortInfoBg;
        public UITexture ttKuafuBg;
        public UITexture ttOfferTaskBg;
        public UITexture ttTreasureMapBg;
        public UITexture ttUndergroundPlaceBg;
        public UITexture ttGoldMinerBg;

        //世界Boss模板
        private Config.CfgWorldBossPanelInfo wbcfg;
        //幸运爆点模板
        private Config.RandomEventContentTbl _luckytpl;

        /// <summary>
        /// Set by showOfferTaskInfo and read by IsOpenOfferTask and GetOfferTaskTime. It stays null
        /// until a refresh has found the offer-task config and passed its display check.
        /// </summary>
        private CfgDailyActivity offerTaskCfg = null;

        //场景开启模板
        private ActiveSceneTemplate ast;

        /// <summary>
        /// Found in Awake at ToggleGroup/Scroll View/grid. OnEnable sorts its children
        /// alphabetically by name, so the name prefixes set by the row methods decide the visible
        /// order. ScrollTo reads its cellHeight.
        /// </summary>
        private UIGrid mGrid;

        /// <summary>
        /// Each IsOpen flag is recomputed by CheckFunctionOpen on every enable. The paired BeenOpen
        /// flag makes BindRedPoint bind that red point key at most once per panel instance.
        /// </summary>
        private bool GWGCIsOpen = false;
        private bool GWGCBeenOpen = false;

        private bool SJBossIsOpen = false;
        private bool SJBossBeenOpen = false;

        private bool PKZWIsOpen = false;
        private bool PKZWBeenOpen = false;

        /// <summary>
        /// The escort flag has no BeenOpen partner, so BindRedPoint binds the DailyEscort_common
        /// key again on every call while escort is open.
        /// </summary>
        private bool DailyEscortIsOpen = false;
        private bool CollectInfoIsOpen = false;
        private bool CollectInfoBeenOpen = false;

        //申创任务
        private bool OfferTaskIsOpen = false;
        private bool OfferTaskBeenOpen = false;

        //藏宝图
        private bool TreasureMapIsOpen = false;
        private bool TreasureMapBeenOpen = false;

        //跨服战场
        private bool CrossServiceBattleIsOpen = false;
        private bool CrossServiceBattleBeenOpen = false;

        /// <summary>
        /// Scratch config shared by every row method. Each method overwrites it as its first step,
        /// so the value only means something inside the method that just set it.
        /// </summary>
        private CfgDailyActivity tmpDailyActivityCfg;

        /// <summary>
        /// Filled once in Awake by AddButton. Positions in this list are the indices that
        /// _initOpenIndex holds and that _OnClickDailyRedPoint takes.
        /// </summary>
        private List<UIButton> btnList = new List<UIButton>();
        /// <summary>
        /// The value -1 means no open button has been recorded. _SetInitOpenIndex fills it, and
        /// _OnDisable and _OnClickBtn report it.
        /// </summary>
        private int _initOpenIndex = -1;

        /// <summary>
        /// Grid children that carry a GrayItem, collected in Awake. Each child's GrayItem sits at
        /// the same index in mListGrayItem.
        /// </summary>
        private List<GameObject> mAllChild = new List<GameObject>();
        private List<GrayItem> mListGrayItem = new List<GrayItem>();
        /// <summary>
        /// Maps each shown row's toggle object to whether its activity is inside a time window
        /// right now. Dictionary.Add throws on a repeated key, so OnEnable must clear this before
        /// the row methods refill it.
        /// </summary>
        private Dictionary<GameObject, bool> mDirIsInTime = new Dictionary<GameObject, bool>();

        /// <summary>
        /// Rebuilds every row each time the panel becomes active. The function flags are read first
        /// because the row methods use them to decide the in-progress marks.
        /// </summary>
        private void OnEnable() {
            mDirIsInTime.Clear();
            // Loads scene open-time template 13 into ast. OpenTime reads it, and OpenTime returns
            // an empty string when the template is null.
            ast = ManagerTemplate<DungeonsManager>.instance.GetSceneOpenTimeTemplate(13);
            // On the first enable offerTaskCfg is still null at this point, so IsOpenOfferTask
            // returns false. Later enables use the config that the previous showOfferTaskInfo call
            // stored.
            CheckFunctionOpen();
            MonsterInfo();
            WorldBossInfo();
            BossSearchInfo();
            KingOfPkInfo();
            DailyEscortInfo();
            KuafuInfo();
            DailyEscortInfo_information();
            TreasureMapInfo();
            showOfferTaskInfo();

            UndergroundPlaceInfo();
            GoldMinerInfo();

            // Refreshes the daily red points through DungeonsManager once all rows are filled.
            UpdateAllShine();

            // The sort must come after the row methods, since they set the child names it
            // compares. The prefixes are a for all-day, b for inside a window, c for outside one
            // and d for level-locked. Each prefix is followed by start-time or level digits and
            // the config order.
            mGrid.sorting = UIGrid.Sorting.Alphabetic;
            mGrid.Reposition();
            // Re-enables every button in btnList once the refresh is done.
            btnList.ForEach(e => {
                e.isEnabled = true;
            });
        }

        /// <summary>
        /// Binds each red point key to its toggle button's hint while the matching function is
        /// open. The BeenOpen flags stop repeat binding for every key except the escort one.
        /// </summary>
        private void BindRedPoint() {
            if (GWGCIsOpen && !GWGCBeenOpen) {
                ManagerTemplate<RedPointManager>.instance.bindView("GWGC_RICHANG", nMosterTog.GetComponent<UIButton>().hint);
                GWGCBeenOpen = true;
            }

            if (SJBossIsOpen && !SJBossBeenOpen) {
                ManagerTemplate<RedPointManager>.instance.bindView("SJBS_RICHANG", nWorldBossTog.GetComponent<UIButton>().hint);
                SJBossBeenOpen = true;
            }

            if (PKZWIsOpen && !PKZWBeenOpen) {
                ManagerTemplate<RedPointManager>.instance.bindView("PKZW_RICHANG", nKingOfPkTog.GetComponent<UIButton>().hint);
                PKZWBeenOpen = true;
            }

            if (DailyEscortIsOpen) {
                ManagerTemplate<RedPointManager>.instance.bindView("DailyEscort_common", nDailyEscortTog.GetComponent<UIButton>().hint);
            }

            if (CollectInfoIsOpen && !CollectInfoBeenOpen) {
                ManagerTemplate<RedPointManager>.instance.bindView("DailyEscort_letter", nDailyEscortTog_info.GetComponent<UIButton>().hint);
                CollectInfoBeenOpen = true;
            }
            if (OfferTaskIsOpen && !OfferTaskBeenOpen) {
                ManagerTemplate<RedPointManager>.instance.bindView("OFFER_TASK_RED_POINT", nOfferTaskTog.GetComponent<UIButton>().hint);
                OfferTaskBeenOpen = true;
            }
            if (TreasureMapIsOpen && !TreasureMapBeenOpen) {
                ManagerTemplate<RedPointManager>.instance.bindView("TREASURE_MAP", nTreasureMapTog.GetComponent<UIButton>().hint);
                TreasureMapBeenOpen = true;
            }

            if (CrossServiceBattleIsOpen && !CrossServiceBattleBeenOpen) {
                ManagerTemplate<RedPointManager>.instance.bindView("CROSS_SERVICE_BATTLE", nKuafuTog.GetComponent<UIButton>().hint);
                CrossServiceBattleBeenOpen = true;
            }
        }
        /// <summary>
        /// 判断玩家是否已开启
        /// </summary>
        private void CheckFunctionOpen() {
            // PK open state comes from PKSceneLogic. The other flags come from the player's owned
            // function ids, which are the same ids the row methods pass to GetFmOpenLv for their
            // level checks.
            PKZWIsOpen = PKSceneLogic.IsPKSceneOpen();
            CollectInfoIsOpen = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(100);
            CrossServiceBattleIsOpen = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(74);
            DailyEscortIsOpen = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(99);
            TreasureMapIsOpen = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(104);
            GWGCIsOpen = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(52);
            SJBossIsOpen = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(63);          
            OfferTaskIsOpen = IsOpenOfferTask();
        }
        /// <summary>
        /// Runs once, from Awake, so each toggle's onChange gets one handler. Every handler reads
        /// its toggle's value and shows or hides the matching detail clone.
        /// </summary>
        private void AddEventDelegate() {
            EventDelegate.Add(nMosterTog.onChange, ShowMonsterAttackPanel);
            EventDelegate.Add(nWorldBossTog.onChange, ShowWorldBossPanel);
            EventDelegate.Add(nBossSearchTog.onChange, ShowBossSearchPanel);
            EventDelegate.Add(nKingOfPkTog.onChange, ShowKingOfPkPanel);
            EventDelegate.Add(nDailyEscortTog.onChange, ShowDailyEscortPanel);
            EventDelegate.Add(nTreasureMapTog.onChange, ShowTreasureMap);
            EventDelegate.Add(nDailyEscortTog_info.onChange, ShowDailyEscortPanel_info);
            EventDelegate.Add(nKuafuTog.onChange, ShowKuafuPanel);
            EventDelegate.Add(nOfferTaskTog.onChange, ShowOfferTaskPanel);
            EventDelegate.Add(nUndergroundPlaceTog.onChange, ShowUndergroundPlacePanel);
            EventDelegate.Add(nGoldMinerTog.onChange, ShowGoldMinerPanel);
        }

        /// <summary>
        /// Ten buttons. The order fixes each index: 0 KingOfPk, 1 BossSearch, 2 Monster, 3
        /// DailyEscort, 4 OfferTask, 5 DailyEscort info, 6 Kuafu, 7 TreasureMap, 8 WorldBoss, 9
        /// UndergroundPlace. Reordering changes what every stored index refers to.
        /// </summary>
        void AddButton() {
            btnList.Add(nKingOfPkTog.GetComponent<UIButton>());
            btnList.Add(nBossSearchTog.GetComponent<UIButton>());
            btnList.Add(nMosterTog.GetComponent<UIButton>());
            btnList.Add(nDailyEscortTog.GetComponent<UIButton>());

            btnList.Add(nOfferTaskTog.GetComponent<UIButton>());
            btnList.Add(nDailyEscortTog_info.GetComponent<UIButton>());
            btnList.Add(nKuafuTog.GetComponent<UIButton>());
            btnList.Add(nTreasureMapTog.GetComponent<UIButton>());
            btnList.Add(nWorldBossTog.GetComponent<UIButton>());

            btnList.Add(nUndergroundPlaceTog.GetComponent<UIButton>());
        }

        /// <summary>
        /// Hides the base Awake with new. It fills btnList, wires the toggle handlers, binds all
        /// red point keys, then indexes the grid's GrayItem children.
        /// </summary>
        new void Awake() {
            AddButton();
            AddEventDelegate();

            // Binds every key here whether or not its function is open. This includes BOSS_SEARCH,
            // which BindRedPoint does not handle.
            ManagerTemplate<RedPointManager>.instance.bindView("GWGC_RICHANG", nMosterTog.GetComponent<UIButton>().hint);
            ManagerTemplate<RedPointManager>.instance.bindView("SJBS_RICHANG", nWorldBossTog.GetComponent<UIButton>().hint);
            ManagerTemplate<RedPointManager>.instance.bindView("PKZW_RICHANG", nKingOfPkTog.GetComponent<UIButton>().hint);
            ManagerTemplate<RedPointManager>.instance.bindView("DailyEscort_common", nDailyEscortTog.GetComponent<UIButton>().hint);
            ManagerTemplate<RedPointManager>.instance.bindView("DailyEscort_letter", nDailyEscortTog_info.GetComponent<UIButton>().hint);
            ManagerTemplate<RedPointManager>.instance.bindView("OFFER_TASK_RED_POINT", nOfferTaskTog.GetComponent<UIButton>().hint);           
            ManagerTemplate<RedPointManager>.instance.bindView("TREASURE_MAP", nTreasureMapTog.GetComponent<UIButton>().hint);
            ManagerTemplate<RedPointManager>.instance.bindView("CROSS_SERVICE_BATTLE", nKuafuTog.GetComponent<UIButton>().hint);
            ManagerTemplate<RedPointManager>.instance.bindView("BOSS_SEARCH", nBossSearchTog.GetComponent<UIButton>().hint);

            // OnEnable and ScrollTo use mGrid directly, so the grid must exist at this path.
            mGrid = UIUtil.FindFromChild<UIGrid>(this.gameObject, "ToggleGroup/Scroll View/grid");
            GameObject gridContent = mGrid.gameObject;
            for (int i = 0; i < gridContent.transform.childCount; i++) {
                GameObject child = gridContent.transform.GetChild(i).gameObject;
                GrayItem item = child.GetComponent<GrayItem>();
                // Children without a GrayItem are left out of both lists, which keeps mAllChild
                // and mListGrayItem aligned index by index.
                if (item != null) {
                    mAllChild.Add(child);
                    mListGrayItem.Add(item);
                }
            }
        }

        /// <summary>
        /// Opens the once-only PVP_SHOP red point only when its switch is on and the cross-server
        /// battle manager reports the battle open when asked with false.
        /// </summary>
        void _UpdateOnceRedPoint()
        {
            if (RedPointSwitch.PVP_SHOP && ManagerTemplate<CrossServiceBattleManager>.instance.IsOpenCrossBattle(false))
            {
                ManagerTemplate<RedPointManager>.instance.openOnceState("PVP_SHOP");
            }
        }
        #region OnDisable 需要再调用一次
        /// <summary>
        /// When the panel is disabled, reports the recorded open button's daily red point as
        /// clicked.
        /// </summary>
        override protected void _OnDisable()
        {
            _OnClickDailyRedPoint(_initOpenIndex);
        }

        void _OnClickDailyRedPoint(int index) {
            // Ignores -1, any index outside btnList and any button whose hint is null, so callers
            // may pass unchecked values.
            if (index >= 0 && index < btnList.Count && null != btnList[index].hint)
            {
                ManagerTemplate<RedPointManager>.instance.OnClickDailyRedPoint(btnList[index].hint.id);
            }
        }

        /// <summary>
        /// Finds the clicked button's index, which is -1 if it is not in btnList. It then reports
        /// the recorded initial button and the clicked one, in that order.
        /// </summary>
        void _OnClickBtn(GameObject go) {
            int index = btnList.FindIndex(it => {
                return it.gameObject == go;
            });
            _OnClickDailyRedPoint(_initOpenIndex);
            _OnClickDailyRedPoint(index);
        }
        #endregion

        /// <summary>
        /// 刷新红点
        /// </summary>
        void UpdateAllShine() {
            // The red point state for this panel is computed in DungeonsManager. This panel only
            // triggers it, after a refresh and after _FunPanel.
            ManagerTemplate<DungeonsManager>.instance.UpdateShineFor_RiChang();
        }


        #region  BossSearch
        /// <summary>
        /// 显示BOSS详情
        /// </summary>
        public void ShowBossSearchPanel() {
            // Toggle handler. Switching on activates the clone before casting its instance to
            // BossSearchView and refreshing it; switching off only deactivates the clone.
            if (nBossSearchTog.value == true) {
                clone_bossSearch.SetActive(true);
                ((BossSearchView)clone_bossSearch.instance).setInfo();
            } else {
                clone_bossSearch.SetActive(false);
            }
        }
        #endregion

        #region  KingOfPk
        /// <summary>
        /// 显示跨服争霸详情
        /// </summary>
        public void ShowKingOfPkPanel() {
            // Switching on activates the clone and refreshes it as a KingOfPkView. _FunPanel also
            // calls this handler directly.
            if (nKingOfPkTog.value == true) {
                clone_kingOfPk.SetActive(true);
                ((KingOfPkView)clone_kingOfPk.instance).setInfo();
            } else {
                clone_kingOfPk.SetActive(false);
            }
        }
        #endregion
        #region  DailyEscort
        /// <summary>
        /// 显示运镖详情
        /// </summary>
        public void ShowDailyEscortPanel() {
            // The escort and information-gathering rows share DailyEscortView. This handler passes
            // true, and the information handler below passes false.
            if (nDailyEscortTog.value == true) {
                clone_dailyEscort.SetActive(true);
                ((DailyEscortView)clone_dailyEscort.instance).setInfo(true);
            } else {
                clone_dailyEscort.SetActive(false);
            }
        }
        public void ShowDailyEscortPanel_info() {
            // Same pattern on its own clone, with setInfo(false).
            if (nDailyEscortTog_info.value == true) {
                clone_dailyEscort_info.SetActive(true);
                ((DailyEscortView)clone_dailyEscort_info.instance).setInfo(false);
            } else {
                clone_dailyEscort_info.SetActive(false);
            }
        }
        #endregion
        #region  Kuafu
        /// <summary>
        /// 显示跨服详情
        /// </summary>
        public void ShowKuafuPanel() {
            // Passes 4 and 74 to setInfo. These are the same activity config id and level function
            // id that KuafuInfo uses.
            if (nKuafuTog.value == true) {
                clone_kuafu.SetActive(true);
                ((KuafuPanel)clone_kuafu.instance).setInfo(4, 74);
            } else {
                clone_kuafu.SetActive(false);
            }
        }
        #endregion
        #region  地下皇宫
        public void ShowUndergroundPlacePanel()
        {
            // Passes 10 and 114, which match the config id and level function id in
            // UndergroundPlaceInfo.
            if (nUndergroundPlaceTog.value == true)
            {
                clone_underground_place.SetActive(true);
                ((UndergroundPalacePanel)clone_underground_place.instance).setInfo(10, 114);
            }
            else
            {
                clone_underground_place.SetActive(false);
            }
        }
        #endregion
        #region  符文宝藏
        private void ShowGoldMinerPanel()
        {
            // Passes 11 and 85, which match the config id and level function id in GoldMinerInfo.
            if (nGoldMinerTog.value == true)
            {
                clone_gold_miner.SetActive(true);
                ((GoldMinerPanel)clone_gold_miner.instance).setInfo(11, 85);
            }
            else
            {
                clone_gold_miner.SetActive(false);
            }
        }
        #endregion
        #region  MonsterAttack
        /// <summary>
        /// 显示怪物攻城详情
        /// </summary>
        public void ShowMonsterAttackPanel() {
            // Activates the clone and refreshes it as a MonsterAttackView, whose method is SetInfo
            // with a capital S.
            if (nMosterTog.value == true) {
                clone_monster.SetActive(true);
                ((MonsterAttackView)(clone_monster.instance)).SetInfo();
            } else {
                clone_monster.SetActive(false);
            }
        }



        #endregion

        #region  WorldBoss

        /// <summary>
        /// 显示世界BOSS详情
        /// </summary>
        public void ShowWorldBossPanel() {
            // Activates the clone and refreshes it as a WorldBossView when the toggle turns on;
            // hides it otherwise.
            if (nWorldBossTog.value == true) {
                clone_worldboss.SetActive(true);
                ((WorldBossView)clone_worldboss.instance).SetInfo();
            } else {
                clone_worldboss.SetActive(false);
            }
        }

        #endregion

        #region 寻宝活动 大地宝藏          
        /// <summary>
        /// 显示藏宝图详情
        /// </summary>
        private void ShowTreasureMap() {
            // The clone's visibility follows the toggle value directly. The view is refreshed
            // through UpdateInfo only when the toggle turns on.
            clone_TreasureMap.SetActive(nTreasureMapTog.value);
            if (nTreasureMapTog.value) {
                ((TreasureMapView)clone_TreasureMap.instance).UpdateInfo();
            }
        }
        #endregion

        /// <summary>
        /// 获取日常活动的时间段以及状态
        /// </summary>
        /// <param name="cfg">日常活动配置档</param>
        /// <param name="isInTime">可进入时段标志</param>
        public static string GetActivityOpenTime(CfgDailyActivity cfg, ref bool isInTime) {
            // Starts as not in time. Only the all-day case and a matching window set it to true.
            isInTime = false;
            string str = string.Empty;
            // No windows means all day. The method returns 全天 with isInTime true, and callers
            // detect this case by comparing the returned string.
            if (cfg.time.Count <= 0) {
                str = "全天";
                isInTime = true;
            } else {
                for (int i = 0; i < cfg.time.Count; i++) {
                    // Config times are HHMM integers turned into minutes since midnight. For
                    // example, 1930 gives 19 × 60 + 30 = 1170.
                    int timeOpen = cfg.time[i].openTime / 100 * 60 + cfg.time[i].openTime % 100;
                    int timeEnd = cfg.time[i].closeTime / 100 * 60 + cfg.time[i].closeTime % 100;
                    int hour, minute, second;
                    // Reads the clock on every loop pass. Only the hour and minute are used.
                    ManagerTemplate<TimeManager>.instance.GetTimeFormat(out hour, out minute, out second);
                    int timeCur = hour * 60 + minute;
                    // Windows are scanned in list order. Before a window's start the method shows
                    // that window and stops. With windows 10:00-11:00 and 14:00-15:00 at 12:00,
                    // the first window is passed, the second is shown, and isInTime stays false.
                    if (timeCur < timeOpen)//当前时间在今日第一个开放时段前
                    {
                        str = string.Empty;
                        str += TimeTool.GetTimeStr(timeOpen) + "-" + TimeTool.GetTimeStr(timeEnd) + " ";
                        break;
                    } else if (timeCur > timeEnd) {
                        str = string.Empty;
                        if (i == cfg.time.Count - 1)//当前时间在今日最后一个开放时段后
                        {
                            str += TimeTool.GetTimeStr(timeOpen) + "-" + TimeTool.GetTimeStr(timeEnd) + " ";
                        }
                        continue;
                    } else if (timeCur >= timeOpen && timeCur <= timeEnd) {
                        isInTime = true;
                        str += TimeTool.GetTimeStr(timeOpen) + "-" + TimeTool.GetTimeStr(timeEnd) + " ";
                        if (isInTime) break;
                    }
                }
            }
            // A non-empty result ends with a space. Callers split it on '-' and then ':', and take
            // the first two parts as the start hour and minute digits for the row name.
            return str;
        }

        /// <summary>
        /// 残暴BOSS
        /// </summary>
        private void BossSearchInfo() {
            // Function 49 gates this row's in-progress mark and also supplies its unlock level.
            bool bFmOpen = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(49);
            // Uses config id 1. A missing config or a display value of 0 hides the whole row,
            // returns early, and leaves the row out of mDirIsInTime.
            tmpDailyActivityCfg = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(1);
            if (tmpDailyActivityCfg == null) {
                nBossSearchTog.gameObject.SetActive(false);
                return;
            } else if (tmpDailyActivityCfg.display == 0) {
                nBossSearchTog.gameObject.SetActive(false);
                return;
            } else
                nBossSearchTog.gameObject.SetActive(true);

            // The status label is always hidden; only the start-time label and the mark show the
            // row's time state.
            nIng_bossSerarch.gameObject.SetActive(false);
            bool isInTime = false;
            string str = GetActivityOpenTime(tmpDailyActivityCfg, ref isInTime);
            // Builds the sort name: a plus the order for all day; otherwise b when inside a window
            // or c when outside, then the start hour and minute digits, then the order. A window
            // text starting 19:30, outside the window, with order 2 gives c19302.
            if (str == "全天") {
                nIng_bossSerarch.transform.parent.parent.gameObject.name = "a" + tmpDailyActivityCfg.order;
            } else {
                string lockLevel = isInTime ? "b" : "c";
                string[] strArr = str.Split('-');
                string[] timeArr = strArr[0].Split(':');
                nIng_bossSerarch.transform.parent.parent.gameObject.name = lockLevel + timeArr[0] + timeArr[1] + tmpDailyActivityCfg.order;
            }
            // Text inside a window is prefixed with colorString06, and text outside one with
            // colorStringA.
            startime_bossSerarch.text = (isInTime ? ColorConst.colorString06 : ColorConst.colorStringA) + str;
            nBossSearchImg.gameObject.SetActive(isInTime && bFmOpen);
            // The entry is added before the level check, so a level-locked row still records its
            // time state.
            mDirIsInTime.Add(nBossSearchTog.gameObject, isInTime);
            int openLevel = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(49);
            // The player must be at or above the unlock level of function 49 for the row to count
            // as level-open.
            bool isLvOpen = PlayerManager.me.lv >= openLevel;
            nBossSearchTitle.color = isLvOpen ? ColorConst.colorC : ColorConst.colorA;
            if (tmpDailyActivityCfg != null) {
                nBossSearchTitle.text = tmpDailyActivityCfg.name;
                ttBossSearchBg.mainTexture = Pool.GetPrefab("UI/Texture/Activity/" + tmpDailyActivityCfg.resId) as Texture;
            }
            if (!isLvOpen) {
                // Below the unlock level, the time text is replaced by the level requirement and
                // the name takes the d prefix, which puts the row after every a, b and c name.
                // Level 40 with order 2 gives d402.
                startime_bossSerarch.text = "(等级达到" + openLevel + "开启)";
                nIng_bossSerarch.transform.parent.parent.gameObject.name = "d" + openLevel.ToString() + tmpDailyActivityCfg.order;
            }
            // Grays the row while it is locked. The toggle must have a GrayItem somewhere in its
            // children.
            nBossSearchTog.gameObject.GetComponentInChildren<GrayItem>().playGray(!isLvOpen);
            //调整按钮位置根据order
            nBossSearchTog.transform.localPosition = Vector3.down * 115f * (tmpDailyActivityCfg.order - 1);
        }

        /// <summary>
        /// 跨服争霸
        /// </summary>
        private void KingOfPkInfo() {
            // Config, unlock level and level-open state all come from PKSceneLogic instead of
            // EscortManager and PlayerManager.
            tmpDailyActivityCfg = PKSceneLogic.GetPKSceneConfig();
            if (tmpDailyActivityCfg == null) {
                nKingOfPkTog.gameObject.SetActive(false);
                return;
            } else if (tmpDailyActivityCfg.display == 0) {
                nKingOfPkTog.gameObject.SetActive(false);
                return;
            } else
                nKingOfPkTog.gameObject.SetActive(true);

            nIng_kingOfPk.gameObject.SetActive(false);
            bool isInTime = false;
            string str = GetActivityOpenTime(tmpDailyActivityCfg, ref isInTime);
            if (str == "全天") {
                nIng_kingOfPk.transform.parent.parent.gameObject.name = "a" + tmpDailyActivityCfg.order;
            } else {
                string lockLevel = isInTime ? "b" : "c";
                string[] strArr = str.Split('-');
                string[] timeArr = strArr[0].Split(':');
                nIng_kingOfPk.transform.parent.parent.gameObject.name = lockLevel + timeArr[0] + timeArr[1] + tmpDailyActivityCfg.order;
            }
            startime_kingOfPk.text = (isInTime ? ColorConst.colorString06 : ColorConst.colorStringA) + str;
            // The mark needs the row to be inside a window and PKZWIsOpen to be set. PKZWIsOpen is
            // read from PKSceneLogic in CheckFunctionOpen.
            nKingOfPkImg.gameObject.SetActive(isInTime && PKZWIsOpen);
            mDirIsInTime.Add(nKingOfPkTog.gameObject, isInTime);
            int openLevel = PKSceneLogic.GetPKSceneLevel();
            // PKSceneLogic decides level-open itself here; this row does not compare the player's
            // level.
            bool isLvOpen = PKSceneLogic.IsLvOpen();
            nKingOfPkTitle.color = isLvOpen ? ColorConst.colorC : ColorConst.colorA;
            if (tmpDailyActivityCfg != null) {
                nKingOfPkTitle.text = tmpDailyActivityCfg.name;
                ttKingOfPkBg.mainTexture = Pool.GetPrefab("UI/Texture/Activity/" + tmpDailyActivityCfg.resId) as Texture;
            }
            if (!isLvOpen) {
                startime_kingOfPk.text = "(等级达到" + openLevel + "开启)";
                nIng_kingOfPk.transform.parent.parent.gameObject.name = "d" + openLevel.ToString() + tmpDailyActivityCfg.order;
            }
            nKingOfPkTog.gameObject.GetComponentInChildren<GrayItem>().playGray(!isLvOpen);
            //调整按钮位置根据order
            nKingOfPkTog.transform.localPosition = Vector3.down * 115f * (tmpDailyActivityCfg.order - 1);
        }

        /// <summary>
        /// 情报搜集
        /// </summary>
        private void DailyEscortInfo_information() {
            // Uses config id 9, and function 100 for its unlock level.
            tmpDailyActivityCfg = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(9);
            if (tmpDailyActivityCfg == null) {
                nDailyEscortTog_info.gameObject.SetActive(false);
                return;
            } else if (tmpDailyActivityCfg.display == 0) {
                nDailyEscortTog_info.gameObject.SetActive(false);
                return;
            } else
                nDailyEscortTog_info.gameObject.SetActive(true);


            nIng_dailyEscort_info.gameObject.SetActive(false);
            bool isInTime = false;
            string str = GetActivityOpenTime(tmpDailyActivityCfg, ref isInTime);
            if (str == "全天") {
                nIng_dailyEscort_info.transform.parent.parent.gameObject.name = "a" + tmpDailyActivityCfg.order;
            } else {
                string lockLevel = isInTime ? "b" : "c";
                string[] strArr = str.Split('-');
                string[] timeArr = strArr[0].Split(':');
                nIng_dailyEscort_info.transform.parent.parent.gameObject.name = lockLevel + timeArr[0] + timeArr[1] + tmpDailyActivityCfg.order;
            }
            startime_dailyEscor_info.text = (isInTime ? ColorConst.colorString06 : ColorConst.colorStringA) + str;
            // Recorded before the level check, so a locked information row still has its time
            // state in mDirIsInTime.
            mDirIsInTime.Add(nDailyEscortTog_info.gameObject, isInTime);

            int openLevel = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(100);
            bool isLvOpen = PlayerManager.me.lv >= openLevel;
            nDailyEscortTitle_info.color = isLvOpen ? ColorConst.colorC : ColorConst.colorA;
            if (tmpDailyActivityCfg != null) {
                nDailyEscortTitle_info.text = tmpDailyActivityCfg.name;
                ttDailyEscortInfoBg.mainTexture = Pool.GetPrefab("UI/Texture/Activity/" + tmpDailyActivityCfg.resId) as Texture;
            }
            if (!isLvOpen) {
                startime_dailyEscor_info.text = "(等级达到" + openLevel + "开启)";
                nIng_dailyEscort_info.transform.parent.parent.gameObject.name = "d" + openLevel.ToString() + tmpDailyActivityCfg.order;
            }
            // The mark needs the row to be inside a window, function 100 to be owned and the level
            // to be met. It is set after the level check, while several other rows set their mark
            // before it.
            nDailyEscortImg_info.gameObject.SetActive(isInTime && CollectInfoIsOpen && isLvOpen);
            nDailyEscortTog_info.gameObject.GetComponentInChildren<GrayItem>().playGray(!isLvOpen);
            //调整按钮位置根据order
            nDailyEscortTog_info.transform.localPosition = Vector3.down * 115f * (tmpDailyActivityCfg.order - 1);
        }
        /// <summary>
        /// 跨服战场
        /// </summary>
        private void KuafuInfo() {
            // Uses config id 4, and function 74 for the level check and the mark flag.
            tmpDailyActivityCfg = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(4);
            if (tmpDailyActivityCfg == null) {
                nKuafuTog.gameObject.SetActive(false);
                return;
            } else if (tmpDailyActivityCfg.display == 0) {
                nKuafuTog.gameObject.SetActive(false);
                return;
            } else
                nKuafuTog.gameObject.SetActive(true);


            nIng_kuafu.gameObject.SetActive(false);
            bool isInTime = false;
            string str = GetActivityOpenTime(tmpDailyActivityCfg, ref isInTime);
            if (str == "全天") {
                nIng_kuafu.transform.parent.parent.gameObject.name = "a" + tmpDailyActivityCfg.order;
            } else {
                string lockLevel = isInTime ? "b" : "c";
                string[] strArr = str.Split('-');
                string[] timeArr = strArr[0].Split(':');
                nIng_kuafu.transform.parent.parent.gameObject.name = lockLevel + timeArr[0] + timeArr[1] + tmpDailyActivityCfg.order;
            }
            startime_kuafu.text = (isInTime ? ColorConst.colorString06 : ColorConst.colorStringA) + str;
            // The mark shows when the row is inside a window and CrossServiceBattleIsOpen, read
            // from function 74, is set.
            nKuafuImg.gameObject.SetActive(isInTime && CrossServiceBattleIsOpen);
            mDirIsInTime.Add(nKuafuTog.gameObject, isInTime);
            int openLevel = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(74);
            bool isLvOpen = PlayerManager.me.lv >= openLevel;
            nKuafuTitle.color = isLvOpen ? ColorConst.colorC : ColorConst.colorA;
            if (tmpDailyActivityCfg != null) {
                nKuafuTitle.text = tmpDailyActivityCfg.name;
                ttKuafuBg.mainTexture = Pool.GetPrefab("UI/Texture/Activity/" + tmpDailyActivityCfg.resId) as Texture;
            }
            if (!isLvOpen) {
                startime_kuafu.text = "(等级达到" + openLevel + "开启)";
                nIng_kuafu.transform.parent.parent.gameObject.name = "d" + openLevel.ToString() + tmpDailyActivityCfg.order;
            }
            nKuafuTog.gameObject.GetComponentInChildren<GrayItem>().playGray(!isLvOpen);
            //调整按钮位置根据order
            nKuafuTog.transform.localPosition = Vector3.down * 115f * (tmpDailyActivityCfg.order - 1);
        }
        /// <summary>
        /// 地下皇宫
        /// </summary>
        private void UndergroundPlaceInfo()
        {
            // Uses config id 10, and function 114 for the unlock level.
            tmpDailyActivityCfg = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(10);
            if (tmpDailyActivityCfg == null)
            {
                nUndergroundPlaceTog.gameObject.SetActive(false);
                return;
            }
            else if (tmpDailyActivityCfg.display == 0)
            {
                nUndergroundPlaceTog.gameObject.SetActive(false);
                return;
            }
            else
                nUndergroundPlaceTog.gameObject.SetActive(true);


            nIng_underground_place.gameObject.SetActive(false);
            bool isInTime = false;
            string str = GetActivityOpenTime(tmpDailyActivityCfg, ref isInTime);
            if (str == "全天")
            {
                nIng_underground_place.transform.parent.parent.gameObject.name = "a" + tmpDailyActivityCfg.order;
            }
            else
            {
                string lockLevel = isInTime ? "b" : "c";
                string[] strArr = str.Split('-');
                string[] timeArr = strArr[0].Split(':');
                nIng_underground_place.transform.parent.parent.gameObject.name = lockLevel + timeArr[0] + timeArr[1] + tmpDailyActivityCfg.order;
            }
            starttime_underground_place.text = (isInTime ? ColorConst.colorString06 : ColorConst.colorStringA) + str;
            nUndergroundPlaceImg.gameObject.SetActive(isInTime && CrossServiceBattleIsOpen);
            mDirIsInTime.Add(nUndergroundPlaceTog.gameObject, isInTime);
            // Unlock level comes from function 114, the same number ShowUndergroundPlacePanel
            // passes to its view.
            int openLevel = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(114);
            bool isLvOpen = PlayerManager.me.lv >= openLevel;
            nUndergroundPlaceTitle.color = isLvOpen ? ColorConst.colorC : ColorConst.colorA;
            if (tmpDailyActivityCfg != null)
            {
                nUndergroundPlaceTitle.text = tmpDailyActivityCfg.name;
                ttUndergroundPlaceBg.mainTexture = Pool.GetPrefab("UI/Texture/Activity/" + tmpDailyActivityCfg.resId) as Texture;
            }
            if (!isLvOpen)
            {
                starttime_underground_place.text = "(等级达到" + openLevel + "开启)";
                nIng_underground_place.transform.parent.parent.gameObject.name = "d" + openLevel.ToString() + tmpDailyActivityCfg.order;
            }
            nUndergroundPlaceTog.gameObject.GetComponentInChildren<GrayItem>().playGray(!isLvOpen);
            //调整按钮位置根据order
            nUndergroundPlaceTog.transform.localPosition = Vector3.down * 115f * (tmpDailyActivityCfg.order - 1);
        }
        /// <summary>
        /// 符文宝藏信息
        /// </summary>
        private void GoldMinerInfo()
        {
            // Uses config id 11, and function 85 for the unlock level.
            tmpDailyActivityCfg = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(11);
            if (tmpDailyActivityCfg == null)
            {
                nGoldMinerTog.gameObject.SetActive(false);
                return;
            }
            else if (tmpDailyActivityCfg.display == 0)
            {
                nGoldMinerTog.gameObject.SetActive(false);
                return;
            }
            else
                nGoldMinerTog.gameObject.SetActive(true);


            nIng_gold_miner.gameObject.SetActive(false);
            bool isInTime = false;
            string str = GetActivityOpenTime(tmpDailyActivityCfg, ref isInTime);
            if (str == "全天")
            {
                nIng_gold_miner.transform.parent.parent.gameObject.name = "a" + tmpDailyActivityCfg.order;
            }
            else
            {
                string lockLevel = isInTime ? "b" : "c";
                string[] strArr = str.Split('-');
                string[] timeArr = strArr[0].Split(':');
                nIng_gold_miner.transform.parent.parent.gameObject.name = lockLevel + timeArr[0] + timeArr[1] + tmpDailyActivityCfg.order;
            }
            starttime_gold_miner.text = (isInTime ? ColorConst.colorString06 : ColorConst.colorStringA) + str;
            nGoldMinerImg.gameObject.SetActive(isInTime && CrossServiceBattleIsOpen);
            mDirIsInTime.Add(nGoldMinerTog.gameObject, isInTime);
            // Unlock level comes from function 85, matching the second argument in
            // ShowGoldMinerPanel.
            int openLevel = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(85);
            bool isLvOpen = PlayerManager.me.lv >= openLevel;
            nGoldMinerTitle.color = isLvOpen ? ColorConst.colorC : ColorConst.colorA;
            if (tmpDailyActivityCfg != null)
            {
                nGoldMinerTitle.text = tmpDailyActivityCfg.name;
                ttGoldMinerBg.mainTexture = Pool.GetPrefab("UI/Texture/Activity/" + tmpDailyActivityCfg.resId) as Texture;
            }
            if (!isLvOpen)
            {
                starttime_gold_miner.text = "(等级达到" + openLevel + "开启)";
                nIng_gold_miner.transform.parent.parent.gameObject.name = "d" + openLevel.ToString() + tmpDailyActivityCfg.order;
            }
            nGoldMinerTog.gameObject.GetComponentInChildren<GrayItem>().playGray(!isLvOpen);
            //调整按钮位置根据order
            nGoldMinerTog.transform.localPosition = Vector3.down * 115f * (tmpDailyActivityCfg.order - 1);
        }
        /// <summary>
        /// 镖车押送
        /// </summary>
        private void DailyEscortInfo() {
            // Uses config id 7, and function 99 for the unlock level and the mark flag.
            tmpDailyActivityCfg = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(7);
            if (tmpDailyActivityCfg == null) {
                nDailyEscortTog.gameObject.SetActive(false);
                return;
            } else if (tmpDailyActivityCfg.display == 0) {
                nDailyEscortTog.gameObject.SetActive(false);
                return;
            } else
                nDailyEscortTog.gameObject.SetActive(true);


            nIng_dailyEscort.gameObject.SetActive(false);
            bool isInTime = false;
            string str = GetActivityOpenTime(tmpDailyActivityCfg, ref isInTime);
            if (str == "全天") {
                nIng_dailyEscort.transform.parent.parent.gameObject.name = "a" + tmpDailyActivityCfg.order;
            } else {
                string lockLevel = isInTime ? "b" : "c";
                string[] strArr = str.Split('-');
                string[] timeArr = strArr[0].Split(':');
                nIng_dailyEscort.transform.parent.parent.gameObject.name = lockLevel + timeArr[0] + timeArr[1] + tmpDailyActivityCfg.order;
            }
            startime_dailyEscort.text = (isInTime ? ColorConst.colorString06 : ColorConst.colorStringA) + str;
            mDirIsInTime.Add(nDailyEscortTog.gameObject, isInTime);

            int openLevel = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(99);
            bool isLvOpen = PlayerManager.me.lv >= openLevel;
            nDailyEscortTitle.color = isLvOpen ? ColorConst.colorC : ColorConst.colorA;
            if (tmpDailyActivityCfg != null) {
                nDailyEscortTitle.text = tmpDailyActivityCfg.name;
                ttDailyEscortBg.mainTexture = Pool.GetPrefab("UI/Texture/Activity/" + tmpDailyActivityCfg.resId) as Texture;
            }
            if (!isLvOpen) {
                startime_dailyEscort.text = "(等级达到" + openLevel + "开启)";
                nIng_dailyEscort.transform.parent.parent.gameObject.name = "d" + openLevel.ToString() + tmpDailyActivityCfg.order;
            }
            // The mark needs the row to be inside a window, function 99 to be owned and the level
            // to be met.
            nDailyEscortImg.gameObject.SetActive(isInTime && DailyEscortIsOpen && isLvOpen);
            nDailyEscortTog.gameObject.GetComponentInChildren<GrayItem>().playGray(!isLvOpen);
            //调整按钮位置根据order
            nDailyEscortTog.transform.localPosition = Vector3.down * 115f * (tmpDailyActivityCfg.order - 1);

            // The double-reward icon ignores the time window. It depends only on the escort
            // manager's double flag and the level check.
            doubleIcon.SetActive(ManagerTemplate<EscortManager>.instance.IsEscortDouble && isLvOpen);
        }
        /// <summary>
        /// 寻宝活动
        /// </summary>
        private void TreasureMapInfo() {
            // Uses config id 6, and function 104 for the unlock level and the mark flag.
            tmpDailyActivityCfg = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(6);
            if (tmpDailyActivityCfg == null) {
                nTreasureMapTog.gameObject.SetActive(false);
                return;
            } else if (tmpDailyActivityCfg.display == 0) {
                nTreasureMapTog.gameObject.SetActive(false);
                return;
            } else
                nTreasureMapTog.gameObject.SetActive(true);

            nIng_treasure.gameObject.SetActive(false);
            bool isInTime = false;
            string str = GetActivityOpenTime(tmpDailyActivityCfg, ref isInTime);
            if (str == "全天") {
                nIng_treasure.transform.parent.parent.gameObject.name = "a" + tmpDailyActivityCfg.order;
            } else {
                string lockLevel = isInTime ? "b" : "c";
                string[] strArr = str.Split('-');
                string[] timeArr = strArr[0].Split(':');
                nIng_treasure.transform.parent.parent.gameObject.name = lockLevel + timeArr[0] + timeArr[1] + tmpDailyActivityCfg.order;
            }
            starttime_treasure.text = (isInTime ? ColorConst.colorString06 : ColorConst.colorStringA) + str;
            mDirIsInTime.Add(nTreasureMapTog.gameObject, isInTime);
            int openLevel = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(104);
            bool isLvOpen = PlayerManager.me.lv >= openLevel;
            nTreasureMapTitle.color = isLvOpen ? ColorConst.colorC : ColorConst.colorA;
            if (tmpDailyActivityCfg != null) {
                nTreasureMapTitle.text = tmpDailyActivityCfg.name;
                ttTreasureMapBg.mainTexture = Pool.GetPrefab("UI/Texture/Activity/" + tmpDailyActivityCfg.resId) as Texture;
            }
            if (!isLvOpen) {
                starttime_treasure.text = "(等级达到" + openLevel + "开启)";
                nIng_treasure.transform.parent.parent.gameObject.name = "d" + openLevel.ToString() + tmpDailyActivityCfg.order;
            }
            // The mark needs the row to be inside a window, function 104 to be owned and the level
            // to be met.
            nTreasureMapImg.gameObject.SetActive(isInTime && TreasureMapIsOpen && isLvOpen);
            nTreasureMapTog.gameObject.GetComponentInChildren<GrayItem>().playGray(!isLvOpen);
            //调整按钮位置根据order
            nTreasureMapTog.transform.localPosition = Vector3.down * 115f * (tmpDailyActivityCfg.order - 1);
        }
        /// <summary>
        /// 获取场景开启信息
        /// </summary>
        private string OpenTime() {
            // Stays empty when no scene template was loaded into ast.
            string str = string.Empty;
            if (ast != null) {
                // Server seconds are turned into a DateTime. Only its hour and minute feed the
                // comparison; the other date parts are read but not compared.
                long curTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
                System.DateTime time_now = TimeManager.GetTime(curTime.ToString());
                int year = time_now.Year;
                int month = time_now.Month;
                int day = time_now.Day;

                int hour = time_now.TimeOfDay.Hours;
                int min = time_now.TimeOfDay.Minutes;
                int sec = time_now.TimeOfDay.Seconds;
                int timeCur = hour * 60 + min;

                int curIndex = 0;
                ////判断当前状态开放还是即将开放
                for (int i = ast.time.Count - 1; i >= 0; i--) {
                    int timeOpen = ast.time[i].openTime / 100 * 60 + ast.time[i].openTime % 100;
                    int timeEnd = ast.time[i].closeTime / 100 * 60 + ast.time[i].closeTime % 100;
                    if (timeOpen <= timeCur && timeEnd > timeCur) {
                        str = ControlTime(ast.time[i].openTime, ast.time[i].closeTime, true);
                        return str;
                    }
                    if (timeCur < timeOpen)
                        curIndex = i;
                }
                // When no window is open and none lies ahead, curIndex stays 0 and the first
                // window is shown as closed.
                str = ControlTime(ast.time[curIndex].openTime, ast.time[curIndex].closeTime, false);
                return str;
            }
            return str;
        }

        /// <summary>
        /// The colour is colorStringA when the window is open and colorString06 when it is not.
        /// This is the reverse of the pairing the row methods use with GetActivityOpenTime.
        /// </summary>
        private string ControlTime(int open_time, int end_time, bool isopen) {
            string str = string.Empty;
            string COLOR_DAY = ColorConst.colorString06;
            if (isopen)
                COLOR_DAY = ColorConst.colorStringA;
            string open_time_hour;
            string open_time_min;
            string end_time_hour;
            string end_time_min;
            // HHMM values are split with / and %. For example, 2000 gives 20 and 0, and the zero
            // checks below turn a bare 0 into 00, giving 20:00.
            open_time_hour = (open_time / 100).ToString();
            open_time_min = (open_time % 100).ToString();
            end_time_hour = (end_time / 100).ToString();
            end_time_min = (end_time % 100).ToString();
            if (open_time_hour == "0")
                open_time_hour = "00";
            if (open_time_min == "0")
                open_time_min = "00";
            if (end_time_hour == "0")
                end_time_hour = "00";
            if (end_time_min == "0")
                end_time_min = "00";

            // Produces text such as the colour code, then 每日：19:30~20:00, then [-]. The trailing
            // [-] ends the colour that the prefix opened.
            str = COLOR_DAY + "每日：" + open_time_hour + ":" + open_time_min + "~" + end_time_hour + ":" + end_time_min + "[-]";
            return str;
        }
        /// <summary>
        /// 显示怪物攻城信息
        /// </summary>
        public void MonsterInfo() {
            // Uses config id 2, and function 52 for the unlock level and the mark flag.
            tmpDailyActivityCfg = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(2);
            if (tmpDailyActivityCfg == null) {
                nMosterTog.gameObject.SetActive(false);
                return;
            } else if (tmpDailyActivityCfg.display == 0) {
                nMosterTog.gameObject.SetActive(false);
                return;
            } else
                nMosterTog.gameObject.SetActive(true);


            nIng_monster.gameObject.SetActive(false);
            bool isInTime = false;
            // The returned window text drives both the sort name below and the coloured start-time
            // label.
            string str = GetActivityOpenTime(tmpDailyActivityCfg, ref isInTime);
            ///计算level备用
            if (str == "全天") {
                nIng_monster.transform.parent.parent.gameObject.name = "a" + tmpDailyActivityCfg.order;
            } else {
                string lockLevel = isInTime ? "b" : "c";
                string[] strArr = str.Split('-');
                string[] timeArr = strArr[0].Split(':');
                nIng_monster.transform.parent.parent.gameObject.name = lockLevel + timeArr[0] + timeArr[1] + tmpDailyActivityCfg.order;
            }
            startime_monster.text = (isInTime ? ColorConst.colorString06 : ColorConst.colorStringA) + str;
            // The mark shows when the row is inside a window and GWGCIsOpen, read from function
            // 52, is set.
            nMosterImg.gameObject.SetActive(isInTime && GWGCIsOpen);
            mDirIsInTime.Add(nMosterTog.gameObject, isInTime);
            int occupyTime;
            int haveTime;
            ManagerTemplate<DungeonsManager>.instance.GetOpenBossHomeTime(1, out occupyTime, out haveTime);
            // Unlock level for the monster row comes from function 52.
            int openLevel = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(52);
            bool isLvOpen = PlayerManager.me.lv >= openLevel;
            nMosterTitle.color = isLvOpen ? ColorConst.colorC : ColorConst.colorA;
            if (tmpDailyActivityCfg != null) {
                nMosterTitle.text = tmpDailyActivityCfg.name;
                ttMonsterBg.mainTexture = Pool.GetPrefab("UI/Texture/Activity/" + tmpDailyActivityCfg.resId) as Texture;
            }

            if (!isLvOpen) {
                startime_monster.text = "(等级达到" + openLevel + "开启)";
                nIng_monster.transform.parent.parent.gameObject.name = "d" + openLevel.ToString() + tmpDailyActivityCfg.order;
            }
            nMosterTog.gameObject.GetComponentInChildren<GrayItem>().playGray(!isLvOpen);
            //调整按钮位置根据order
            nMosterTog.transform.localPosition = Vector3.down * 115f * (tmpDailyActivityCfg.order - 1);
        }
        /// <summary>
        /// 悬赏任务
        /// </summary>
        void ShowOfferTaskPanel() {
            // Unlike the other handlers, this one toggles the clone's gameObject directly before
            // refreshing it as an OfferTaskActView.
            if (nOfferTaskTog.value == true) {
                clone_offer_task.gameObject.SetActive(true);
                ((OfferTaskActView)clone_offer_task.instance).setInfo();
            } else {
                clone_offer_task.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 悬赏任务信息
        /// </summary>
        void showOfferTaskInfo() {
            // Uses config id 8. Only when the config exists and is displayed does offerTaskCfg get
            // updated below.
            tmpDailyActivityCfg = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(8);
            if (tmpDailyActivityCfg == null) {
                nOfferTaskTog.gameObject.SetActive(false);
                return;
            } else if (tmpDailyActivityCfg.display == 0) {
                nOfferTaskTog.gameObject.SetActive(false);
                return;
            } else
                nOfferTaskTog.gameObject.SetActive(true);


            txtOfferTaskStatus.gameObject.SetActive(false);
            // Kept in a field because IsOpenOfferTask and GetOfferTaskTime run outside this method
            // and need the same config.
            offerTaskCfg = tmpDailyActivityCfg;
            bool isInTime = false;
            string str = GetActivityOpenTime(tmpDailyActivityCfg, ref isInTime);
            ///计算level备用
            if (str == "全天") {
                txtOfferTaskStatus.transform.parent.parent.gameObject.name = "a" + tmpDailyActivityCfg.order;
            } else {
                string lockLevel = isInTime ? "b" : "c";
                string[] strArr = str.Split('-');
                string[] timeArr = strArr[0].Split(':');
                txtOfferTaskStatus.transform.parent.parent.gameObject.name = lockLevel + timeArr[0] + timeArr[1] + tmpDailyActivityCfg.order;
            }
            // Unlock level comes from function 101. CheckFunctionOpen does not read an owned flag
            // for 101; the mark uses OfferTaskIsOpen instead.
            int openLevel = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(101);
            bool isLvOpen = PlayerManager.me.lv >= openLevel;
            if (tmpDailyActivityCfg != null) {
                // Title colour, text and background are set only inside the null check here,
                // unlike the other rows, which colour the title before it.
                nOfferTaskTitle.color = isLvOpen ? ColorConst.colorC : ColorConst.colorA;
                nOfferTaskTitle.text = tmpDailyActivityCfg.name;
                ttOfferTaskBg.mainTexture = Pool.GetPrefab("UI/Texture/Activity/" + tmpDailyActivityCfg.resId) as Texture;


            }
            int occupyTime;
            int haveTime;
            GetOfferTaskTime(out occupyTime, out haveTime);
            // Written after the sort name, so the level-lock branch below can still overwrite
            // both.
            txtofferTaskStartTime.text = (isInTime ? ColorConst.colorString06 : ColorConst.colorStringA) + str;
            mDirIsInTime.Add(nOfferTaskTog.gameObject, isInTime);


            if (!isLvOpen) {
                txtofferTaskStartTime.text = "(等级达到" + openLevel + "开启)";
                txtOfferTaskStatus.transform.parent.parent.gameObject.name = "d" + openLevel.ToString() + tmpDailyActivityCfg.order;
            }
            // The mark needs the row to be inside a window, OfferTaskIsOpen to be set and the
            // level to be met. OfferTaskIsOpen was computed from the previous refresh's config.
            nOfferTaskImg.gameObject.SetActive(isInTime && OfferTaskIsOpen && isLvOpen);
            nOfferTaskTog.gameObject.GetComponentInChildren<GrayItem>().playGray(!isLvOpen);
            //调整按钮位置根据order
            nOfferTaskTog.transform.localPosition = Vector3.down * 115f * (tmpDailyActivityCfg.order - 1);

        }
        /// <summary>
        /// 显示世界BOSS信息       
        /// </summary>
        private void WorldBossInfo() {
            // Uses config id 3, and function 63 for the unlock level and the mark flag.
            tmpDailyActivityCfg = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(3);
            if (tmpDailyActivityCfg == null) {
                nWorldBossTog.gameObject.SetActive(false);
                return;
            } else if (tmpDailyActivityCfg.display == 0) {
                nWorldBossTog.gameObject.SetActive(false);
                return;
            } else
                nWorldBossTog.gameObject.SetActive(true);

            nIng_worldboss.gameObject.SetActive(false);
            bool isInTime = false;
            string str = GetActivityOpenTime(tmpDailyActivityCfg, ref isInTime);
            ///计算level备用
            if (str == "全天") {
                nIng_worldboss.transform.parent.parent.gameObject.name = "a" + tmpDailyActivityCfg.order;
            } else {
                string lockLevel = isInTime ? "b" : "c";
                string[] strArr = str.Split('-');
                string[] timeArr = strArr[0].Split(':');
                nIng_worldboss.transform.parent.parent.gameObject.name = lockLevel + timeArr[0] + timeArr[1] + tmpDailyActivityCfg.order;
            }
            startime_worldboss.text = (isInTime ? ColorConst.colorString06 : ColorConst.colorStringA) + str;
            nWorldBossImg.gameObject.SetActive(isInTime && SJBossIsOpen);
            mDirIsInTime.Add(nWorldBossTog.gameObject, isInTime);

            // Takes the first entry of the world boss panel table. A null entry returns before the
            // world-boss open flag, the title, the level lock, the gray state and the position are
            // applied.
            wbcfg = ManagerTemplate<DungeonsManager>.instance.nWorldBossPanleTbl.data[0];
            if (wbcfg == null) return;
            times_worldboss.text = "(" + wbcfg.startChance + ")";
            // Publishes the open state to DungeonsManager.isWorldBossOpened on every refresh.
            if (IsOpenWorldBoss()) {
                ManagerTemplate<DungeonsManager>.instance.isWorldBossOpened = true;

            } else {
                ManagerTemplate<DungeonsManager>.instance.isWorldBossOpened = false;

            }
            int openLevel = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(63);
            bool isLvOpen = PlayerManager.me.lv >= openLevel;
            nWorldBossTitle.color = isLvOpen ? ColorConst.colorC : ColorConst.colorA;
            // Looks up config 3 a second time for the title and background. This lookup is
            // separate from tmpDailyActivityCfg.
            CfgDailyActivity da = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(3);
            if (da != null) {
                nWorldBossTitle.text = da.name;
                ttWorldBossBg.mainTexture = Pool.GetPrefab("UI/Texture/Activity/" + da.resId) as Texture;
            }
            if (!isLvOpen) {
                startime_worldboss.text = "(等级达到" + openLevel + "开启)";
                nIng_worldboss.transform.parent.parent.gameObject.name = "d" + openLevel.ToString() + tmpDailyActivityCfg.order;
            }
            nWorldBossTog.gameObject.GetComponentInChildren<GrayItem>().playGray(!isLvOpen);
            // Uses tmpDailyActivityCfg from the start of this method. No other row method runs in
            // between, so the value is still the config for id 3.
            nWorldBossTog.transform.localPosition = Vector3.down * 115f * (tmpDailyActivityCfg.order - 1);
        }

        public string _getTimeStr(long timeTemp) {
            // Negative input returns 00:00:00.
            if (timeTemp < 0) return "00:00:00";
            // Seconds and minutes are zero-padded to two digits and joined with a colon. For
            // example, 125 gives 5 and 2, which become 02:05.
            long second = timeTemp % 60;
            long minute = (timeTemp / 60) % 60;
            long hour = timeTemp / 3600;
            string secondstr = "";
            string minutestr = "";
            string hourstr = "";
            if (second < 10) {
                secondstr = "0";
            }
            secondstr += second.ToString();
            if (minute < 10) {
                minutestr = "0";
            }
            minutestr += minute.ToString();
            if (hour < 10) {
                hourstr = "0";
            }
            hourstr += hour.ToString();
            string str = minutestr + ":" + secondstr;
            return str;
        }




        /// <summary>
        /// 幸运爆点任务的活动开启时间
        /// </summary>
        public void GetLuckyTime(out int StarTime, out int EndTime) {
            // Both outputs default to 0.
            StarTime = 0;
            EndTime = 0;
            int hour, minute, second;
            ManagerTemplate<TimeManager>.instance.GetTimeFormat(out hour, out minute, out second);
            int timeCur = hour * 60 + minute;
            // Within an entry's window list, the first window whose end is after now is returned.
            // If none qualifies, the first window's start and end stay in the outputs.
            for (int i = 0; i < _luckytpl.data.Count; ++i) {
                Config.RandomEventContent RandomEventContent = _luckytpl.data[i];
                for (int j = 0; j < RandomEventContent.time.Count; ++j) {
                    int timeStar = RandomEventContent.time[j].openTime / 100 * 60 + RandomEventContent.time[j].openTime % 100;
                    int timeEnd = RandomEventContent.time[j].endTime / 100 * 60 + RandomEventContent.time[j].endTime % 100;
                    if (j == 0) {
                        StarTime = timeStar;
                        EndTime = timeEnd;
                    }
                    if (timeCur < timeEnd) {
                        StarTime = timeStar;
                        EndTime = timeEnd;
                        return;
                    }
                }
                return;
            }
        }
        /// <summary>
        /// 世界boss的活动进行时间
        /// </summary>
        public void GetWorldBossTime(out int StarTime, out int EndTime) {
            // Depends on wbcfg, which WorldBossInfo sets. It picks the first window whose end is
            // later than now. At 21:00 with windows 12:00-12:30 and 20:00-20:30, no window
            // qualifies, so the outputs stay 720 and 750 from the first window.
            StarTime = 0;
            EndTime = 0;
            int hour, minute, second;
            ManagerTemplate<TimeManager>.instance.GetTimeFormat(out hour, out minute, out second);
            int timeCur = hour * 60 + minute;
            List<CfgWorldBossPanelInfoOpenTimes> openTime = wbcfg.openTimes;
            for (int i = 0; i < openTime.Count; ++i) {
                int timeStar = openTime[i].startTime / 100 * 60 + openTime[i].startTime % 100;
                int timeEnd = openTime[i].endTime / 100 * 60 + openTime[i].endTime % 100;
                if (i == 0) {
                    StarTime = timeStar;
                    EndTime = timeEnd;
                }
                if (timeCur < timeEnd) {
                    StarTime = timeStar;
                    EndTime = timeEnd;
                    return;
                }
            }
        }
        /// <summary>
        /// 悬赏任务
        /// </summary>
        /// <param name="StarTime"></param>
        /// <param name="EndTime"></param>
        public void GetOfferTaskTime(out int StarTime, out int EndTime) {
            // Both outputs stay 0 for an empty or null window list. offerTaskCfg must already have
            // been set by showOfferTaskInfo.
            StarTime = 0;
            EndTime = 0;
            if (offerTaskCfg.time == null || offerTaskCfg.time.Count == 0) {
                return;
            }
            int hour, minute, second;
            ManagerTemplate<TimeManager>.instance.GetTimeFormat(out hour, out minute, out second);
            int timeCur = hour * 60 + minute;
            List<PlayTime> openTime = offerTaskCfg.time;
            for (int i = 0; i < openTime.Count; ++i) {
                int timeStar = openTime[i].openTime / 100 * 60 + openTime[i].openTime % 100;
                int timeEnd = openTime[i].closeTime / 100 * 60 + openTime[i].closeTime % 100;
                if (i == 0) {
                    StarTime = timeStar;
                    EndTime = timeEnd;
                }
                // The end is exclusive. At 20:00 a 19:30-20:00 window, whose end is 1200, is
                // passed over in favour of a later window.
                if (timeCur < timeEnd) {
                    StarTime = timeStar;
                    EndTime = timeEnd;
                    return;
                }
            }
        }


        /// <summary>
        /// 查看幸运爆点任务是否开启
        /// </summary>
        /// <returns></returns>
        public bool IsOpenLucky() {
            // A window counts as open when the start is inclusive and the end exclusive. An empty
            // data list returns true.
            int hour, minute, second;
            ManagerTemplate<TimeManager>.instance.GetTimeFormat(out hour, out minute, out second);
            int timeCur = hour * 60 + minute;
            for (int i = 0; i < _luckytpl.data.Count; ++i) {
                Config.RandomEventContent RandomEventContent = _luckytpl.data[i];
                for (int j = 0; j < RandomEventContent.time.Count; ++j) {
                    int timeStar = RandomEventContent.time[j].openTime / 100 * 60 + RandomEventContent.time[j].openTime % 100;
                    int timeEnd = RandomEventContent.time[j].endTime / 100 * 60 + RandomEventContent.time[j].endTime % 100;
                    if (timeCur >= timeStar && timeCur < timeEnd) {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// 查看世界boss是否开启
        /// </summary>
        /// <returns></returns>
        public bool IsOpenWorldBoss() {
            // Open means DungeonsManager holds a non-null nWBOSR whose state is not 0.
            return ManagerTemplate<DungeonsManager>.instance.nWBOSR != null
            && ManagerTemplate<DungeonsManager>.instance.nWBOSR.state != 0;
        }

        /// <summary>
        /// A null config returns false. An empty or null window list counts as open all day.
        /// Otherwise the current minute must fall within a window, start inclusive and end
        /// exclusive.
        /// </summary>
        public bool IsOpenOfferTask() {
            int hour, minute, second;
            ManagerTemplate<TimeManager>.instance.GetTimeFormat(out hour, out minute, out second);
            int timeCur = hour * 60 + minute;
            if (offerTaskCfg != null) {
                if (offerTaskCfg.time == null || offerTaskCfg.time.Count == 0) {
                    return true;
                }
                for (int i = 0; i < offerTaskCfg.time.Count; ++i) {
                    int timeStar = offerTaskCfg.time[i].openTime / 100 * 60 + offerTaskCfg.time[i].openTime % 100;
                    int timeEnd = offerTaskCfg.time[i].closeTime / 100 * 60 + offerTaskCfg.time[i].closeTime % 100;
                    if (timeCur >= timeStar && timeCur < timeEnd) {
                        return true;
                    }
                }
            }
            return false;
        }

        #region HongDian
        /// <summary>
        /// Selects a row by function-type code. Setting a toggle's value fires the onChange handler
        /// wired in Awake, which opens the detail view. Unknown codes select nothing but still
        /// refresh the red points and the open index.
        /// </summary>
        public override void _FunPanel(string funType) {
            if (funType == "1") {
                // Code 1 turns on whichever toggle is first among the grid's children after the
                // alphabetic sort, so it depends on the current row names.
                GameObject go = mGrid.GetChild(0).gameObject;
                if (go != null) {
                    go.GetComponent<UIToggle>().value = true;
                }
            } else if (funType == "5") {
                // The King-of-PK branch also calls its handler directly after setting the value.
                nKingOfPkTog.value = true;
                ShowKingOfPkPanel();
                ScrollTo(nKingOfPkTog.gameObject);
            } else if (funType == "90") {
                nBossSearchTog.value = true;
                ScrollTo(nBossSearchTog.gameObject);
            } else if (funType == "2") {
                nMosterTog.value = true;
                ScrollTo(nMosterTog.gameObject);
            } else if (funType == "3") {
                nWorldBossTog.value = true;
                ScrollTo(nWorldBossTog.gameObject);
            } else if (funType == "4") {
                nKuafuTog.value = true;
                ScrollTo(nKuafuTog.gameObject);
            } else if (funType == "6") {
                nTreasureMapTog.value = true;
                ScrollTo(nTreasureMapTog.gameObject);
            } else if (funType == "7") {
                nDailyEscortTog.value = true;
                ScrollTo(nDailyEscortTog.gameObject);
            } else if (funType == "8") {
                nOfferTaskTog.value = true;
                ScrollTo(nOfferTaskTog.gameObject);
            } else if (funType == "9") {
                nDailyEscortTog_info.value = true;
                ScrollTo(nDailyEscortTog_info.gameObject);
            }else if (funType == "10") {
                nUndergroundPlaceTog.value = true;
                ScrollTo(nUndergroundPlaceTog.gameObject);
            }else if (funType == "11") {
                nGoldMinerTog.value = true;
                ScrollTo(nGoldMinerTog.gameObject);
            }
            // Refreshes the red points, then records the toggle that is now on as the initial open
            // index.
            UpdateAllShine();
            _SetInitOpenIndex(-1);
        }

        void ScrollTo(GameObject go) {
            // Rows sit at negative y, so count is how many cell heights below the top the row
            // lies, truncated toward zero. Only rows more than five cells down scroll, by count +
            // 5. At y -920 with a cellHeight of 115, count is -8 and the view scrolls by -3.
            int count = (int)(go.transform.localPosition.y / mGrid.cellHeight);
            if (count < -5) nScrollView.Scroll(count + 5);
        }

        void _SetInitOpenIndex(int index) {
            _initOpenIndex = index;
            // For -1 or 0, the stored index becomes that of the first button in btnList that is
            // active in the hierarchy and whose toggle is on. If no button matches, the passed
            // value stays.
            if (_initOpenIndex <= 0) {
                int _index = btnList.FindIndex(it => {
                    bool b = true;
                    return it.gameObject.activeInHierarchy && it.GetComponent<UIToggle>().value == b;
                });
                if (_index >= 0) {
                    _initOpenIndex = _index;
                }
            }
        }
        #endregion
    }
