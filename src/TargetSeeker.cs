/*
 * Moves the local player to a fight target, casts SkillID on it, then removes itself. Start caches
 * sibling components, subscribes to CUR_MON_POS_EVENT and reads the task's target monster, after
 * which UpdateSeeker runs every 0.1 s. Each tick reads FightManager's selected target. With none,
 * auto-attack or a task target keeps it searching through item pickup, wandering, stones and
 * dungeon monster-position requests; with a valid one, toFightTarget walks into range and casts.
 */
using UnityEngine;

public class TargetSeeker : MonoBehaviour {
	[HideInInspector]
	public int SkillID;
	/// <summary>
	/// While true, UpdateSeeker returns at once, so the seeker idles without being destroyed.
	/// </summary>
	public bool isStop=false;
	private PlayerVO SeekerData;//玩家自己
	private bool IsGuide=false;
	private bool IsDestoryed;

	private NavigationAgentComponent navAgent;
	private PlayerAnimationContoller playerAniControl;

	private GameObject selectedTarget;
	private PlayerVO selectedTargetVO;
	public int useSkillType = -1;
	
	private int skillDistance;
	private float playerDistance;

	private Config.MonData taskTargetInfo;
	public Config.MonData curTaskTargetInfo
	{
		get{  return taskTargetInfo;  }
	}

	void Start () {

		//开始初始化      1获取不同的组件
		playerAniControl = gameObject.GetComponent<PlayerAnimationContoller>();
		SeekerData = gameObject.GetComponent<PlayerVO>();
		navAgent = gameObject.GetComponent<NavigationAgentComponent>();

		PrireLin.Managers.EventManager.instance.AddEventListener (PrireLin.Managers.EventManager.instance,"CUR_MON_POS_EVENT",curMonPos,false,false);

		taskTargetInfo = ManagerTemplate<TaskManager>.instance.GetTaskTargetMonsterData ();

		if (FightManager.ENABLE_AUTO_ATK == false && taskTargetInfo == null) {
			FindFightTarget ();
		}

		InvokeRepeating("UpdateSeeker",0.1f,0.1f);
	}

	Vector2 LastTargetPos;
	Vector2 LastSeekerPos;
	bool _enableUpdate=false;
	bool _isDisableBody = false;

	/// <summary>
	/// Handles the reply to the request sent in autoFindMonster: it stores the dungeon's current
	/// monster position and clears the pending flag so the next search can walk there.
	/// </summary>
	void curMonPos(params object[] args) {
		LastCurMonPos = ManagerTemplate<DungeonsManager>.instance.curMonPos;
		isRequestCurMonPos = false;
	}

	/// <summary>
	/// Returns true when the manager's selected target is already valid or a new one was found and
	/// selected; UpdateSeeker reads the new selection back on a later tick.
	/// </summary>
	private bool FindFightTarget()
	{
		selectedTargetVO = ManagerTemplate< FightManager >.instance.selectedTargetVO;
		
		if (selectedTargetVO == null || IsInValidPlayerVO(selectedTargetVO))
		{
			GameObject target = ManagerTemplate<FightManager>.instance.FindTarget(false);
			if (target != null)
			{
				ManagerTemplate< FightManager >.instance.SetSelectedAvatar(target.GetComponent<PlayerVO>());
				
				return true;	
			}

			// Even with no target found, these two skill ids are cast, using the player's own id
			// as the target.
			if ((SkillID == 121201) || (SkillID == 120901))
			{
				ManagerTemplate< FightManager >.instance.useSkill(0, PlayerManager.me.id, PlayerManager.heroVO.type, SkillID);
			}
			
			return false;
		}

		return true;
	}
	
	public bool IsValidTaskTarget(PlayerVO selectedTargetVO)
	{
		if (taskTargetInfo == null)
		{
			return false;
		}
		
		// Matches only monsters whose MonsterId equals the task target's monid; false whenever no
		// task target is loaded.
		if (selectedTargetVO.type == PlayerData.PlayerType.Monster && taskTargetInfo.monid == selectedTargetVO.MonsterId)
		{
			return true;
		}
		
		return false;
	}

	public static bool IsInValidPlayerVO(PlayerVO selectedTargetVO)
	{
		return selectedTargetVO == null || selectedTargetVO.curHP <= 0 || NpcManager.IsNpc(selectedTargetVO)
			|| ManagerTemplate<PetManager>.instance.IsMyPet(selectedTargetVO);
	}

