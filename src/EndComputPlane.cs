/*
 * Shows the end-of-dungeon result panel: a success or fail image, an animated star row, a reward
 * grid, the clear time and two buttons. SetRewardInfo is the entry point. It clears the previous
 * result, gathers goods and currencies into mListTeamBossGoods, then after a frame delay either
 * builds the panel directly or sends a pickup request whose reply reaches DungeonPicked.
 * DungeonPicked merges picked items, lays them out in rows of four through EndComputSortReward and
 * starts the star sequence. If JumpFloorEffect stored a floor-skip reply before then, it also
 * plays the floor animation and asks to enter the floor. Listeners added in OnEnable are removed
 * in OnDisable, and also by DungeonPicked itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using NetProtocol;
using Config;
using TypeNum = NetProtocol.TypeNum;
using PrireLin.Managers;

public class EndComputPlane : MonoBehaviour
{
    /// <summary>
    /// 成功和失败图片
    /// </summary>
    public UITexture mSpriteFail = null;
    public UITexture mSpriteSuccess = null;
    /// <summary>
    /// 无奖励提示
    /// </summary>
    public UILabel mLabelNoRewardTips = null;
    /// <summary>
    /// 通关时间
    /// </summary>
    public UILabel mLabelTipsLeft = null;
    /// <summary>
    /// 重新生成
    /// </summary>
    public UILabel mLabelTipsCenter = null;
    /// <summary>
    /// 奖励获取
    /// </summary>
    public UILabel mLabelTipsRight = null;
    /// <summary>
    /// 重楼跳楼的提示
    /// </summary>
    public UILabel mLabelJumpFloor;
    /// <summary>
    /// Plane_Main面板
    /// </summary>
    public GameObject mPlaneMain = null;
    /// <summary>
    /// 星星面板
    /// </summary>
    public GameObject mPlaneXingXing = null;
    /// <summary>
    /// 奖励滚动条
    /// </summary>
    public UIScrollView mScrollView = null;
    /// <summary>
    /// Grid_Item
    /// </summary>
    public UIGrid mGridItem = null;
    /// <summary>
    /// 按钮1
    /// 按钮2
    /// </summary>
    public UIButton mButton01 = null;
    public UIButton mButton02 = null;
    /// <summary>
    /// 再来一次的Label
    /// </summary>
    public UILabel CdHintLabel = null;
    /// <summary>
    /// 所有星星
    /// </summary>
    public List<UISprite> mListSpriteXing = null;
    public List<tk2dSpriteAnimator> StarEffects = null;

    /// <summary>
    /// Reward list shared by SetRewardInfo and DungeonPicked. It holds reward-response goods,
    /// converted currencies and picked items, and is later sorted and drawn into mGridItem. Clean
    /// empties it at the start of each SetRewardInfo.
    /// </summary>
    private List<TeamBossGoods> mListTeamBossGoods = new List<TeamBossGoods>();
    /// <summary>
    /// 成功或者失败
    /// </summary>
    private bool mIsMissionSuccess = false;
    /// <summary>
    /// 是否显示拾取
    /// </summary>
    private bool mIsShowPicked = false;

    /// <summary>
    /// Latest server replies. Clean resets all three to null first. The skip-layers reply is filled
    /// only by JumpFloorEffect, read in DungeonPicked and cleared again in PlayAllTween.
    /// </summary>
    private DungeonRewardResp mDungeonRewardResp = null;
    private DungeonPickedResp mDungeonPickedResp = null;
    private ChonglouSkipLayersResp mChonglouSkipLayersResp = null;

    private int _autoEnterTwiceCd = 15;
    /// <summary>
    /// 按钮功能
    /// </summary>
    private enum ButtonFunction
    {
        /// <summary>
        /// Enum names double as button GameObject names: InitButtonFunction writes them and
        /// GetButtonFunctionType maps them back, so renaming a member changes what a click resolves
        /// to.
        /// </summary>
        None,
        EnterTown,
        EnterTwice,
        EnterFloor,
        ReBorn
    }
    /// <summary>
    /// Order matters. Clean must run first so stale grid rows and an old skip reply are gone. Next
    /// come the flags and response, then the flattened reward list, then InitMapType (which reads
    /// mIsMissionSuccess). SendToShowPicked runs last, because it schedules DungeonPicked, which
    /// reads everything set here.
    /// </summary>
    public void SetRewardInfo(DungeonRewardResp dsp, bool isMissionSuccess, bool isShowPicked)
    {
        Clean();

        mIsMissionSuccess = isMissionSuccess;
        mIsShowPicked = isShowPicked;
        mDungeonRewardResp = dsp;

        #region 添加奖励物品
        // Each GoodsIndex contributes its whole goods array unchanged; a null or empty goods array
        // is skipped.
        if (dsp.goods != null && dsp.goods.Length > 0)
        {
            ArrayUtils.ForEach<GoodsIndex>(ref dsp.goods, delegate(GoodsIndex data)
            {
                mListTeamBossGoods.AddRange(data.goods);
            });
        }
        if (dsp.curs != null && dsp.curs.Length > 0)
        {
            // Currencies are nested two levels deep. Every TypeNum in every CursIndex becomes an
            // unbound item with id = type and num = num, so currencies share the item-slot display
            // with goods.
            ArrayUtils.ForEach<CursIndex>(ref dsp.curs, delegate(CursIndex data)
            {
                ArrayUtils.ForEach<TypeNum>(ref data.curs, delegate(TypeNum value)
                {
                    TeamBossGoods input = new TeamBossGoods();
                    input.id = value.type;
                    input.num = value.num;
                    input.is_bind = ConfigGroup.GOOD_BIND_TYPE_UNBIND;
                    mListTeamBossGoods.Add(input);
                });
            });
        }


        #endregion

        InitMapType();
        SendToShowPicked();
    }

    #region MonoBehaviour function
    void Awake()
    {
        // Both buttons share one handler; the pressed button's GameObject name, set in
        // InitButtonFunction, selects the action.
        UIEventListener.Get(mButton01.gameObject).onClick = OnButtonFunction;
        UIEventListener.Get(mButton02.gameObject).onClick = OnButtonFunction;		
    }
    void OnEnable()
    {
        // The main panel stays hidden until DungeonPicked opens it, and the floor label starts
        // empty.
        mPlaneMain.SetActive(false);
        mLabelJumpFloor.text = string.Empty ;
        // The pickup reply and the floor-skip reply are handled while the panel is enabled.
        // Because DungeonPicked calls OnDisable, both stop after the first result is shown.
        ProtocolManager.instance.AddProtocolListent( (int)ProtocoEdDefine.DUNGEONS_PICEKD_REQ_32067, DungeonPicked);
        ProtocolManager.instance.AddProtocolListent( (int)ProtocoEdDefine.CHONGLOU_SKIP_LAYERS_RESP_32070, JumpFloorEffect  );
    }
    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent( (int)ProtocoEdDefine.DUNGEONS_PICEKD_REQ_32067 , DungeonPicked  );
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocoEdDefine.CHONGLOU_SKIP_LAYERS_RESP_32070, JumpFloorEffect);
    }
    #endregion

    #region Button 相关
    /// <summary>
    /// Sets a button's visibility, name and label in one place. EnterTwice is replaced by None, so
    /// a button given EnterTwice is deactivated and named "None". The name is what OnButtonFunction
    /// later reads back.
    /// </summary>
    private void  InitButtonFunction(UIButton button, ButtonFunction type = ButtonFunction.None, string text = "")
    {
        if (type == ButtonFunction.EnterTwice)
        {
            type = ButtonFunction.None;
        }

        button.gameObject.SetActive(type != ButtonFunction.None);
        button.name = type.ToString();
        button.SetButtonLabel(text);
    }
    /// <summary>
    /// 设置地图类型
    /// </summary>
    private void InitMapType()
    {
        int mapType = (ManagerTemplate<MapSceneManager>.instance != null
            && ManagerTemplate<MapSceneManager>.instance.getCurMapInfo() != null)
            ? ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType
            : 9; 

        // Exactly one result image is active. DungeonPicked later reads mSpriteFail's active state
        // to tell a win from a loss.
        mSpriteSuccess.gameObject.SetActive(mIsMissionSuccess);
        mSpriteFail.gameObject.SetActive(! mIsMissionSuccess);
    }
    /// <summary>
    /// Reverse of the enum's ToString. Any other name, including "None", yields None, which
    /// OnButtonFunction logs as an error.
    /// </summary>
    private ButtonFunction GetButtonFunctionType(string name)
    {
        if (name == ButtonFunction.EnterTown.ToString())
        {
            return ButtonFunction.EnterTown;
        }
        else if (name == ButtonFunction.EnterTwice.ToString())
        {
            return ButtonFunction.EnterTwice;
        }
        else if ( name == ButtonFunction.EnterFloor.ToString())
        {
            return ButtonFunction.EnterFloor;
        }
        else if ( name == ButtonFunction.ReBorn.ToString())
        {
            return ButtonFunction.ReBorn;
        }
        return ButtonFunction.None;
    }
    private void OnButtonFunction(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        ButtonFunction bf = GetButtonFunctionType(go.name);

        switch(bf)
        {
            case  ButtonFunction.EnterTown:
                DungeonScenePlane.Instance().TryEnterTown();
                break;
            case ButtonFunction.EnterTwice:
                DungeonScenePlane.Instance().TryEnterTwice();
                break;
            // EnterFloor issues the same TryEnterTwice call as EnterTwice.
            case ButtonFunction.EnterFloor:
               DungeonScenePlane.Instance().TryEnterTwice();
               break;
            case ButtonFunction.ReBorn:
               // Relive request sent with relive_type 2 on the player relive protocol; the reply
               // is not handled here.
               PlayerReliveReq data = new PlayerReliveReq();
               data.relive_type = 2;
               ProtocolManager.instance.SendMessage((int)ProtocoEdDefine.PLAYER_RELIVE_REQ_13041, data);
               break;
            default:
                JZLog.LogError("Button has no bind function !!", string.Empty);
                break;
        }
    }

    /// <summary>
    /// Shows "going to floor N" once per floor, then requests entry. With cur 5 and go 7, _go
    /// becomes 8 and floors 5, 6, 7 and 8 are shown. With cur == go == 5, only floor 5 is shown.
    /// Each pass takes about 0.9 s.
    /// </summary>
    IEnumerator PlayAllTween(short cur , short go)
    {
        int _cur;
        int _go;
        //如果所去的层数和现在所在的层数相同，意味着是第2次重楼层可跳，所以只提升一次
        //如果不同则意味着是播放多次提升的动画
        if ( cur != go )
        {
            _cur = cur;
            _go = go + 1;
        }
        else
        {
            _cur = cur;
            _go = go;
        }
        while (_cur <= _go)
        {
           
            // The label is reset to invisible, zero scale and a fixed start point each pass, so
            // every floor animates from the same state.
            this.mLabelJumpFloor.alpha = 0f ;
            this.mLabelJumpFloor.transform.localPosition = new  Vector3( 0f , -146f , 0f );
            this.mLabelJumpFloor.transform.localScale = new Vector3( 0f , 0f , 0f );
            this.mLabelJumpFloor.text = "正在前往 " + _cur.ToString() + "层"; 
            // The first TweenAlpha fades in and the second fades out, so the label needs at least
            // two TweenAlpha components plus a TweenScale and a TweenPosition.
            this.mLabelJumpFloor.GetComponents<TweenAlpha>()[0].ResetToBeginning();
            this.mLabelJumpFloor.GetComponents<TweenAlpha>()[0].PlayForward();
            this.mLabelJumpFloor.GetComponent<TweenScale>().ResetToBeginning();
            this.mLabelJumpFloor.GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds( 0.5f );
            
            
            // The last floor skips the fade-out and move, so its text stays on screen during the
            // wait below.
            if (_cur < _go)
            {
                this.mLabelJumpFloor.GetComponents<TweenAlpha>()[1].ResetToBeginning();
                this.mLabelJumpFloor.GetComponents<TweenAlpha>()[1].PlayForward();
                this.mLabelJumpFloor.GetComponent<TweenPosition>().ResetToBeginning();
                this.mLabelJumpFloor.GetComponent<TweenPosition>().PlayForward();
            }
            _cur ++;
            yield return new WaitForSeconds( 0.4f );
        }

        // The stored skip reply is cleared so it cannot be replayed. Three one-second waits follow
        // before the entry request.
        mChonglouSkipLayersResp = null;
        for (int cur_s = 3; cur_s > 0; cur_s--)
        {
            yield return new WaitForSeconds( 1 );
        }
        // The entry request takes the dungeon id and layer from DungeonsManager.nStateTimeResp,
        // not from the skip reply's skip_to.
        DungeonEnterReq req = new DungeonEnterReq();
        req.dungeon_id = ManagerTemplate<DungeonsManager>.instance.nStateTimeResp.dungeon_id;
        req.dungeon_layer = ManagerTemplate<DungeonsManager>.instance.nStateTimeResp.layer;

        Facade.Instance.SendNotification(DungeonsCommand.NAME, req, "DUNGEONS_FLOOR_ENTER");

    }

    void JumpFloorEffect( params object[] args )
    {
        // Only stores the reply carried in args[1]; nothing plays here. DungeonPicked checks the
        // field later.
        this.mChonglouSkipLayersResp = args[1] as ChonglouSkipLayersResp;
    }

    /// <summary>
    /// 本地是主线地图
    /// </summary>
    /// <returns>boolean</returns>
    bool IsMainLineMap()
    {
        // These map checks need MapSceneManager.instance to exist. A null current map info makes
        // them return false.
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo() != null
            && ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == ConfigGroup.SCENE_TYPE_DUNGEON_MAINLINE)
            return true;
        else
            return false;
    }
    /// <summary>
    /// 本地是BOSS地图
    /// </summary>
    /// <returns>boolean</returns>
    bool IsBossDungeon()
    {
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo() != null
            && ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == ConfigGroup.SCENE_TYPE_DUNGEON_BOSS)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 当前地图是外塔地图
    /// </summary>
    /// <returns></returns>
    bool IsDugget()
    {
        if ( ManagerTemplate<MapSceneManager>.instance.getCurMapInfo() != null
            && ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == 1004)
        {
            return true;
        }
        return false;
    }
	// <summary>
	// 当前地图是重楼地图
	// </summary>
	// <returns></returns>
    bool IsChongLouMap(){
		if( ManagerTemplate<MapSceneManager>.instance.getCurMapInfo() != null
		   && ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == ConfigGroup.SCENE_TYPE_DUNGEON_CHONGLOU){
			
			return true;
		}
		return false ;
	}

    /// <summary>
    /// 清理数据
    /// </summary>
    private void Clean()
    {
        mDungeonRewardResp = null;
        mDungeonPickedResp = null;
        mChonglouSkipLayersResp = null;
        mListTeamBossGoods.Clear();

        // Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay valid
        // for the whole loop.
        int iChild = mGridItem.gameObject.transform.childCount;

        for (int i = 0; i < iChild; i++)
        {
            Transform child = mGridItem.gameObject.transform.GetChild(i);
            GameObject.Destroy(child.gameObject);
        }
    }
    private void EnterTwiceCdUpdate()
    {
    }
    /// <summary>
    /// 奖励信息
    /// </summary>
    /// <param name="args"></param>
    void DungeonPicked(params object[] args)
    {
        //打开Plane_Main
        mPlaneMain.SetActive(true);
        // Starts with the no-reward label hidden and the cooldown hint empty; both are decided
        // again below.
        mLabelNoRewardTips.gameObject.SetActive(false);
        CdHintLabel.text = string.Empty;
        
        //设置按钮
        if (IsMainLineMap())
        {
            // Map checks run in order: mainline, boss, scene type 1004, chonglou, then anything
            // else. The first match wins. Every branch passes EnterTwice or None for mButton02, so
            // InitButtonFunction leaves it inactive in all of them; only its label text differs.
            InitButtonFunction(mButton01, ButtonFunction.EnterTown, "确  定");
            if (mDungeonRewardResp.star >= 3)
            {
                InitButtonFunction(mButton02, ButtonFunction.EnterTwice, "扫荡");
            }
            else
            {
                InitButtonFunction(mButton02, ButtonFunction.EnterTwice, "再来一次");
            }
        }
        else if (IsBossDungeon())
        {
            InitButtonFunction(mButton01, ButtonFunction.EnterTown, "确  定");
            InitButtonFunction(mButton02, ButtonFunction.EnterTwice, "再来一次");
            // A win is read from the fail image being inactive. _autoEnterTwiceCd is reset to 15
            // only when DungeonsManager reports remaining boss entries.
            if (mSpriteFail.gameObject.activeSelf == false)
            {
                if (ManagerTemplate<DungeonsManager>.instance.GetCurrentBossDungeonCanEnterTimes() > 0)
                {
                    _autoEnterTwiceCd = 15;
                }
            }
        }
        else if (IsDugget())
        {
            InitButtonFunction(mButton01, ButtonFunction.EnterTown, "确  定");
            InitButtonFunction(mButton02, ButtonFunction.EnterTwice, "再来一次");
            if (mSpriteFail.gameObject.activeSelf == false)
            {
                // Same reset as the boss branch, gated on NuggetsPanel's current challenge count
                // being below its maximum.
                if (NuggetsPanel.GetChallengeCurTimes() < NuggetsPanel.GetChallengeMaxTimes())
                {
                    _autoEnterTwiceCd = 15;
                }

            }
        }
        else if(IsChongLouMap())
        {
			InitButtonFunction(mButton01, ButtonFunction.EnterTown, "确  定");
            InitButtonFunction(mButton02, ButtonFunction.EnterTwice, "进入下一关");
        }
        else
        {
            InitButtonFunction(mButton01, ButtonFunction.EnterTown, "确  定");
            InitButtonFunction(mButton02, ButtonFunction.None, string.Empty);
        }

        // OnDisable removes both protocol listeners. A skip reply arriving after this point is no
        // longer stored, so it must come before the pickup reply.
        OnDisable();

        //添加拾取奖励信息
        if (args != null && ((int)args[0] == 0) && args.Length >= 2)
        {
            mDungeonPickedResp = args[1] as DungeonPickedResp;

            for (int i = 0; mDungeonPickedResp.goods != null && i < mDungeonPickedResp.goods.Length; i++)
            {
                TeamBossGoods input = new TeamBossGoods();
                input.id = mDungeonPickedResp.goods[i].id;
                input.num = mDungeonPickedResp.goods[i].num;
                input.is_bind = mDungeonPickedResp.goods[i].is_bind;

                // Picked items merge into an existing entry with the same id and is_bind. For
                // example, existing id 10, unbound, num 2, plus picked id 10, unbound, num 3,
                // becomes one entry with num 5. A bound copy of id 10 would stay a separate entry.
                int index = mListTeamBossGoods.FindIndex(delegate(TeamBossGoods data) { return (data.id == input.id) && (data.is_bind == input.is_bind); });
                //有返回索引
                if (index != -1)
                {
                    mListTeamBossGoods[index].num += input.num;
                }
                else
                {
                    mListTeamBossGoods.Add(input);
                }
            }
        }

        if (mListTeamBossGoods.Count > 0)
        {
            // Fills one slot: icon and count, name at font size 20, extra info, and the bind icon
            // only for GOOD_BIND_TYPE_BIND.
            System.Action<TeamBossGoods, Goodscfg, CommonItemSlot> InitCommonItemSlot = delegate(TeamBossGoods data, Goodscfg cfg, CommonItemSlot slot)
            {
                slot.gameObject.SetActive(true);
                slot.UpdateSlotWithNum(data.id, new Vector3(0, 0, 1f), data.num, null, true);
                slot.txtItemName.gameObject.SetActive(true);
                slot.txtItemName.text = cfg.goodsName;
                slot.txtItemName.fontSize = 20;
				slot.SetBackHei(false);
				slot.ShowEx(cfg);
                slot.iconBind.SetActive(data.is_bind == ConfigGroup.GOOD_BIND_TYPE_BIND);
                //如果返回数据中没有装备属性信息，那么用原始的装备属性信息，原始属性中已经有绑定信息了
                if (slot.Item.miteminfo == null)
                {
                    // When the slot item carries no item info, it borrows miteminfo from the first
                    // backpack item with the same config id. If none matches, it stays null.
                    int index = ManagerTemplate<ItemManager>.instance.BackpackList.FindIndex(delegate(InvGameItem invItem)
                    {
                        return invItem.itemcfg.id == slot.Item.itemcfg.id;
                    });
                    if (index != -1)
                    {
                        slot.Item.miteminfo = ManagerTemplate<ItemManager>.instance.BackpackList[index].miteminfo;
                    }
                }
            };

            //排序
            mListTeamBossGoods.Sort(new SortDropItemById());
            // Rows of four. A new EndComputSortReward row starts at indices 0, 4, 8 and so on.
            // With six items, rows start at 0 and 4, and both are left-pivoted because the count
            // exceeds four. Four or fewer items give a single centred row.
            int iColNum = 4;
            EndComputSortReward lineCur = null;
            ListUtils.ForEach<TeamBossGoods>(ref mListTeamBossGoods, delegate(TeamBossGoods data, int iIndex)
            {
                if (iIndex % iColNum == 0)
                {
                    lineCur = EndComputSortReward.Create(mGridItem.gameObject);
                    if (mListTeamBossGoods.Count <= iColNum)
                    {
                        lineCur.InitGrid(UIWidget.Pivot.Center);
                    }
                    else
                    {
                        lineCur.InitGrid(UIWidget.Pivot.Left);
                    }
                }
                Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(data.id);
                CommonItemSlot slot = lineCur.CreateCommonItemSlot();
                InitCommonItemSlot(data, cfg, slot);
            });

            // Scrolling is enabled only above eight items, i.e. beyond two full rows.
            mScrollView.enabled = mListTeamBossGoods.Count > iColNum * 2;
            mScrollView.ResetPosition();
            mGridItem.enabled = true;
            mGridItem.Reposition();
            // Vertical offset by row count: up to 4 items gives y -38, up to 8 gives y 30, and
            // more gives y -110.
            if (mListTeamBossGoods.Count <= iColNum)
            {
                //1行
                mGridItem.transform.localPosition = new Vector3(0f, -38f, 0f);
            }
            else if (mListTeamBossGoods.Count <= iColNum * 2)
            {
                //2行
                mGridItem.transform.localPosition = new Vector3(0f, 30f, 0f);
            }
            else
            {
                //3行
                mGridItem.transform.localPosition = new Vector3(0f, -110f, 0f);
            }
        }
        else
        {
            // Shown only when nothing was gathered or picked; visibility is set just below.
            mLabelNoRewardTips.text = ColorConst.colorStringA  + "很遗憾，本次挑战没有获得奖励" + "[-]" ;
        }

        #region 星星显示
        // The scroll view and the no-reward label are mutually exclusive, depending on whether any
        // reward exists.
        mScrollView.gameObject.SetActive(mListTeamBossGoods.Count > 0);
        mLabelNoRewardTips.gameObject.SetActive(mListTeamBossGoods.Count == 0);

        // The star panel appears only for a positive star count. Stars start hidden and are
        // revealed one by one after the delay below.
        mPlaneXingXing.gameObject.SetActive(mDungeonRewardResp.star > 0);
        //隐藏所有星星
        StarEffects.ForEach(tk => tk.gameObject.SetActive(false));
        mListSpriteXing.ForEach(sprite => sprite.gameObject.SetActive(false));
        // Converts 0.35 s into frames using the current frame time. At 0.02 s per frame that is
        // (int)17.5 = 17 frames.
        DelayCallManager.Instance().AddDelay(delegate(object msg)
        {
            StarEffectTrigger(mDungeonRewardResp.star);
        }, null, (int)(0.35f / Time.deltaTime));
        //挪动胜利位置
        if (mPlaneXingXing.activeInHierarchy)
        {
            mSpriteSuccess.transform.localPosition = new Vector3(0f, 270f, 0f);
        }
        else
        {
            mSpriteSuccess.transform.localPosition = new Vector3(0f, 230f, 0f);
        }
        #endregion

        mLabelTipsLeft.text = string.Empty;
        mLabelTipsRight.text = string.Empty;
        mLabelTipsCenter.text = string.Empty;

        // For guild dungeons the time labels stay empty.
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == ConfigGroup.SCENE_TYPE_GUILD_DUNGEON)
        {
        }
        else
        {
            //通关时间
            if (mDungeonRewardResp.time > 0)
            {
                mLabelTipsLeft.text = "通关时间 : ";
                mLabelTipsRight.text = ManagerTemplate<DungeonsManager>.instance.GetTimeStr(mDungeonRewardResp.time, false);
            }
        }

        // A skip reply stored before OnDisable hides every reward row and runs the floor
        // animation, which ends with a floor entry request.
        if (mChonglouSkipLayersResp != null)
        {
            int iChildCount = this.mGridItem.gameObject.transform.childCount;
            for (int i = 0; i < iChildCount ; i++)
            {
                this.mGridItem.gameObject.transform.GetChild( i ).gameObject.SetActive( false );
            }
            StartCoroutine( PlayAllTween(mChonglouSkipLayersResp.skip_from, mChonglouSkipLayersResp.skip_to ));
        }


    }
    #endregion

    #region 星星特效
    /// <summary>
    /// Restarts the star sequence: everything is hidden, and a count of zero or less stops here
    /// with nothing shown.
    /// </summary>
    void StarEffectTrigger(int starCount)
    {
        StarEffects.ForEach(tk => tk.gameObject.SetActive(false));
        mListSpriteXing.ForEach(sprite => sprite.gameObject.SetActive(false));

        if (starCount <= 0)
        {
            return;
        }
        this._needShowStarCount = starCount;
        this._beenShowStarCount = 0;
        ShowStarEffect();
    }

    /// <summary>
    /// Counters shared between StarEffectTrigger and each delayed ShowStarEffect call.
    /// </summary>
    private int _needShowStarCount;
    private int _beenShowStarCount;

    /// <summary>
    /// Shows one star effect and sprite per call, then re-invokes after Interval until the count is
    /// reached. With 3 stars, indices 0, 1 and 2 appear 0.2 s apart. The star count must not exceed
    /// the sizes of StarEffects or mListSpriteXing.
    /// </summary>
    void ShowStarEffect()
    {
        StarEffects[this._beenShowStarCount].gameObject.SetActive(true);
        StarEffects[this._beenShowStarCount].Stop();
        StarEffects[this._beenShowStarCount].Play();
        mListSpriteXing[this._beenShowStarCount].gameObject.SetActive(true);
        this._beenShowStarCount += 1;
        // After the last star, the effects are hidden Frame frames later; the star sprites stay
        // visible.
        if (this._beenShowStarCount >= this._needShowStarCount)
        {
            DelayCallManager.Instance().AddDelay(delegate(object msgArg)
            {
                //关闭特效
                StarEffects.ForEach(tk => tk.gameObject.SetActive(false));
            }, null, this.Frame);
        }
        else
        {
            //还需要继续
            this.Invoke("ShowStarEffect", this.Interval);
        }
    }
    #endregion

    #region 是否发送拾取
    /// <summary>
    /// 发送拾取请求
    /// </summary>
    void SendToShowPicked()
    {
        // A failure waits 5 frames. A success waits 1.5 s converted to frames (75 at 0.02 s per
        // frame) while the success effect plays.
        int delayFreme = 5;
        if (mIsMissionSuccess)
        {
            //延迟1.5秒播放特效，特效结束播放后再立刻显示奖励窗口
            delayFreme = (int)(1.5f / Time.deltaTime);

            if (DungeonScenePlane.Instance() != null)
            {
                DungeonScenePlane.Instance().PlaySuccessEffect();
            }
        }

        DelayCallManager.Instance().AddDelay(delegate(object msgArg)
        {
            // Without pickup, the panel is built at once with no picked items. Otherwise a pickup
            // request with no body is sent, and its reply reaches DungeonPicked through the
            // listener added in OnEnable.
            if (mIsShowPicked == false)
            {
                DungeonPicked(null);
            }
            else
            {
                ProtocolManager.instance.SendMessage((int)ProtocoEdDefine.DUNGEONS_PICEKD_REQ_32067, null);
            }
        }, null, delayFreme);
    }
    #endregion

    #region
    /// <summary>
    /// Tuning values: Frame is the frame delay before star effects close, and Interval is the
    /// seconds between stars.
    /// </summary>
    public int Frame = 14;
    public float Interval = 0.2f;
    #endregion
}
