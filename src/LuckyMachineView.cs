/*
 * Hosts the slot machine panel and switches between its start page, prize page and point shop.
 * Opening the panel shows the start page, and if the server state holds a pending reward, it rolls
 * the machine to the item with that reward id; when the roll ends, a points hint floats up and
 * SHOW_LAOHUJI_REWARD is sent. _nextIsRewardShow marks a pending prize, so ordinary start-page
 * requests are ignored until the panel is disabled or UpdateNextShow clears it. Exchange info
 * events refresh whichever of the start page or shop is active.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;
using Config;

public class LuckyMachineView : Panel
{
	private UIButton _btnClose;
	private UIButton _btnStart;
	private UIButton _btnPonitsMall;

	//弹出的上浮的获得积分文本
	private UILabel _getRewardHint;
	private TweenPosition _tweenPosPoint;
	private TweenAlpha _tweenPosAlpha;

	private LuckyMachineStart _luckyMachineStart;
	private LuckyMachineReward _luckyMachineReward;//获得奖品界面
	private PointShopView _pointShopView;

	private RollMachine _rollMachine;
	public List<LuckyMachineItem> _luckMachineItems;

	//转盘游戏进行时，切换界面时，不播放旋转动作，直接显示中奖界面
	private bool _nextIsRewardShow;

    
    protected override void _Awake()
    {
		_luckyMachineStart = UIUtil.GetChildByName<LuckyMachineStart>(gameObject, "GoStart", true);
		_luckyMachineReward = UIUtil.GetChildByName<LuckyMachineReward>(gameObject, "GoReward", true);
		_pointShopView = UIUtil.GetChildByName<PointShopView>(gameObject, "PointShop", true);
		_btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose", true);
		_btnStart = UIUtil.GetChildByName<UIButton>(gameObject, "btnStart", true);
        _btnPonitsMall = UIUtil.GetChildByName<UIButton>(gameObject, "btnPointsMall", true);

        _getRewardHint = UIUtil.GetChildByName<UILabel>(gameObject, "getRewardHint", true);
        _tweenPosPoint = _getRewardHint.GetComponent<TweenPosition>();
        _tweenPosAlpha = _getRewardHint.GetComponent<TweenAlpha>();

        _rollMachine = UIUtil.GetChildByName<RollMachine>(gameObject, "GoItems", true);

        UIEventListener.Get(_btnStart.gameObject).onClick = _OnClickBtnStart;
		UIEventListener.Get(_btnClose.gameObject).onClick = _OnClickBtnClose;
        UIEventListener.Get(_btnPonitsMall.gameObject).onClick = _OnClickBtnPointsMall;

        ManagerTemplate<RedPointManager>.instance.bindView("FM_MODULE_SLOT_MACHINE_EXCHANGE", _btnPonitsMall.hint);
        ManagerTemplate<RedPointManager>.instance.bindView("FM_MODULE_SLOT_MACHINE_REWARD", _btnStart.hint);
        // The listener is removed again in _OnDestroy.
        EventManager.AddListener(EventManager.instance, "EXCHANGEINFO_UPDATE", _UpdateInfo, false, false);
    }

    void _UpdateInfo(params object[] args)
    {
        // Only active pages are refreshed; hidden ones refresh through UpdateInfo when shown.
        if(_luckyMachineStart.gameObject.activeSelf)
        {
            _luckyMachineStart.InitPoints();
        }

        if(_pointShopView.gameObject.activeSelf)
        {
            _pointShopView.UpdateInfo();
        }
    }

    protected override void _FirstInit()
    {
        _luckMachineItems = _rollMachine.GetItems<LuckyMachineItem>();

        var list = ManagerTemplate<LuckyRewardManager>.instance.dataOneArmBanditTbl.data;
        List<CfgOneArmBandit> temp = new List<CfgOneArmBandit>();
        for (int i = 0; i < _luckMachineItems.Count; i++)
        {
            // Config rows are reused in a cycle when there are more items than rows: 12 items and
            // 5 rows give rows 0-4, 0-4, 0, 1.
            temp.Add(list[i % list.Count]);
        }

        for (int i = 0; i < _luckMachineItems.Count; i++)
        {
            var it = temp[i];
            // No background is passed, so each cell keeps its current background.
            _luckMachineItems[i].UpdateInfo(it.id, it.icon);	
        }
    }

	public override void _FunPanel(string funType)
	{
		ShowStartView();
	}

	public void ShowStartView(bool force = false)
	{
		// force shows the page even while a prize is pending, but skips _Start so nothing rolls.
		if(force || !_nextIsRewardShow)
		{
			_luckyMachineReward.gameObject.SetActive(false);
			_pointShopView.gameObject.SetActive(false);
			_luckyMachineStart.gameObject.SetActive(true);
			_luckyMachineStart.UpdateInfo();
			
			_rollMachine.Reset();
			if(!force)
			{
				_Start();
			}
		}
	}

	public void ShowRewardView()
	{
		_luckyMachineStart.gameObject.SetActive(false);
		_pointShopView.gameObject.SetActive(false);
		_luckyMachineReward.gameObject.SetActive(true);
		_luckyMachineReward.UpdateInfo();
	}

    public void ShowPointShopView()
    {
        _pointShopView.gameObject.SetActive(true);
        _pointShopView.UpdateInfo();
    }
	
	private void _OnClickBtnStart(GameObject go)
	{
        var state = ManagerTemplate<LuckyRewardManager>.instance.stateResp;
        if(state == null) return;

		// The checks run in order (state, cooldown, spin chances, cost), and the first failure
		// shows its tip and stops.
		if(_luckyMachineStart.timeSpan > 0)
		{
			TipsManager.ShowTip("别着急，再等等！");
			return;
		}

		if(!ManagerTemplate<LuckyRewardManager>.instance.HaveChance())
		{
			TipsManager.ShowTip(5074);
			return;
		}

		if (!ManagerTemplate<LuckyRewardManager>.instance.CostEnough())
        {
            // When the cost item runs short, the material source panel opens for its type,
            // receiving this panel's prefab path.
            TipsManager.ShowMaterialOutPutPanel(ConfigDataManage.getInstance().DataContant.gambleCost.type, new CloseParam { name = "UI/Prefab/LuckyReward/LaoHuJi", funEx = "1" });
            return;
        }

        // The spin request is sent with a null body.
        ProtocolManager.Send((int)CSID.ONEARMBANDIT_REQ, null);
	}

    private void _OnClickBtnPointsMall(GameObject go)
    {
        ShowPointShopView();
    }
	
	private void _RollEnd()
	{
        // Toggling the hint off and on restarts it even if it was already showing.
        _getRewardHint.gameObject.SetActive(false);
        _getRewardHint.gameObject.SetActive(true);
        _getRewardHint.text = "积分 + " + ManagerTemplate<LuckyRewardManager>.instance.dataOneArmBanditTbl.data[0].point;
		GameObject item = _rollMachine.curItem;
		// The hint starts 25 units below the landed item, in the panel's coordinates.
		_getRewardHint.transform.localPosition = _rollMachine.transform.localPosition + item.transform.localPosition - Vector3.up * 25;
		_tweenPosPoint.from = -Vector3.up * 40;
		// The tween runs from 40 below its start to zero, that is from (0,-40,0) to (0,0,0), while
		// alpha is reset to 1.
		_tweenPosPoint.to = _tweenPosPoint.from + Vector3.up * 40;
		_getRewardHint.alpha = 1;
		_tweenPosPoint.ResetToBeginning();
		_tweenPosPoint.PlayForward();
		_tweenPosAlpha.ResetToBeginning();
		_tweenPosAlpha.PlayForward();

		Facade.Instance.SendNotification("SHOW_LAOHUJI_REWARD");
	}

	private void _Start()
	{
        var resp = ManagerTemplate<LuckyRewardManager>.instance.stateResp;
        if(resp != null && resp.reward > 0)
        {
			// The flag is set before searching, so it holds even when no item carries the reward
			// id and nothing rolls.
			_nextIsRewardShow = true;
            for (int i = 0; i < _luckMachineItems.Count; i++)
            {
                if (_luckMachineItems[i].rewardId == resp.reward)
                {
                    // Rolls to the first item whose id matches, and _RollEnd fires when it lands.
                    _rollMachine.StartRoll(i, _RollEnd);
                    break;
                }
            }
        }
	}

	private void _OnClickBtnClose(GameObject go)
	{
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/LuckyReward/LaoHuJi", true);
	}

    protected override void _OnDisable()
    {
        base._OnDisable();
		// Clearing the flag lets the next opening run the normal start flow.
		_nextIsRewardShow = false;
        var resp = ManagerTemplate<LuckyRewardManager>.instance.stateResp;
        // A prize still pending on close is sent as a reward request with default fields, the same
        // request the prize page's back button sends.
        if(resp != null && resp.reward > 0)
        {
            OneArmBanditRewardReq req = new OneArmBanditRewardReq();
            ProtocolManager.Send((int)CSID.ONEARMBANDIT_REWARD_REQ, req);
        }
    }

    protected override void _OnDestroy()
    {
        base._OnDestroy();
        EventManager.RemoveListener(EventManager.instance, "EXCHANGEINFO_UPDATE", _UpdateInfo);
    }

	public void UpdateNextShow(bool value)
	{
		_nextIsRewardShow = value;
	}
}