	private void UpdateSeeker()
	{
		//场景在切换中||页点击采集物阶段
		if(MapSceneManager.IsChangingScene || isStop){ 
			return;
		}
		selectedTarget = ManagerTemplate<FightManager>.instance.selectedTarget;
		selectedTargetVO = ManagerTemplate<FightManager>.instance.selectedTargetVO;

		if(SeekerData == null){
			SeekerData = gameObject.GetComponent<PlayerVO>();
		}

		// 没有目标 自动任务或自动挂机开启
		if (selectedTarget == null && SeekerData != null)
		{
			// The backpack check comes first so a full bag never triggers pickup; a queued pickup
			// destroys the seeker, hence the return.
			if (FightManager.ENABLE_AUTO_ATK || taskTargetInfo != null )
			{
				if(!ManagerTemplate<ItemManager>.instance.isBackpackFull() && autoPickItem()){
					return;
				}
				// wanderToPos acts as a small state. Zero means no wander goal, equal to the
				// current grid position means the goal was reached, and any other value means
				// walking there while checking each tick for a target.
				if (wanderToPos == SeekerData.curGridPos)
				{
					wanderToPos = Vector2.zero;
					FindFightTarget();
				}
				else if(wanderToPos == Vector2.zero)
				{
					autoFindMonster();
				}
				else
				{
					GameObject target = ManagerTemplate< FightManager >.instance.FindTarget(false);
					
					if (target != null)
					{
						FindFightTarget();
						
						wanderToPos = Vector2.zero;
						// The wander walk is cancelled so navigation stops heading to the wander
						// point once a target exists.
						navAgent.CancelActiveRequest();
					}
				}
			}
			else
			{
				DestorySeeker();
			}

			return;
		}
		else if (IsInValidPlayerVO(selectedTargetVO))
		{
			if (FightManager.ENABLE_AUTO_ATK || taskTargetInfo != null )
			{
				FindFightTarget();
			}
			else
			{
				DestorySeeker();
			}
			return;
		}

		if ( SeekerData == null || navAgent == null)
		{
			DestorySeeker();
			return;
		}
		
		toFightTarget();
	}

