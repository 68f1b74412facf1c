/*
 * Drives one map collection point built from server flag data. UpdateInfo stores the flag and
 * looks up its Collect config. It then loads the body animation, either from a pooled prefab or
 * asynchronously through AniResManager, and sets the name label, collider and transparency.
 * UpdateStatus makes the point clickable only while the in-progress main task targets this config
 * id. As an IMapDepth it lets a depth sorter set its body's z, and SetCollectDelay with
 * IsCanCollect spaces out collection attempts.
 */
using UnityEngine;

public class StoneNpc : MonoBehaviour,IMapDepth {
	
	public UILabel txtName;
	public UILabel txtOwner;
	public tk2dSprite body;
	public UnityEngine.BoxCollider collider;
	public TweenScale tweenScale;
	
	private NetProtocol.FlagInfo flagData;
	private Config.Collect col;
	
	public NetProtocol.FlagInfo FlagData{
		get{
			return flagData;
		}
	}
	
	/**
	 * @获取路标id
	 * */
	public long getID() {
		return flagData.flag_id;
	}
	
	/**
	 * @本路标的配置
	 * */
	public Config.Collect getCollect(){
		// Lazily fills the cache from flag_cfg_id; UpdateInfo always overwrites it with the new
		// flag's config.
		if( col == null ) {
			col = ManagerTemplate<MapSceneManager>.instance.GetCollect(flagData.flag_cfg_id);
		}
		return col;
	}
	
	/**
	 * @设置深度
	 * @使传进来的值减少1e-006f
	 * */
	public DepthData setDepth(DepthData data) {
		// Only z changes, taken from the shared counter; the same DepthData object is returned so
		// the caller keeps advancing it for the next item.
		body.gameObject.transform.position = new Vector3(body.gameObject.transform.position.x,body.gameObject.transform.position.y,data.AddPosz());
		return data;
	}
	
	/**
	 * @获取变换参数
	 * */
	public Transform getTransform() {
		return body.gameObject.transform;
	}
	
	public GameObject parentObj () {
		
		return gameObject;
		
	}
	
	/***
	 * @更新npc信息
	 */
	public void UpdateInfo(NetProtocol.FlagInfo mapitem){
		flagData = mapitem;
		col = ManagerTemplate<MapSceneManager>.instance.GetCollect (flagData.flag_cfg_id);
		
		tk2dSpriteAnimator animator = body.gameObject.GetComponent<tk2dSpriteAnimator>();
		body.SortingOrder = -1;
		if("0".Equals(col.resource) == false){
			Object prefab = Pool.GetPrefab("Animation/bignpc/"+col.resource+"_animation");
			tk2dSpriteAnimation clip = null;
			// Clearing first keeps the previous flag's animation from showing while the new one
			// loads.
			_Disable();
			if(prefab == null){
				//测试环境拿不到动画就不再请求
				clip = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(col.resource,AnimationResData.AniType.npc,delegate{
					tk2dSpriteAnimation aniclip = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(col.resource,AnimationResData.AniType.npc,null,col.resource);
					if(aniclip == null){
						return;
					}
					if(animator.Library != aniclip) {
						animator.Library = aniclip;
						animator.DefaultClipId = 0;
						if( null != animator.Sprite && null != animator.Sprite.renderer ) {
							animator.Sprite.renderer.enabled = true;
						}
						
						animator.Play(animator.DefaultClip);
						gameObject.SetActive(true);
					}
				}, string.Empty);

			}else{	
				clip = (prefab as GameObject).GetComponent<tk2dSpriteAnimation>();	
			}
			
			if(null != clip) {
				animator.Library = clip;
				animator.DefaultClipId = 0;
				if( null != animator.Sprite && null != animator.Sprite.renderer ) {
					animator.Sprite.renderer.enabled = true;
				}
				animator.Play(animator.DefaultClip);
			}
		} else {
			_Disable();
		}
		
		txtOwner.text = string.Empty;
		
		// Order matters: UpdateStatus sets collider and name from task state, then
		// updateStatusByType turns both back on for any type other than 2, so only type-2 points
		// are hidden when they are not the current task target.
		UpdateStatus();
		
		updateStatusByType(col);
		checkInCover();
	}
	
	private void _Disable() {
		tk2dSpriteAnimator animator = body.gameObject.GetComponent<tk2dSpriteAnimator>();
		animator.Library = null;
		if( null != animator.Sprite && null != animator.Sprite.renderer ) {
			animator.Sprite.renderer.enabled = false;
		}
	}
	
	private void updateStatusByType(Config.Collect col) {
		if(col.type != 2){
			txtName.text = col.name;
			collider.enabled = true;
		}
	}
	
	/***
	 * 刷新npc的状态
	 */
	public void UpdateStatus()
	{
		if (isTaskCollect())
		{
			collider.enabled = true;
			txtName.text = col.name;
		}
		else
		{
			collider.enabled = false;
			txtName.text = string.Empty;
		}
	}

	/// <summary>
	/// 是否当前任务的采集物
	/// </summary>
	/// <returns></returns>
	public bool isTaskCollect()
	{
		bool ret = false;

		var mainTaskInfo = ManagerTemplate< TaskManager >.instance.FindMainTask();
		if (mainTaskInfo != null
			&& mainTaskInfo.target[0].type == (int)TaskTargetType.CollectPoint
			&& ManagerTemplate< TaskManager >.instance.GetTaskDetail(mainTaskInfo.tid).target[0].id == col.id
			&& mainTaskInfo.status == (int)TaskManager.TaskState.INPROGRESS)
		{
			ret = true;
		}
		else{
			ret = false;
		}

		return ret;
	}

	private void OnEnable() {
		SetCollectDelay (0.0f);
	}

	public void SetCollectDelay(float delay) {
		// Example: a call at Time.time 10 with delay 2 stores 12, so IsCanCollect is false at 11
		// and true at 12.1.
		delayCollect = Time.time + delay;
	}

	public bool IsCanCollect() {
		// The test is strictly greater, so after OnEnable sets the gate to the current time it
		// stays false for the rest of that frame. Once passed, the gate resets to 0 and keeps
		// returning true until a new delay is set.
		if (Time.time > delayCollect) {
			delayCollect = 0.0f;
			return true;
		}
		return false;
	}
	
	private float delayCollect = 0.0f;
	
	public void checkInCover () {
		if (MapSceneManager.PathGrid != null) {
			int index = MapSceneManager.PathGrid.GetIndex(flagData.pos_x,flagData.pos_y);
			bool isCover = MapSceneManager.PathGrid.IsNodeCovered (index);
			// Covered grid nodes dim the name and body to 0.6 alpha; if PathGrid is null the alpha
			// is left as it was.
			if (isCover) {
				setAlpha(0.6f);
			}else {
				setAlpha(1.0f);
			}
		}
	}
	public void setAlpha(float alpha){
		if(txtName != null){
			// Color is a struct, so the copy is changed and written back.
			Color col = txtName.color;
			col.a = alpha;
			txtName.color = col;
		}
		if(body != null){
			Color bodycol = body.color;
			bodycol.a = alpha;
			body.color = bodycol;
		}
	}
}
