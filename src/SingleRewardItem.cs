/*
 * Renders one single-recharge reward row and lets the player recharge for it. SetInfo stores the
 * config and server entry, and shows the reward goods for the player's career, filtered again per
 * item by career and sex. Shown goods are packed left to right in pooled item slots. It then
 * enables the button from the activity state and remaining count. Clicking the button starts a
 * recharge for the amount in the config's first condition while claims remain.
 */
using System.Collections.Generic;
using NetProtocol;
using Config;

public class SingleRewardItem : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject icopos;
	public UILabel nDesRewardtxt;
	public UIButton nGetRewardBt;
	public UILabel nMaxTimeLabletxt;
	RechargeConsumeActivityRewardData _cfginfo;
	ActInfo _respinfo;
	
	/// <summary>
	/// Slot pool kept across SetInfo calls; slots are created only when more goods need showing
	/// than exist.
	/// </summary>
	List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();
    void Start()
	{
		UIEventListener.Get(nGetRewardBt.gameObject).onClick = RechargeBt;
	}
	
	void RechargeBt(UnityEngine.GameObject go)
	{
		if(_cfginfo!=null)
		{
			// Recharges only while the remaining claim count is positive. The amount is taken from
			// the first config condition.
			if(_respinfo.max>0)
			{
				ManagerTemplate<RechargeManager>.instance.RechargeRmb(_cfginfo.conditions[0].value);
			}
		}
    }
	
	public void SetInfo(RechargeConsumeActivityRewardData cfg,ActInfo resp)
	{
		_cfginfo = cfg;
		_respinfo = resp;
		
		nDesRewardtxt.text = cfg.desc;
		// Picks the reward group whose career matches the player's career.
		var goods =  cfg.rewardGoods.Find((CareerRechargeConsumeActivityRewardGoods e)=>{ return e.career==PlayerManager.me.career; });
		var len = goods.goods.Count;
		// Counts only accepted goods, so positions stay packed. The third accepted item sits 240
		// units right of icopos, even if earlier goods were filtered out.
		int _nReallycount = 0;
		for(int i =0;i< len;i++)
		{
			Config.Goodscfg _cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(goods.goods[i].goodsId);

			if(_cfg!=null)
			{
                // An item passes if its career and sex each match the player or are the unlimited
                // value.
                if (_cfg.career == PlayerManager.me.career || _cfg.career == ConfigGroup.CAREER_UNLIMITED)
                {
                    if (_cfg.sex == PlayerManager.me.sex || _cfg.sex == ConfigGroup.SEX_UNLIMITED)
                    {
                        CommonItemSlot _item = null;
                        if (nRewardsGood.Count <= _nReallycount)
                        {
                            var pos = icopos.transform.localPosition;
                            pos.x = pos.x + _nReallycount * 120;
                            _item = ManagerTemplate<UIManager>.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                            _item.gameObject.transform.localPosition = pos;
                            _item.gameObject.transform.localScale = icopos.transform.localScale;
                            nRewardsGood.Add(_item);
                        }
                        else
                        {
                            _item = nRewardsGood[_nReallycount];
                        }

                        nRewardsGood[_nReallycount].UpdateSlotWithNum(goods.goods[i].goodsId, UnityEngine.Vector3.zero, goods.goods[i].number, nRewardsGood[_nReallycount].txtItemName);
                        nRewardsGood[_nReallycount].border.gameObject.SetActive(true);
                        nRewardsGood[_nReallycount].gameObject.SetActive(true);
                        _nReallycount++;
                    }
                }
			}
		}
		
		var _color = "[00ff00]";
		if(_respinfo.max <= 0)
		{
			_color = "[ff0000]";
		}
		// The button starts disabled. It turns on only for an entry that is neither deleted nor
		// finished and still has claims left.
		nGetRewardBt.isEnabled = false;
		if(_respinfo.a_state == (int)ActivityState.AS_DELETED || _respinfo.a_state == (int)ActivityState.AS_FINISHED)
		{
			
		}
		else
		{
			if(_respinfo.max>0)
			{
				nGetRewardBt.isEnabled = true;
			}
		}
		nMaxTimeLabletxt.text = "今日还可领取:"+ _respinfo.max.ToString();
	}
}