	void toFightTarget() {
		PlayerManager.instance.isAutoCollect = false;

		// Distances are recomputed only when either grid position changed or _enableUpdate forces
		// it, so the 0.1 s poll does not reissue paths. The whole branch is skipped while the body
		// is flagged disabled.
		if (_isDisableBody == false && SeekerData != null && selectedTargetVO != null && ((SeekerData.curGridPos != LastSeekerPos || LastTargetPos != selectedTargetVO.curGridPos) || _enableUpdate) )
		{
			GameSkill skill = SkillManager.instance.GetSkillInfo(this.SkillID);
			skillDistance = skill.mskillinfo.distince;
			// Euclidean grid distance: seeker (10,10) and target (13,14) are 5 apart, which is in
			// range for a skill distance of 5 since the test is <=.
			playerDistance = Vector2.Distance(SeekerData.curGridPos,selectedTargetVO.curGridPos);
			if (playerDistance <= skillDistance) {
				Vector3 dir = SeekerData.curGridPos - selectedTargetVO.curGridPos;
				PlayerManager.PlayerView.AniControl.changeDirectionStatus(dir.x,dir.y);
				//到达,释放技能//目标
				//释放技能之前，先关闭导航，以免因技能中做了非法移位等操作之后，会寻路至那个非法的位置
				navAgent.CancelActiveRequest();

				MapAvatarData targetData = MapSceneManager.instance.getAvatarData(selectedTargetVO.playerID, selectedTargetVO.type);

				// Another player that FightManager refuses as a target shows tip 3387, clears
				// auto-attack and stops the seeker without casting.
				if (selectedTargetVO.type == PlayerData.PlayerType.Player && selectedTargetVO.playerID != PlayerManager.me.id &&
				    targetData!=null && !FightManager.instance.IsChooseVailPlayerTarget(targetData))
				{
					TipsManager.ShowTip(3387);
					FightManager.CleanAutoATKState();
					DestorySeeker();
					return;
				}

				// The event is sent before the skill request; after casting the seeker removes
				// itself, so each instance casts at most once.
				PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, "attack_target", selectedTarget);
				FightManager.instance.useSkill(0,selectedTargetVO.playerID,selectedTargetVO.type,this.SkillID);
				
				DestorySeeker();
				return;
			} else {
				if (ManagerTemplate<PlayerInputManager>.instance.IsJoyStickTouched())
				{
					DestorySeeker();
					return;
				}
				
				// Only target movement or a forced update re-paths; the seeker's own movement
				// alone just records new positions below.
				if (LastTargetPos != selectedTargetVO.curGridPos || _enableUpdate)
				{
					//在技能释放范围外，靠近目标
					navAgent.MoveToNode(selectedTargetVO.curGridPos,float.MaxValue);
				}
			}
			
			LastTargetPos = selectedTargetVO.curGridPos;
			LastSeekerPos = SeekerData.curGridPos;
			_isDisableBody = false;
			_enableUpdate = false;
		}else if (PlayerManager.instance.isPlayerDisabled()) {
			_isDisableBody = true;
			_enableUpdate = false;
		} else if (_isDisableBody == true) {
			_isDisableBody = false;
			_enableUpdate = true;
		}
	}

	bool checkDungeonCurrentMonsterAllDie() {
		if (DungeonsManager.instance.IsAtDungeon == false) {
			return true;
		}else{
			if (DungeonsManager.instance.allCurMonNum == 0) {
				return true;
			}else {
				return false;
			}
		}        
	}

	void autoFindMonster() {
		if (FightManager.ENABLE_AUTO_ATK) {
			var nearMons = MapAvatarManager.instance.getEnemyMonster();//获得短边内的怪

			if (nearMons.Count == 0) {
				//寻找路标
				var stones = MapFlagManager.instance.getViewStones();

				// Stones are used only when no enemy monster is near, and only the first is
				// clicked; isAutoCollect keeps it from being clicked again each tick.
				if(stones.Count>0){
					isRequestCurMonPos = false;

					if(PlayerManager.instance.isAutoCollect == false){
						CrossServiceBattleManager.instance.ClickStone(stones[0]);
						PlayerManager.instance.isAutoCollect = true;
					}

				}else if (DungeonsManager.instance.IsAtDungeon)
				{
					// In a dungeon this cycles through three steps: walk to a position reported by
					// the event, else send one request and wait, else try to select a target and
					// wander up to 5 tiles around.
					if (LastCurMonPos != Vector2.zero)
					{
						wanderToPos = LastCurMonPos;
						//寻路
						navAgent.MoveToNode(LastCurMonPos, float.MaxValue);
						LastCurMonPos = Vector2.zero;
					}
					else if (!isRequestCurMonPos)
					{
						DungeonsManager.instance.sendDungeonCurMonPos();//请求当前怪位置
						isRequestCurMonPos = true;
					}
					else
					{
						bool ret = FindFightTarget();

						if (ret == false && wanderToPos == Vector2.zero)
						{
							wanderToPos = MapSceneManager.PathGrid.GetRectRandomWalkablePos(SeekerData.curGridPos,5);
							
							if (taskTargetInfo == null || FightManager.ENABLE_AUTO_ATK)
							{
				                //单服战场中设置寻路坐标为玩家自己所在的坐标，问题违法，改成随机点
								navAgent.MoveToNode(wanderToPos, float.MaxValue);
							}
						}
					}

				}else{
					var mons = MapSceneManager.instance.getSceneMonList(MapSceneManager.curMapID);
					if (mons != null && mons.Count > 0)
					{
					
						int lv = PlayerManager.me.lv;
						Config.MonData nearestLvMon = mons[0];
						// Picks the monster whose level is closest to the player's; a later entry
						// replaces the candidate only if strictly closer and not a boss. Example:
						// player level 30 with levels 25, 32 and a level-29 boss picks 32.
						for (int i = 0;i<mons.Count;i++) {
							if( Mathf.Abs(mons[i].lv - lv) < Mathf.Abs(nearestLvMon.lv - lv) && mons[i].type!=Config.ConfigGroup.MON_TYPE_BOSS ) {
							   nearestLvMon = mons[i];    
                };
           }
						Rect rect = MapSceneManager.instance.GetRangeRect(nearestLvMon.range);
						wanderToPos = MapSceneManager.PathGrid.GetRectRandomWalkablePos(rect);
						navAgent.MoveToNode(wanderToPos, float.MaxValue);
					}
					else
					{
						wanderToPos = MapSceneManager.PathGrid.GetRectRandomWalkablePos(SeekerData.curGridPos,5);
						
						if (taskTargetInfo == null || FightManager.ENABLE_AUTO_ATK)
						{
			                //单服战场中设置寻路坐标为玩家自己所在的坐标，问题违法，改成随机点
							navAgent.MoveToNode(wanderToPos, float.MaxValue);
						}
					}
				}
				
			} else {
				isRequestCurMonPos = false;
				FindFightTarget ();
			}
		}else{
			// UpdateSeeker calls this with auto-attack off only when a task target exists. The
			// move is then skipped, and wanderToPos just marks a point while UpdateSeeker keeps
			// polling FindTarget.
			wanderToPos = MapSceneManager.PathGrid.GetRectRandomWalkablePos(SeekerData.curGridPos,5);
			if (taskTargetInfo == null || FightManager.ENABLE_AUTO_ATK)
			{
				navAgent.MoveToNode(wanderToPos, float.MaxValue);
			}
		}
	}
	
	
	//是否触发自动拾取，如果满足，返回true
	bool autoPickItem()
	{

		// The key pick-up type never auto-picks; otherwise any pickable goods queue an
		// AutoPickDropAction and end the seeker.
		if (MapSceneManager.instance.CurPickUpType == Config.ConfigGroup.PICK_UP_TYPE_KEY)
		{
			return false;
		}

        var pickGoods = MapItemManager.instance.GetAutoPickableGoodsList();

        if (pickGoods.Count == 0)
        {
            return false;
        }

        PrireLin.ZALMERIOBaseEngine.AddTickObject(new AutoPickDropAction(null));
        DestorySeeker();

        return true;
	}
	//寻找攻击目标
	GameObject findTarget()
	{
		SeekResult ret = new SeekResult();
		
		ret.distance = 1000;
		ret.playerView = null;
		
		var playerList = MapAvatarManager.instance.getScenePlayers(false);
		
		foreach (MapAvatarData mapavatarData in playerList)
		{
			//注意：DS中玩家视觉上的主角为ClonerRole,玩家自己控制的主角为PlayRoot,必须区分这两个角色
		    if (mapavatarData.AvatarView != PlayerManager.instance.playerView)
		    {
		        PlayerVO playerData = mapavatarData.PlayerVO;
		        
		        if (playerData.isDead())
		            continue;
		        
		        if (mapavatarData.AvatarView.activeInHierarchy == false)
		            continue;
		        
		        if (IsInValidPlayerVO(playerData))
		            continue;
		        
		        if (playerData.type == PlayerData.PlayerType.Monster && !PlayerManager.instance.isMyFamily(playerData) )
		        {
		            Vector2 tilepos = SeekerData.curGridPos;
		            
		            float disx = Mathf.Abs(tilepos.x - playerData.curGridPos.x);
		            float disy = Mathf.Abs(SeekerData.curGridPos.y - playerData.curGridPos.y);
		            float dis = Mathf.Max(disx,disy);
		            if (dis < ret.distance)
		            {
		                ret.distance = dis;
		                ret.playerView = mapavatarData.AvatarView;
		            }
		        }
		    }
		}
		
		return ret.playerView;
	}
    
	public void DestorySeeker()
	{
		//取消正在活动的请求
		if (navAgent != null)
		{
			// Navigation and the event listener are released first, because Destroy(this) removes
			// only this component and does so after the current frame's updates.
			navAgent.CancelActiveRequest();
		}

		PrireLin.Managers.EventManager.instance.RemoveEventListener (PrireLin.Managers.EventManager.instance, "CUR_MON_POS_EVENT", curMonPos);

		Destroy(this);
	}

	Vector2 lastMoveToPosition = Vector2.zero;
	/// <summary>
	/// Zero means no reported monster position; isRequestCurMonPos stays true from sending the
	/// request until the reply or another branch of autoFindMonster clears it.
	/// </summary>
	Vector2 LastCurMonPos;
	Vector2 wanderToPos = Vector2.zero;
	bool isRequestCurMonPos;
}

public class SeekResult
{
	public float distance;
	public GameObject playerView;
}
