/*
 * Turns touches, joystick input, swipes and skill-button presses into hero movement, target
 * selection and actions. OnInit registers event listeners for ground, player, item, UI, swipe and
 * skill-icon touches; the joystick delegates and the per-frame tick are only hooked once
 * SCENE_ENTERED fires, and OnDispose removes all of them. Each tick, Update moves the hero one
 * grid cell at a time toward the neighbour the joystick faces, nudging the view transform by a
 * fixed vector until stepCount runs out, and tries nearby directions when that cell is blocked.
 * Ground, player and flag taps run as coroutines that wait first, so a swipe or joystick press can
 * cancel them. Swipes on the right of the screen cycle the selected target, with findSets
 * remembering the targets already picked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin;
using PrireLin.Managers;
using PrireLin.Interfaces;


public class TargetTilePos
{
    public Vector2 pos;
}

/// <summary>
/// Singleton through ManagerTemplate; as an ITickObject its Update is driven by ZALMERIOBaseEngine
/// after OnSeneEntered registers it.
/// </summary>
public class PlayerInputManager :ManagerTemplate<PlayerInputManager>, ITickObject
{

	/// <summary>
	/// Cache for heroData, filled on first read.
	/// </summary>
	private PlayerVO _HData;	
	
	private NavigationAgentComponent _NAgent;
	
	private EasyJoystick _jStick;
	
	private PlayerAnimationContoller _PACComp;
	
	private PathGridComponent _PGridComp;
	
	private Vector3 lastLocalPosition=Vector3.zero;
	
	/// <summary>
	/// Grid cell the hero is heading for; On_JoystickMoveEnd sends it to the server.
	/// </summary>
	private Vector2 toPos;
	/// <summary>
	/// World-space centre of toPos with z forced to 0.
	/// </summary>
	private Vector3 toMapPosition=Vector3.zero;
	/// <summary>
	/// Displacement applied per step; Vector3.zero marks that no step is in progress.
	/// </summary>
	private Vector3 speed;
	/// <summary>
	/// Steps left before toMapPosition is reached; Update only picks a new cell when this is 0.
	/// </summary>
	private int stepCount = 0;
    private int pickCheckCount = 0;

	/// <summary>
	/// Fallback direction one below the facing direction in enum order, tried when the joystick's
	/// cell is blocked; None means not yet tried.
	/// </summary>
	private PlayerAniConifg.directionStatus lastSubDirection;
	/// <summary>
	/// Fallback direction one above the facing direction in enum order, tried after
	/// lastSubDirection; None means not yet tried.
	/// </summary>
	private PlayerAniConifg.directionStatus lastAddDirection;

    /// <summary>
    /// Server time in seconds of the last input handled, set by most handlers here.
    /// </summary>
    private long lastOperatorTime = 0;
    public long LastOperatorTime {
        get { return lastOperatorTime; }
    }

	public PlayerInputManager()
	{
	}
   
    /// <summary>
    /// Joystick delegates and tick registration are not added here but in OnSeneEntered; findSets
    /// must exist before any swipe reaches FindNext.
    /// </summary>
    protected override void OnInit()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "TOUCH_GROUND", OnTouchedGround);

        EventManager.instance.AddEventListener(EventManager.instance, "TOUCH_PLAYER", OnTouchedPlayer);

        EventManager.instance.AddEventListener(EventManager.instance, "TOUCH_ITEM", OnTouchedChestItem);

        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", OnSeneEntered);

        #region swipe

        EventManager.instance.AddEventListener(EventManager.instance, "SWIPE_START", _OnSwipeStart);

        EventManager.instance.AddEventListener(EventManager.instance, "SWIPE_END", _OnSwipeEnd);

        EventManager.instance.AddEventListener(EventManager.instance, "TOUCH_UI", _OnTouchUI);

        #endregion

        EventManager.instance.AddEventListener(FightManager.instance, "USER_INPUT_ATK", _OnTouchSkillIcon);

        findSets = new LinkedList<PlayerVO>();

    }

	/// <summary>
	/// args[0] is a skill id: 0 sends a re-attack notification, any other id is used as a manual
	/// skill. A disabling buff drops the press, though lastOperatorTime is still updated.
	/// </summary>
	private void _OnTouchSkillIcon(params object[] args)
    {
        lastOperatorTime = TimeManager.instance.CurServerTimeSec();

        int skId = (int)args[0];
        if (PlayerManager.heroVO.HasDisableBuff())
        {
            return;
        }

		if(skId!=0)
		{
         	PureMVC.Patterns.Facade.Instance.SendNotification(TownCommand.NAME,new List<int>(){skId, FightManager.USESKILLTYPE_MANUAL},"USE_SKILL_BY_INDEX"); 
		}
		else
		{
			PureMVC.Patterns.Facade.Instance.SendNotification(TownCommand.NAME,1,"USE_SKILL_BY_REATK");
		}
	}

    /// <summary>
    /// Removes its own listener first, so the joystick hooks and tick registration happen only once
    /// per OnInit and later scene entries do not add them twice.
    /// </summary>
    private void OnSeneEntered(params object[] args)
    {
        lastOperatorTime = TimeManager.instance.CurServerTimeSec();

        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", OnSeneEntered);

        EasyJoystick.On_JoystickMoveStart += On_JoystickMoveStart;
        EasyJoystick.On_JoystickTouchStart += On_JoystickTouchStart;
        EasyJoystick.On_JoystickTouchUp += On_JoystickTouchUp;
        EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;

        ZALMERIOBaseEngine.AddTickObject(ManagerTemplate<PlayerInputManager>.instance);

        JoyStickEffect.Instance();
    }

    /// <summary>
    /// Reads PlayerManager.heroVO until it is non-null, then keeps that instance.
    /// </summary>
    public PlayerVO heroData
    {
        get
        {
            if (_HData == null)
            {
                _HData = PlayerManager.heroVO;
            }
            return _HData;
        }
    }

    /// <summary>
    /// Stays null while PlayerManager has no playerView and retries on the next read.
    /// </summary>
    public NavigationAgentComponent navAgent
    {
        get
        {
            if (_NAgent == null && ManagerTemplate<PlayerManager>.instance.playerView != null)
            {
                _NAgent = ManagerTemplate<PlayerManager>.instance.playerView.GetComponent<NavigationAgentComponent>();
            }
            return _NAgent;
        }
    }
     
     /// <summary>
     /// Searches the scene for "PlayerJoyStick" on every read until it is found, then keeps the
     /// component.
     /// </summary>
     public EasyJoystick joy {
		get {
			if(_jStick==null){
            GameObject joyObj = GameObject.Find("PlayerJoyStick");
            if (joyObj != null)
            {
                _jStick = joyObj.GetComponent<EasyJoystick>();
            }
			}
            return _jStick;
        }
    }
    
    /// <summary>
    /// True only when a joystick exists and its axis is not exactly zero.
    /// </summary>
    public bool IsJoyStickTouched()
    {
        if (joy != null)
        {
            if (!joy.JoystickAxis.Equals(Vector2.zero))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 玩家的各种状态都封装在 里面
    /// </summary>
    public PlayerAnimationContoller playerAniContoller
    {
        get {

            if (_PACComp == null && ManagerTemplate<PlayerManager>.instance.playerView != null)
            {
                _PACComp = ManagerTemplate<PlayerManager>.instance.playerView.GetComponent<PlayerAnimationContoller>();
            }
            return _PACComp;
        }
    }

	/// <summary>
	/// Looks up the scene object "PathGrid" on first read and relies on it existing at that point.
	/// </summary>
	public PathGridComponent PathGridComp
	{
		get
		{
			if(_PGridComp==null)
			{
                _PGridComp = GameObject.Find("PathGrid").GetComponent<PathGridComponent>();
			}
			
			return _PGridComp;
		}
	}
    /// <summary>
    /// Mirrors OnInit and OnSeneEntered; SCENE_ENTERED is removed again because the scene may never
    /// have been entered.
    /// </summary>
    protected override void OnDispose()
    {
        ZALMERIOBaseEngine.RemoveTickObject(ManagerTemplate<PlayerInputManager>.instance);

        EasyJoystick.On_JoystickMoveStart -= On_JoystickMoveStart;
        EasyJoystick.On_JoystickTouchStart -= On_JoystickTouchStart;
        EasyJoystick.On_JoystickTouchUp -= On_JoystickTouchUp;
      
        EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;

        EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCH_GROUND", OnTouchedGround);

        EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCH_PLAYER", OnTouchedPlayer);

        EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCH_ITEM", OnTouchedChestItem);

        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", OnSeneEntered);

        #region swipe

        EventManager.instance.RemoveEventListener(EventManager.instance, "SWIPE_START", _OnSwipeStart);

        EventManager.instance.RemoveEventListener(EventManager.instance, "SWIPE_END", _OnSwipeEnd);

        EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCH_UI", _OnTouchUI);

        #endregion

        EventManager.instance.RemoveEventListener(FightManager.instance, "USER_INPUT_ATK", _OnTouchSkillIcon);

        if (findSets != null)
        {
            findSets.Clear();
            findSets = null;
        }
    }
	
	
	#region PrireLin.Interfaces.ITickObject implementation
	public void Update ()
	{
        // Guards run in order: with no active joystick nothing happens; during a scene change the
        // step in progress is discarded so the hero does not keep sliding; death, an attack
        // animation or a disabling buff freeze movement without resetting it.
        if (null == joy)
            return;
        if (!joy.isActivated)
            return;

        if (MapSceneManager.IsChangingScene)
        {
            speed = Vector3.zero;
            stepCount = 0;
            return;
        }
        if (heroData.isDead())
        {
            return;
        }
        if (playerAniContoller.isAttackAction)
            return;

        if (heroData.HasDisableBuff())
        {
            return;
        }

        // Any joystick deflection cancels pathfinding and auto and re-attack states so manual
        // control takes over.
        if (!joy.JoystickAxis.Equals(Vector2.zero))
        {
            navAgent.CancelActiveRequest();
            FightManager.instance.CleanReATKState();
            FightManager.CleanAutoATKState();
        }


		// A new cell is chosen only while the stick is held and the previous step has finished; a
		// pending fallback direction is used before the stick's own direction.
		if(joy.JoystickAxis.Equals(Vector2.zero)==false&&stepCount==0)
		{

			if(this.lastAddDirection!=PlayerAniConifg.directionStatus.None)
			{
				playerAniContoller.changeDirectionStatus( (int)lastAddDirection);
			}
			else if(this.lastSubDirection!=PlayerAniConifg.directionStatus.None)
			{
				playerAniContoller.changeDirectionStatus( (int)lastSubDirection);
			}
			else
			{
				playerAniContoller.changeDirectionStatus(joy.JoystickAxis.x, joy.JoystickAxis.y);
			}
			
			// Refreshes the hero's grid cell from where the view actually stands, not from the
			// last target.
			heroData.curGridPos = PathGridComp.PathTerrain.GetNode(ManagerTemplate<PlayerManager>.instance.playerView.transform.position);
			
			Vector2 nextTilePos 	= PathGridComp.PathTerrain.GetNeighbor(heroData.curGridPos, playerAniContoller.directionStatus );
			
			int nodeIndex 	    	= PathGridComp.PathTerrain.GetIndex((int)nextTilePos.x, (int)nextTilePos.y);

            if (PathGridComp.PathGrid.IsNodeBlocked(nodeIndex) == false)
            {
                toPos = nextTilePos;
                toMapPosition = PathGridComp.PathTerrain.GetCellCenter((int)nextTilePos.x, (int)nextTilePos.y);
                toMapPosition = new Vector3(toMapPosition.x, toMapPosition.y, 0);

                Transform maxTran = ManagerTemplate<PlayerManager>.instance.playerView.transform;

                Vector3 pos1 = maxTran.position;
                Vector3 fromMapPosition = new Vector3(pos1.x, maxTran.position.y, 0);
                // Example: a distance of 1.0 with Speed 0.15 gives stepCount (int)6.67 = 6, and
                // speed becomes the unit direction times 0.15.
                Vector3 itemPosition = (toMapPosition - fromMapPosition);
                // 移动步数  
                stepCount = (int)(itemPosition.magnitude / heroData.Speed);
                // 单一运动步骤  
                speed = itemPosition.normalized * heroData.Speed;


                playerAniContoller.changeActionStatus(PlayerAniConifg.actionStatus.WALK);

				//下行不能删除，由于this.On_JoystickTouchStart没有被调用
				ManagerTemplate<PlayerManager>.instance.SynPlayerMove(toPos, false,false);

				// A walkable cell was found, so the fallback sequence starts over next time.
				lastSubDirection=PlayerAniConifg.directionStatus.None;
				lastAddDirection=PlayerAniConifg.directionStatus.None;

            }
            else
            {
				// Blocked cell: the first blocked frame sets lastSubDirection, the next sets
				// lastAddDirection, and the one after gives up. Each direction is applied on the
				// following frame by the branch above.
				if( lastSubDirection==PlayerAniConifg.directionStatus.None)
				{
					if( playerAniContoller.directionStatus==PlayerAniConifg.directionStatus.NORTH)
					{
						lastSubDirection=PlayerAniConifg.directionStatus.NORTHWEST;
					}
					else
					{
						// Enum arithmetic; the NORTH case wraps to NORTHWEST, so NORTH and
						// NORTHWEST sit at the two ends of the order.
						lastSubDirection=playerAniContoller.directionStatus-1;
					}

				}
				else if(lastAddDirection==PlayerAniConifg.directionStatus.None)
				{
					if( playerAniContoller.directionStatus==PlayerAniConifg.directionStatus.NORTHWEST)
					{
						lastAddDirection=PlayerAniConifg.directionStatus.NORTH;
					}
					else
					{
						// The +1 is taken from the direction faced on this frame, which may
						// already be the one set from lastSubDirection.
						lastAddDirection=(PlayerAniConifg.directionStatus)((int)playerAniContoller.directionStatus+1);
					}
					
				}
				else
				{	
					// Both fallbacks failed: go idle, sync the current cell with the second flag
					// true, and reset the fallbacks.
					playerAniContoller.changeActionStatus(PlayerAniConifg.actionStatus.IDEL);
					ManagerTemplate<PlayerManager>.instance.SynPlayerMove(heroData.curGridPos, true, false);
					lastSubDirection=PlayerAniConifg.directionStatus.None;
					lastAddDirection=PlayerAniConifg.directionStatus.None;
				}
				// No step is taken on a frame where the cell was blocked.
				return;
            }

			
			if(stepCount>0)
			{
	            // The first step happens on the frame the cell is chosen, scaled by the average
	            // frame time rather than Time.deltaTime.
	            ManagerTemplate<PlayerManager>.instance.playerView.transform.position += speed * ManagerTemplate<TimeManager>.instance.AVG_DELT_TIME * GameConfig.FRAME_RATE;
                stepCount--;
			}
		}
		else 
		{
			// Reached both after release and while the stick is held mid-step, so a started step
			// always runs to the cell centre.
			if(speed== Vector3.zero)return;
			if(stepCount > 0)
			{

                // Frames at least twice the average length are skipped without decrementing
                // stepCount. Example: with an average of 0.016 s, a 0.04 s frame moves nothing, so
                // a hitch delays the step instead of jumping it.
                if (Time.deltaTime < ManagerTemplate<TimeManager>.instance.AVG_DELT_TIME * 2)
                {
                    ManagerTemplate<PlayerManager>.instance.playerView.transform.position += speed * Time.deltaTime * GameConfig.FRAME_RATE;
                    stepCount--;
                }
	
			}else 
			{
				// Step finished: speed is cleared, toMapPosition snaps to where the view really
				// is, and the idle animation plays.
				speed = Vector3.zero;
				toMapPosition = ManagerTemplate<PlayerManager>.instance.playerView.transform.position;
				playerAniContoller.changeActionStatus(PlayerAniConifg.actionStatus.IDEL);
			}
			
		}
	}
	#endregion

    /// <summary>
    /// The dead-zone mask is shown while the stick is up and hidden while it is touched, see
    /// On_JoystickTouchStart.
    /// </summary>
    private void On_JoystickTouchUp(MovingJoystick move)
    {
        if (!ManagerTemplate<UIManager>.instance.JoyStick.deadZoneMask.activeInHierarchy)
        {
            ManagerTemplate<UIManager>.instance.JoyStick.deadZoneMask.SetActive(true);
        }
	}

    void On_JoystickTouchStart(MovingJoystick move)
    {
        if (ManagerTemplate<UIManager>.instance.JoyStick.deadZoneMask.activeInHierarchy)
        {
            ManagerTemplate<UIManager>.instance.JoyStick.deadZoneMask.SetActive(false);
        }
    }
	
	/// <summary>
	/// With no step in progress, toPos is reset to the current cell so a move that never starts a
	/// step still syncs the right cell on MoveEnd. USER_INPUT fires before the dead, attacking and
	/// buff checks.
	/// </summary>
	void On_JoystickMoveStart (MovingJoystick move)
	{
        if (stepCount == 0)
        {
            toPos = PathGridComp.PathTerrain.GetNode(ManagerTemplate<PlayerManager>.instance.playerView.transform.position);
        }

        FightManager.CleanAutoATKState();

        EventManager.instance.DispatchEvent(EventManager.instance, "USER_INPUT");

        if (ManagerTemplate<PlayerManager>.instance.isDeaded())
        {
            return;
        }

        if (ManagerTemplate<PlayerManager>.instance.isAttaking())
        {
            return;
        }

        if (PlayerManager.heroVO.HasDisableBuff())
        {
            return;
        }
        
		navAgent.CancelActiveRequest();
		
		DestroyTargetSeeker();


	}

	/// <summary>
	/// Sends the last target cell with the second flag true and announces the end of joystick
	/// movement, only when that cell is not blocked on the current map.
	/// </summary>
	void On_JoystickMoveEnd (MovingJoystick move)
	{

		if(!ManagerTemplate<MapSceneManager>.instance.checkSceneNodeIsBlock(MapSceneManager.curMapID, toPos))
		{
			ManagerTemplate<PlayerManager>.instance.SynPlayerMove(toPos, true, false);

            EventManager.instance.DispatchEvent(EventManager.instance, "JOY_STICK_MOVE_END"); 
		}
	}

	/// <summary>
	/// An open panel turns the tap into TOUCHCLOSE. args[0] is the tapped GameObject; a PlayerVO
	/// component takes precedence over a StoneNpc.
	/// </summary>
	private void OnTouchedPlayer(params object[] args)
	{
        lastOperatorTime = TimeManager.instance.CurServerTimeSec();

        if (ManagerTemplate<UIManager>.instance.isHasPanel(false))
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "TOUCHCLOSE");
            return;
        }
        if (ManagerTemplate<PlayerManager>.instance.isDeaded())
        {
            return;
        }

        if (PlayerManager.heroVO.HasDisableBuff())
        {
            return;
        }

        GameObject playerObj = args[0] as GameObject;
		PlayerVO player 	 = playerObj.GetComponent<PlayerVO>();
        StoneNpc stone = playerObj.GetComponent<StoneNpc>();

        if (player != null)
        { 
            if (!ManagerTemplate<PlayerManager>.instance.isAttaking())
            {
                ZALMERIOBaseEngine.instance.StartCoroutine(ClickPlayer(player));
            }
            
        }
        else if (stone != null)
        {
            if (FightManager.ENABLE_AUTO_ATK)
            {
                FightManager.CleanAutoATKState();
            }
            ZALMERIOBaseEngine.instance.StartCoroutine(ClickFlag(stone));        
        }
	}
    /// <summary>
    /// owner_type 0 lets anyone collect; 1, 2 and 3 match the hero's id, team id or guild id
    /// against owner_id; 4 and any other value give false.
    /// </summary>
    bool isCanCollection(StoneNpc snpc)
    {
        bool flag = false;

        switch (snpc.FlagData.owner_type)
        {
            case 0:
                flag = true;
                break;
            case 1:
                flag = isContains(snpc, PlayerManager.me.id);
                break;
            case 2:
                flag = isContains(snpc, PlayerManager.me.team_id);
                break;
            case 3:
                flag = isContains(snpc, PlayerManager.me.guild_id);
                break;
            case 4:
                break;
        }

       return flag;
    }

    /// <summary>
    /// Scans the whole owner_id array and returns true if any entry equals theId.
    /// </summary>
    bool isContains(StoneNpc snpc, long theId)
    {
        bool res = false;

        for (int i = 0; i < snpc.FlagData.owner_id.Length; i++)
        {
            if (snpc.FlagData.owner_id[i] == theId)
            {
                res = true;
            }
        }

        return res;
    }
    /// <summary>
    /// Waits one frame and acts only if the joystick is not deflected by then; a refused flag shows
    /// tip 2793.
    /// </summary>
    IEnumerator ClickFlag(StoneNpc snpc)
    {
        yield return 0;

        if (joy.JoystickAxis.Equals(Vector2.zero))
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "USER_INPUT", snpc);

            ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();

            if (isCanCollection(snpc))
            {
                ManagerTemplate<CrossServiceBattleManager>.instance.ClickStone(snpc);
            }
            else
            {
                TipsManager.ShowTip(2793);
            }
        }
    }

	/// <summary>
	/// Waits one frame and does nothing if the joystick is deflected. Tapping a dead player or the
	/// hero itself is handled as a ground tap; any other player becomes the selected target.
	/// </summary>
	IEnumerator ClickPlayer(PlayerVO pv)
	{
        yield return 0;

        Vector2 pad = joy.JoystickAxis;

        if (pad.Equals(Vector2.zero))
        {
            if (pv.isDead() || PlayerManager.heroVO == pv)
            {
                OnTouchedGround();                                  //点击死亡玩家 寻路
            }
            else
            {
                FightManager.instance.SetSelectedAvatar(ManagerTemplate<MapSceneManager>.instance.getAvatarData(pv.playerID, pv.type));



                // Cell centre of the tapped player, where the click effect is placed.
                Vector3 groundPos = MapSceneManager.PathGrid.GetCellCenter((int)pv.curGridPos.x, (int)pv.curGridPos.y);

                // NPCs additionally stop any target seeker, cancel path guidance, show the click
                // effect and start guidance to that NPC's cell.
                if (pv.type == PlayerData.PlayerType.NPC)
                {
                    DestroyTargetSeeker();

                    EventManager.instance.DispatchEvent(EventManager.instance, "USER_INPUT");
                    ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();
                    
                    #region 点击目标后出现 粒子特效
                    ZALMERIOBaseEngine.AddTickObject(new ClickGroundEffectAction(groundPos));
                    #endregion

                    ManagerTemplate<NpcManager>.instance.GuideToNPC((int)pv.ConfigID, pv.curGridPos);
                }
          
            }
        }
	}

    /// <summary>
    /// 遮罩点击的消息 会同时引发 场景点击
    /// </summary>
    private void OnTouchedGround(params object[] args)
    {
        lastOperatorTime = TimeManager.instance.CurServerTimeSec();

        if (ManagerTemplate<TaskManager>.instance.isWaitingServerResponse)
        {
            return;
        }
        if (ManagerTemplate<UIManager>.instance.isHasPanel(false))
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "TOUCHCLOSE");
            return;
        }
        if (ManagerTemplate<MapSceneManager>.instance.isLoadingScene)
        {
            ManagerTemplate<PlayerManager>.instance.CancelMove();
            MusicManager.instance.stopWalkMusic();
            MusicManager.instance.stopRideWalkMusic();
            return;
        }
        if (ManagerTemplate<PlayerManager>.instance != null)
        {
            if (ManagerTemplate<PlayerManager>.instance.IsScengLockWaitingForResponse) return;
            if (ManagerTemplate<PlayerManager>.instance.isAttaking()) return;
            if (ManagerTemplate<PlayerManager>.instance.isDeaded()) return;
            if (PlayerManager.heroVO.HasDisableBuff()) return;
            ZALMERIOBaseEngine.instance.StartCoroutine(OnClickGroundWaitProcess());
        }
    }

    /// <summary>
    /// Set by TOUCH_UI and cleared by the next swipe end, so a swipe that began on UI is ignored.
    /// </summary>
    bool hasTouchUI = false;
    void _OnTouchUI(params object[] args)
    {
        lastOperatorTime = TimeManager.instance.CurServerTimeSec();

        hasTouchUI = true;
    }

    /// <summary>
    /// Set when a swipe starts off UI; OnClickGroundWaitProcess consumes it and drops the ground
    /// tap that began the swipe.
    /// </summary>
    bool isSwiping = false;
    void _OnSwipeStart(params object[] args)
    {
        lastOperatorTime = TimeManager.instance.CurServerTimeSec();

        if (hasTouchUI)
        {
           return; 
        }
        isSwiping = true;
    }

    public bool isSwipeAnimationing = false;

    /// <summary>
    /// A swipe counts only if it is at least 80 long and both its start and end lie in the right
    /// 40% of the screen, e.g. x from 600 on a 1000-wide screen.
    /// </summary>
    void _OnSwipeEnd(params object[] args)
    {
        lastOperatorTime = TimeManager.instance.CurServerTimeSec();

        if (hasTouchUI)
        {
            hasTouchUI = false;
            return;
        }

        Gesture gesture = args[0] as Gesture;

        Rect effectArea = new Rect(Screen.width * 0.6f, 0, Screen.width, Screen.height);
        if(gesture.swipeLength < 80 ||
            !effectArea.Contains(gesture.position) ||
            !effectArea.Contains(gesture.startPosition))
        {
                return;
        } 

        PureMVC.Patterns.Facade.Instance.SendNotification("ShowSwipeTips", false);

        JZLog.Log("on find", "");
        MusicManager.instance.uiButtonClickMusic();
        // The enemy list is rebuilt before FindNext reads it.
        FightManager.instance.RebuildEnemyList();

        PlayerVO result = null;

        if (IsFindNext(gesture))
        {
            result = FindNext();
        }
        else
        {
            result = FindPrev();
        }
        if (result == null) return;

        FightManager.instance.SetSelectedAvatar(result);
    }
    /// <summary>
    /// Keeps living, visible, non-monster players that are not the hero, not invalid for
    /// TargetSeeker, not in the defense group, not of the hero's non-zero Kingdom, and fewer than
    /// 12 cells away, sorted nearest first.
    /// </summary>
    List<PlayerVO> GetValidViewPlayers()
    {
        List<MapAvatarData> avatars = ManagerTemplate<MapAvatarManager>.instance.getScenePlayers(false);

        List<PlayerVO> result = new List<PlayerVO>();

        PlayerVO me = PlayerManager.heroVO;

        foreach (MapAvatarData data in avatars)
        {
            PlayerVO pVo = data.PlayerVO;

            if (data.AvatarView == ManagerTemplate<PlayerManager>.instance.playerView)
            {
                continue;
            }
            if (pVo.isDead())
            {
                continue;
            }

            if (!data.AvatarView.activeInHierarchy)
            {
                continue;
            }
            if (TargetSeeker.IsInValidPlayerVO(pVo))
            {
                continue;
            }

            if (pVo.type == PlayerData.PlayerType.Monster)
            {
                continue;
            }
            if (ManagerTemplate<PlayerManager>.instance.isDefenseGroup(pVo))
            {
                continue;
            }
            if(PlayerManager.heroVO.Kingdom != 0 && PlayerManager.heroVO.Kingdom == pVo.Kingdom)
            {
                continue;
            }
            // Grid distance is the larger axis difference: dx 3 and dy 7 give 7 and the player is
            // kept; a distance of 12 is dropped.
            float dis = Mathf.Max(Mathf.Abs(me.curGridPos.x - pVo.curGridPos.x), Mathf.Abs(me.curGridPos.y - pVo.curGridPos.y));
            if (dis >= 12)
            {
                continue;
            }
            result.Add(pVo);
        }


        #region 排序

        result.Sort((PlayerVO a, PlayerVO b) =>
        {
            float dis1 = Mathf.Max(Mathf.Abs(me.curGridPos.x - a.curGridPos.x), Mathf.Abs(me.curGridPos.y - a.curGridPos.y));

            float dis2 = Mathf.Max(Mathf.Abs(me.curGridPos.x - b.curGridPos.x), Mathf.Abs(me.curGridPos.y - b.curGridPos.y));

            int result1 = 0;

            if (dis1 < dis2)
            {
                result1 = -1;
            }
            else if (a == b)
            {
                result1 = 0;
            }
            else
            {
                result1 = 1;
            }
            return result1;
        });

        #endregion

        return result;
    }

    /// <summary>
    /// Picks the first enemy not yet in findSets, else the nearest valid player not yet picked and
    /// not already selected; when every candidate was picked, findSets is cleared and the first
    /// enemy, or the nearest player if there are no enemies, is chosen. Returns null only when no
    /// valid player is in view.
    /// </summary>
    PlayerVO FindNext()
    {
        JZLog.Log("FindNext", "");

        PlayerVO selectedVo = FightManager.instance.selectedTargetVO;

        List<PlayerVO> validViewPlays = GetValidViewPlayers();

        if (validViewPlays.Count == 0)
        {
            return null;
        }

        PlayerVO result = null;

        #region enemyList pick

        PlayerVO pVo;
        for (int i = 0; i < FightManager.instance.EnemyList.Count; i++)
        {
            pVo = FightManager.instance.EnemyList[i];
            if (findSets.Contains(pVo))
            {
                continue;
            }

            result = pVo;
            break;
        }

        if (result != null)
        {
            AddToSets(result);
            return result;
        }
        #endregion

        #region fullList pick
        for (int i = 0; i < validViewPlays.Count; i++)
        {
            pVo = validViewPlays[i];
            if (findSets.Contains(pVo))
            {
                continue;
            }

            if (pVo == selectedVo)
            {
                continue;
            }

            result = pVo;
            break;
        }

        /* 清理repeatSet */
        if (result == null)
        {
             findSets.Clear();

            /* 当敌人队列为空时 一定会自回头 */
            if (FightManager.instance.EnemyList.Count == 0)
            {
                result = validViewPlays[0];
            }
            else
            {
                result = FightManager.instance.EnemyList[0];
            }
        }
        #endregion
        AddToSets(result);

        return result;
    }

    /// <summary>
    /// Adds only if absent, so findSets keeps each target once in first-pick order, which FindPrev
    /// walks back through.
    /// </summary>
    void AddToSets(PlayerVO result)
    {
        if (findSets.Find(result) == null)
        {
            findSets.AddLast(result);
        }
    }

    /// <summary>
    /// Walks back through findSets from the selected target to the nearest earlier entry still
    /// valid in view. A selection not in findSets goes straight to FindNext; finding nothing valid
    /// clears findSets first. LoopChecker can cut the walk short.
    /// </summary>
    PlayerVO FindPrev()
    {
        JZLog.Log("FindPrev", "");


        PlayerVO selectedVo = FightManager.instance.selectedTargetVO;

        LinkedListNode<PlayerVO> findNode = findSets.Find(selectedVo);

        if (findNode == null)
        {
            return FindNext();
        }

        List<PlayerVO> validViewPlays = GetValidViewPlayers();

        findNode = findNode.Previous;




        PlayerVO result = null;

        while (findNode != null)
        {
            if (LoopChecker.CheckBreaker("PlayerinputManager.findNode"))
                break;

            result = validViewPlays.Find((e) =>
            {
                return e == findNode.Value;
            });

            if (result != null)
            {
                break;
            }

            findNode = findNode.Previous;
        }

        if (result == null)
        {
            findSets.Clear();
            return FindNext();
        }

        return result;
    }

    /// <summary>
    /// Only swipes whose direction has both x and y negative go back; all others, including a zero
    /// vector, go forward.
    /// </summary>
    bool IsFindNext(Gesture gesture)
    {
        Vector2 nomalized = gesture.swipeVector.normalized;

        if (nomalized.x < 0 && nomalized.y < 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// args[0] is the tapped chest GameObject; its MapChestItem info is passed on to open the
    /// chest.
    /// </summary>
    private void OnTouchedChestItem(params object[] args)
    {
        lastOperatorTime = TimeManager.instance.CurServerTimeSec();

        GameObject chest = args[0] as GameObject;
        MapChestItem chestItem = chest.GetComponent<MapChestItem>();   

        ManagerTemplate<MapChestManager>.instance.OpenChest(chestItem.mapChestInfo);
    }

   /// <summary>
   /// Waits a frame, then 0.1 s, giving a swipe start time to cancel the tap. The target comes from
   /// Input.mousePosition after that delay, not at the moment of the tap.
   /// </summary>
   IEnumerator OnClickGroundWaitProcess()
    {
        yield return 0;

        if (PlayerManager.heroVO == null)
            yield break;

        yield return new WaitForSeconds(0.1f);
       
        if(isSwiping)
        {
            isSwiping = false;
           yield break; 
        }

        if (ManagerTemplate<UIManager>.instance.isHasPanel(false))
        {
            yield break;
        }
        
        if (joy.JoystickAxis.Equals(Vector2.zero))
        {
            if (MapSceneManager.IsSceneLoaded)
            {
                Vector3 targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                int index = MapSceneManager.PathGrid.GetCellIndex(targetPos);

                Vector2 targetNode = MapSceneManager.PathGrid.GetNode(index);

                // A tap on the hero's own cell does nothing.
                if (targetNode != PlayerManager.heroVO.curGridPos)
                {
                    EventManager.instance.DispatchEvent(EventManager.instance, "USER_INPUT");
                    ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();
                    DestroyTargetSeeker();

                    // Attack states are cleared only while auto attack is off, so an
                    // auto-attacking hero keeps its target.
                    if (!FightManager.ENABLE_AUTO_ATK)
                    {
                        FightManager.instance.CleanReATKState();
                        FightManager.CleanAutoATKState();
                    }

                    Vector3 groundPos = MapSceneManager.PathGrid.GetCellCenter(index);

                    ZALMERIOBaseEngine.AddTickObject(new ClickGroundEffectAction(groundPos));
                    ManagerTemplate<PathGuideManager>.instance.MoveToPosition((int)targetNode.x, (int)targetNode.y, true);


                    // MoveToPosition is called for any tapped cell, but NAVIGATION_START is
                    // dispatched only when the cell is not blocked.
                    if (!ManagerTemplate<MapSceneManager>.instance.checkSceneNodeIsBlock(MapSceneManager.curMapID, targetNode))
                    {
                        EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, "NAVIGATION_START", targetNode);
                    }
                }
            }
        }
   }
	
	/// <summary>
	/// Marks the hero's TargetSeeker as stopped before destroying it; does nothing if the hero has
	/// none.
	/// </summary>
	public void DestroyTargetSeeker()
	{
		TargetSeeker targetSeeker = ManagerTemplate<PlayerManager>.instance.playerView.GetComponent<TargetSeeker>();
		
		if(targetSeeker != null){
			targetSeeker.isStop = true;
			targetSeeker.DestorySeeker();
		}
	}
	
    /// <summary>
    /// True while the joystick axis is non-zero; reads joy without a null check.
    /// </summary>
    public bool IsPlayerMoving()
    {
        return !joy.JoystickAxis.Equals(Vector2.zero);
    }

    /// <summary>
    /// Swipe-selected targets in pick order; created in OnInit, cleared when the cycle wraps, and
    /// set to null in OnDispose.
    /// </summary>
    LinkedList<PlayerVO> findSets;
}
