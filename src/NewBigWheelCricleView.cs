/*
 * Runs the lucky wheel. The start button sends a start request when BigWheelLogic allows it, and
 * the WHEEL_START_RESP handler takes the server's stop cell and spins the pointer to it in the
 * Wheeling coroutine. The panel must call SetInfo first, because the stop cell is mapped to a
 * goods id through that cell data. During a spin the close, start and refresh buttons are locked
 * and _waitingForRequestRewards is set; DelayTime then unlocks them, asks for fresh wheel info and
 * flies the won item. Twelve cells sit 30 degrees apart, with cell n at angle (13 - n) * 30.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using Config;


public class NewBigWheelCricleView : MonoBehaviour 
{
	/// <summary>
	/// 转盘版面
	/// </summary>
	//开始转盘button
	public UIButton nStartBt;
	public UIButton nClosePanelBt;
	public UIButton nRefreshBt;
	public GrayItem nRefreshMoney;
	public GrayItem nMoneyGray;

	//转盘指针
	public GameObject nPoint;

	public GameObject nSp_1;
	public GameObject nSp_2;
	public GameObject nSp_3;

	//抽到的spr界面飞入位置
	public GameObject nTweenPos;

	//转盘转动物体上的光圈效果
	public GameObject nEffectCricle;
	//转盘东西停止后上面的效果
	public GameObject nEffectPoint;
	//刷新图片后的特效
	public GameObject[] nEffectPointSumRefresh;
	
	/// <summary>
	/// Cell views in cell order, with Items[n - 1] for cell n; SetSpr indexes 10 and 11 directly,
	/// so at least twelve are needed.
	/// </summary>
	public List<NewBigWheelItem> Items = new List<NewBigWheelItem>();
	
	
	/// <summary>
	/// The 1-based cell the pointer must stop on, taken from the start response.
	/// </summary>
	private int mStopPlace = 1;
	/// <summary>
	/// Together with mTime_Start this sets the top speed: 1200 / 2 = 600 degrees per second.
	/// </summary>
	private float mRoation_Start = 1200f;
	private float mTime_Start = 2f;
	private bool isStart = true;
	private bool isDecrease = false;
	private bool isHalfSpeed = false;

	//协议相应
	private GetWheelInfoResp respinfo = null;

	private byte mCostType;
	//设置转盘物品
	long _StopID = 0;

	private CellInfo[] _cellinfo; 

	/// <summary>
	/// True from StartWheel until DelayTime, that is, while a spin's result has not yet been
	/// handled.
	/// </summary>
	private bool _waitingForRequestRewards = false;
	
	/// <summary>
	/// Stays true until the first spin, so SetInfo snaps the pointer to the last cell only before
	/// then.
	/// </summary>
	private bool isFirst = true;
	void Start()
	{
		Pool.GetComponent<UIEventListener>(nStartBt).onClick = WheelingReq;
	}

	//开启转盘协议
	void WheelingReq(GameObject go)
	{
		if (BigWheelLogic.CanStartWheeling())
		{
			WheelStartReq startInfo = new WheelStartReq();
			startInfo.cost_type = mCostType;
			ManagerTemplate<RewardManager>.instance.StartWheelingReq(startInfo);
		}
		else
		{
			// When the wheel can't start, the tip depends on the cost type from the last panel
			// info; nothing is shown before that info arrives.
			if (ManagerTemplate<RewardManager>.instance.wheelLuckyInfo == null)
			{
				return;
			}
			if (ManagerTemplate<RewardManager>.instance.wheelLuckyInfo.currenct_type == ConfigGroup.WHEEL_LUCKY_COST_CONFIG_TIME) {
				TipsManager.ShowTip(505);
			}else if(ManagerTemplate<RewardManager>.instance.wheelLuckyInfo.currenct_type == ConfigGroup.WHEEL_LUCKY_COST_CONFIG_GOLD || 
				ManagerTemplate<RewardManager>.instance.wheelLuckyInfo.currenct_type == ConfigGroup.WHEEL_LUCKY_COST_CONFIG_BIND_GOLD){
				TipsManager.ShowTip(232);
			} else {
				TipsManager.ShowTip(411);
			}
		}
	}
	
	void OnEnable()
	{
		// Clears any leftover spin, then resets the buttons and effects to the idle state; the
		// listener added here is removed in OnDisable.
		StopAllCoroutines();
		ProtocolManager.instance.AddProtocolListent(CommandCode.WHEEL_START_RESP,WheelingResp);
		nClosePanelBt.gameObject.SetActive(true);
		nClosePanelBt.isEnabled = true;
		nStartBt.isEnabled = true;
		nRefreshBt.isEnabled = true;
		nMoneyGray.playGray(false);
		nRefreshMoney.playGray(false);
		nEffectCricle.SetActive(true);
		nEffectPoint.SetActive(false);
		DelayTime_1();
	}

	void OnDisable()
	{		
		//先判断是否有发物品，发了之后转盘转动服务器会有一套操作无法成功接受协议，用def解决
		if (_waitingForRequestRewards) {
			DelayTime();
		}
		MusicManager.instance.stopWheelLuckyMusic();
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.WHEEL_START_RESP,WheelingResp);
	}
	
	void WheelingResp(params object[] args)
	{
		// The handler receives the decoded response as its second argument.
		WheelStartResp respInfo = args[1] as WheelStartResp;
		if (respInfo != null)
		{
			if (respInfo.status == 1)
			{
				mStopPlace = respInfo.cell;
				_StopID = GetStopCfgID();
				// A value of -1 means the cell is not in the cached cell data, so no spin starts
				// and _waitingForRequestRewards stays false.
				if(_StopID != -1)
				{
					StartWheel();
				}
			}
			else
			{
				TipsManager.ShowTip("别点了，不转");
			}	
			// A positive status passes on to the red point only when the red point is due; every
			// other case clears it with 0.
			if (respInfo.status > 0 && BigWheelLogic.ShouldShowRedPoint()) {
				BigWheelLogic.UpdateBigWheelRedPoint(respInfo.status);
			}
			else
			{
				BigWheelLogic.UpdateBigWheelRedPoint(0);
			}			
		}
	}
	//开始转动
	void StartWheel()
	{
		isFirst = false;
		nClosePanelBt.gameObject.SetActive(false);
		nClosePanelBt.isEnabled = false;
		nStartBt.isEnabled = false;
		nEffectCricle.SetActive(false);
		nRefreshBt.isEnabled = false;
		nMoneyGray.playGray(true);
		nRefreshMoney.playGray(true);
		// Stops any earlier Wheeling before starting the new one, so two coroutines never drive
		// the pointer.
		StopAllCoroutines();
		_waitingForRequestRewards = true;
		StartCoroutine(Wheeling());
	}
	//转动协程
	//开始值 目标值 差
	//开始速度 目标速度 差， 匀减速运动
	
	//S=Vt-1/2att
	//Vo=Vt+at;
	//Vo-Vt
	//减速公式 Vo = Vt + a*t;  S = Vt*t + 1/2*a*t*t;Vt速度,a加速度,t时间,S路程
	IEnumerator Wheeling()
	{	
		MusicManager.instance.playWheelLuckyMusic();
		Vector3 Ror = new Vector3(0,0,nPoint.transform.eulerAngles.z);
		float nLap = 0;
		float nStep = 0;
		isStart = true;
		isDecrease = false;
		isHalfSpeed = false;
		float nlapping = 0;
		float mlapping = 0;
		float mSpeed = 0;
		float mArea = 0;
		// Constant speed in degrees per second, 600 with the field defaults.
		float nSp = mRoation_Start / mTime_Start;
		int indexinfo = 0;
		nSp_1.gameObject.SetActive(true);
		while(true)
		{
			indexinfo = GetSpPlaceByRotation();
			SetSpr(indexinfo);
			// Full speed lasts until 750 degrees (1200 - 450) are covered; the rest of the spin is
			// the deceleration below.
			if(nLap + 450 < mRoation_Start)
			{
				nlapping = nSp * Time.deltaTime;
				Ror.z -= nlapping;
				nLap += nlapping;
				nPoint.transform.eulerAngles = Ror;
			}
			else
			{
				if(!isDecrease)
				{
					isStart = false;
					isDecrease = true;
					// On the first slowing frame, measures the distance left to the target and
					// picks a deceleration that would bring the speed to zero over it, a = v² /
					// 2s; for 600 degrees per second over 290 degrees that is about 620.
					nStep = SumRstep(nPoint.transform.eulerAngles.z);
					mArea = nSp * nSp / (2 * nStep);
					mSpeed = nSp;
				}
				// Frame step from the current speed, floored at 0.1 degrees so nStep always
				// reaches zero; the landing angle comes from using up nStep, not from the speed
				// reaching zero.
				mlapping = (mSpeed - 0.2f * mArea * Time.deltaTime) * Time.deltaTime;
				mSpeed -= mArea * Time.deltaTime; 
				// Past half speed SetSpr hides the second trailing sprite; the third was hidden
				// when deceleration began.
				if(mSpeed <= nSp / 2.0f)
				{
					isHalfSpeed = true;
				}
				if(mlapping <= 0.1f)
				{
					mlapping = 0.1f;
				}
				nStep -= mlapping;
				Ror.z -= mlapping;
				nPoint.transform.eulerAngles = Ror;
				if(nStep <= 0)
				{
					// The range check keeps a bad cell number from indexing Items out of bounds
					// for the highlight.
					if(mStopPlace >= 1 && mStopPlace <= Items.Count)
					{
						nEffectPoint.transform.localPosition = Items[mStopPlace - 1].gameObject.transform.localPosition;
						nEffectPoint.SetActive(true);
					}
					MusicManager.instance.stopWheelLuckyMusic();
					// Results are handled 0.85 seconds after the stop, while the highlight stays
					// visible.
					Invoke("DelayTime",0.85f);
					yield break;
				}
			}
			yield return 0;
		}
	}
	
	
	void DelayTime()
	{
		_waitingForRequestRewards = false;
		ManagerTemplate<RewardManager>.instance.GetWheelPanelInfoReq();
		nClosePanelBt.gameObject.SetActive(true);
		nClosePanelBt.isEnabled = true;
		nEffectCricle.SetActive(true);
		nStartBt.isEnabled = true;
		nRefreshBt.isEnabled = true;
		nMoneyGray.playGray(false);
		nRefreshMoney.playGray(false);
		ShowMyItem();
		nEffectPoint.SetActive(false);
	}
	
	//调整角度值误差
	float RandomRo()
	{
		// Up to 5 degrees either side, which is less than a cell's 15-degree half width, so the
		// pointer still lands inside the target cell.
		float RoInfo = Random.Range(-5.0f,5.0f);
		return RoInfo;
	}
	//计算公式，计算速度相关信息
	float SumRstep(float Ror)
	{
		// Degrees to travel from angle Ror down to the stop cell's angle, plus jitter. Example: at
		// 200 with stop cell 4, 360 - 270 + 200 = 290, and 200 - 290 = -90, which is 270, cell 4's
		// angle.
		float nRoInfo = Mathf.Abs(Ror % 360.0f);
		nRoInfo = Mathf.Abs(360 - (13 - mStopPlace) * 30 +  nRoInfo);
		nRoInfo = nRoInfo * 1.0f;
		nRoInfo += RandomRo();
		return nRoInfo;
	}

	#region 界面相应
	//初始化
	public void SetInfo(GetWheelInfoResp _resp)
	{
		respinfo = _resp;
		_cellinfo = _resp.cell_info;
		mCostType = _resp.currenct_type;

		if (isFirst) {
			// For example, last_cell 3 puts the pointer at 300 degrees and the lead sprite on
			// Items[2].
			nPoint.transform.eulerAngles = new Vector3(0,0,(13 - _resp.last_cell) * 30);
			Vector3 Mp = Items[_resp.last_cell - 1].gameObject.transform.localPosition;
			nSp_1.transform.localPosition = Mp;
		}

		for (int i = 0; i < _cellinfo.Length; i++)
		{
			// Only the upper bound is checked; cells beyond the Items list are skipped.
			if(_cellinfo[i].cell - 1 < Items.Count)
			{
				Items[_cellinfo[i].cell - 1].SetInfo(_cellinfo[i].goods_id,_cellinfo[i].num);
				// A nonzero status grays the cell.
				if(_cellinfo[i].status == 0)
				{
					Items[_cellinfo[i].cell - 1].GetComponent<GrayItem>().playGray(false);
				}
				else
				{
					Items[_cellinfo[i].cell - 1].GetComponent<GrayItem>().playGray(true);
				}
			}
		}
	}
	
	
	///
	/// 产生飞行物体，飞往固定点
	///
	void ShowMyItem()
	{
		Goodscfg itemCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(_StopID);
		if (itemCfg != null) {
			FlyItem itemFly = ManagerTemplate<UIManager>.instance.createFlyItem();
			// The icon flies from the stop cell toward the player info position; GetWheelingGoods
			// below is called even when no config is found.
			itemFly.SetInfo(Items[mStopPlace - 1].gameObject,
			                ManagerTemplate<UIManager>.instance.MainMenuUI.playerInfoMenuGroup.GetPos,
			                itemCfg.icon,InvGameItem.GetColorSprite(itemCfg),nTweenPos,true,null);
		}
		ManagerTemplate<RewardManager>.instance.GetWheelingGoods();
	}
	
	//获得要停止的物品cfgid
	long GetStopCfgID()
	{
		if (_cellinfo != null) {
			for (int i = 0; i < _cellinfo.Length; ++i) {
				if (_cellinfo[i].cell == mStopPlace) {
					return _cellinfo[i].goods_id;
				}
			}
			
			return -1;
		}
		return -1;
	}
	
	/// <summary>
	/// 通过旋转值判断 place 展示
	/// </summary>
	int GetSpPlaceByRotation()
	{
		float nLap = nPoint.transform.eulerAngles.z;
		int SpPlace = 0;
		// Angles in (15, 345] map to index floor((375 - z) / 30), so 90 gives 9, which is cell 10;
		// angles within 15 degrees of 0 give index 0, which is cell 1.
		if(nLap > 15 && nLap <= 345)
		{
			float k = 360 - nLap + 15;
			SpPlace = (int)(k / 30);
		}
		return SpPlace;
	}
	/// <summary>
	/// 设置Sp
	/// </summary>
	void SetSpr(int indexinfo)
	{
		// Places the lead sprite on the current cell and the two trailing sprites on the two cells
		// before it, wrapping from index 0 to 11 and 10.
		Vector3 Mp = Items[indexinfo].gameObject.transform.localPosition;
		nSp_1.transform.localPosition = Mp;
		if(indexinfo >= 2)
		{
			Vector3 Mp_a = Items[indexinfo - 1].gameObject.transform.localPosition;
			Vector3 Mp_b = Items[indexinfo - 2].gameObject.transform.localPosition;
			nSp_2.transform.localPosition = Mp_a;
			nSp_3.transform.localPosition = Mp_b;
		}
		else if(indexinfo == 1)
		{
			Vector3 Mp_a = Items[indexinfo - 1].gameObject.transform.localPosition;
			Vector3 Mp_b = Items[11].gameObject.transform.localPosition;
			nSp_2.transform.localPosition = Mp_a;
			
			nSp_3.transform.localPosition = Mp_b;
		}
		else if(indexinfo == 0)
		{
			Vector3 Mp_a = Items[11].gameObject.transform.localPosition;
			Vector3 Mp_b = Items[10].gameObject.transform.localPosition;
			nSp_2.transform.localPosition = Mp_a;
			
			nSp_3.transform.localPosition = Mp_b;
		}
		nSp_2.SetActive(!isHalfSpeed);
		nSp_3.SetActive(!isDecrease);
	}
	
	#endregion
	
	public void RefreshEffectBoom()
	{
		for(int k = 0,lenk = nEffectPointSumRefresh.Length; k < lenk; k++)
		{
			// Each refresh effect is placed on the matching cell, so Items must be at least as
			// long as the effect array; DelayTime_1 hides the effects again after 0.85 seconds.
			nEffectPointSumRefresh[k].transform.localPosition = Items[k].gameObject.transform.localPosition;
			nEffectPointSumRefresh[k].SetActive(true);
		}
		Invoke("DelayTime_1",0.85f);
	}
	
	void DelayTime_1()
	{
		for(int k = 0,lenk = nEffectPointSumRefresh.Length; k < lenk; k++)
		{
			nEffectPointSumRefresh[k].SetActive(false);
		}
	}
}
