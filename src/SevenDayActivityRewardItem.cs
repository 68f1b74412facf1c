/*
 * Fills one reward row of the seven-day activity. From a day's config, the player's activity
 * records and the day offset, it resolves reward configs and picks the current record in a chain
 * of rewards. It then lays out goods and arrows, sets the progress text, and shows a claim,
 * complete, ended or transfer button. Children are found by name in Awake, so SetInfo must run
 * after Awake. This code treats record status 2 as claimable and status 3 as done, and the claim
 * button sends every status-2 id in one request.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// 狂欢活动，各Toggle下的领取我的奖励
/// </summary>
public class SevenDayActivityRewardItem : MonoBehaviour
{
    /// <summary>
    /// 按钮状态
    /// </summary>
    private enum BTN_STATUS
    {
        End,            //结束
        Transfer,       //传送
        Get,            //领取
        Completed       //完成
    }

    #region Variables
    private UILabel _txtTargetDesc;     //目标描述
    private PhalanxBox _phxBoxGoods;    //物品列表
    private PhalanxBox _phxBoxArrows;   //箭头列表
    private UIButton _btnGet;           //领取按钮
    private UIButton _btnTransfer;      //传送按钮

    private List<CfgLoginActivityReward> _rewardList;       //当天活动列表
    private CfgLoginActivityData _data;                     //奖励数据
    private List<LoginActivityList> _loginActivityList;     //登录活动列表
    /// <summary>
    /// Holds one entry per reward id in config order, with null where the player has no record. It
    /// is cleared and refilled on each SetInfo.
    /// </summary>
    private List<LoginActivityList> _activitiesData = new List<LoginActivityList>();    //该活动必完成的所有数据列表
    /// <summary>
    /// The record whose progress _SetProgress shows.
    /// </summary>
    private LoginActivityList _currentActivity;             //当前活动

    private BTN_STATUS status;          //按钮状态
    #endregion

    #region Life cycle

    void Awake()
    {
        // Children are found by name under this object; the get and transfer listeners depend on
        // these lookups.
        _txtTargetDesc = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtTargetDesc", true);
        _phxBoxGoods = UIUtil.GetChildByName<PhalanxBox>(this.gameObject, "phxBoxGoods", true);
        _phxBoxArrows = UIUtil.GetChildByName<PhalanxBox>(this.gameObject, "phxBoxArrows", true);
        _btnGet = UIUtil.GetChildByName<UIButton>(this.gameObject, "btnGet", true);
        _btnTransfer = UIUtil.GetChildByName<UIButton>(this.gameObject, "btnTransfer", true);

        UIEventListener.Get(_btnGet.gameObject).onClick = _OnClickBtnGet;
        UIEventListener.Get(_btnTransfer.gameObject).onClick = _OnClickBtnTransfer;
    }

    #endregion

    #region Function

    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="data">单天活动配置</param>
    /// <param name="list">登录活动记录表</param>
    /// <param name="dayDis">与当前时间相差天数</param>
    public void SetInfo(CfgLoginActivityData data, List<LoginActivityList> list, int dayDis)
    {
        if (data == null) JZLog.LogError("===>> 没有该天的狂欢活动~");
        _loginActivityList = list;
        _data = data;
        // Each reward id is resolved to its config in order, so _rewardList and _activitiesData
        // share indexes.
        _rewardList = new System.Collections.Generic.List<CfgLoginActivityReward>();
        _data.rewards.ForEach(e => { _rewardList.Add(ManagerTemplate<NewActivityManager>.instance.getCfgLoginActivityReward(e)); });
        //根据具体ID获取奖励数据
        _activitiesData.Clear();
        _data.rewards.ForEach(e =>
        {
            // Find yields null for an id with no record, and that null is kept so the indexes stay
            // aligned.
            _activitiesData.Add(list.Find(it => it.id == e));
        });

        int index = 0;
        if (_activitiesData.Count > 0)
        {
            // A single reward is current on its own. For a chain, index ends at the last i whose
            // predecessor has status 2 or 3 and which is itself missing or not yet 3. Example:
            // statuses [3,3,2,null] match at i=2 and i=3, so index is 3. Statuses [3,3,3] never
            // match, so index stays 0.
            if (_rewardList.Count == 1)
            {
                _currentActivity = _activitiesData[0];
            }
            else {
                for (int i = 1; i < _activitiesData.Count; i++)
                {
                    if (_activitiesData[i - 1] != null)
                    {
                        if (_activitiesData[i - 1].status == 3 || _activitiesData[i - 1].status == 2)
                        {
                            if (_activitiesData[i] == null || _activitiesData[i].status != 3)
                            {
                                index = i;
                            }
                        }
                    }
                }
                _currentActivity = _activitiesData[index];
            }
        }
        
        //设置物品列表及相关逻辑
        if (_rewardList.Count > 0) {
            List<LoginActivityRewardGoods> goodsList = new List<LoginActivityRewardGoods>();    //当天的物品列表
            _rewardList.ForEach(e =>
            {
                // Goods come from the entry matching the local player's career, and each reward's
                // goods are appended into one flat row.
                goodsList.AddRange(e.rewardGoods.Find(it => it.career == PlayerManager.me.career).goods);
            });
            if (_rewardList.Count > 0)
            {
                int count = goodsList.Count;
                // One row of count goods with count-1 arrows between them; for example, 3 goods
                // get 2 arrows.
                _phxBoxGoods.Reset(1, count, count);
                _phxBoxArrows.Reset(1, count - 1, count - 1);
                //设置物品及箭头
                for (int i = 0; i < _phxBoxGoods.items.Count; i++)
                {
                    // With a single reward config, every item uses entry 0. Otherwise item i uses
                    // config i and record i.
                    var config = _rewardList.Count <= 1 ? _rewardList[0] : _rewardList[i];

                    var _itemGoods = _phxBoxGoods.items[i].GetComponent<SevenDayActivityGoodsItem>();
                    if (null == _itemGoods)
                    {
                        _itemGoods = _phxBoxGoods.items[i].AddComponent<SevenDayActivityGoodsItem>();
                    }
                    
                    var activity = _rewardList.Count <= 1 ? _activitiesData[0] : _activitiesData[i];
                    // Items up to index are passed as completed, so index 2 marks items 0 to 2.
                    // With a single reward, every item is marked.
                    bool compled = _rewardList.Count <= 1 || i <= index;
                    _itemGoods.SetInfo(config.showDesc, goodsList[i],activity, compled, dayDis);

                    if (i < count - 1)
                    {
                        var _imgArrow = UIUtil.GetChildByName<UISprite>(_phxBoxArrows.items[i].gameObject, "imgArrow", true);
                        var _imgAdd = UIUtil.GetChildByName<UISprite>(_phxBoxArrows.items[i].gameObject, "imgAdd", true);
                        // Arrows go between chained rewards and plus signs between goods of a
                        // single reward. Arrows up to index get the highlighted sprite.
                        _imgArrow.gameObject.SetActive(_data.rewards.Count > 1);
                        _imgAdd.gameObject.SetActive(_data.rewards.Count <= 1);
                        _imgArrow.spriteName = "K_jiantou1";
                        if (_activitiesData[index] != null && i <= index)
                        {
                            _imgArrow.spriteName = "JR_jt";
                        }
                    }
                }

                // The row counts as completed only when the last record in the chain has status 3.
                // Any status-2 record makes it claimable.
                bool lastId = _activitiesData.Count > 0 && _activitiesData[_activitiesData.Count - 1] != null && _activitiesData[_activitiesData.Count - 1].status == 3;
                bool list1Compled = _activitiesData.Exists(it => it != null && it.status == 2 );
                _SetBtnsStatus(dayDis, lastId, list1Compled);

                _SetProgress();
            }
            else {//清空
                _phxBoxGoods.Reset(0, 0, 0);
                _phxBoxArrows.Reset(0, 0, 0);
            }
        }
        
    }

    /// <summary>
    /// 设置进度
    /// </summary>
    private void _SetProgress()
    {
        // Progress uses the last reward's target and the current record's src. Example: src 4 and
        // target 10 give "4/10". When the current record is done or missing, only "10" is shown.
        // The result is formatted into the first reward's description.
        CfgLoginActivityReward lastActivity = _rewardList[_rewardList.Count - 1];
        int targetNum = lastActivity.targetNum;
        string process = string.Empty;
        if (_currentActivity != null && _currentActivity.status != 3)
        {
            process = _currentActivity.src + "/" + targetNum;
        }
        else
        {
            process = targetNum.ToString();
        }
        _txtTargetDesc.text = PrireLin.Managers.OTManager.instance.Format(_rewardList[0].desc, process);
    }

    /// <summary>
    /// 领取奖励按钮点击
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickBtnGet(GameObject go)
    {
        // Only the Get status sends a request, and it carries the id of every status-2 record.
        if (status == BTN_STATUS.Get)
        {
            var list = new List<int>();
            for (int i = 0; i < _activitiesData.Count; i++)
            {
                if(_activitiesData[i] != null && _activitiesData[i].status == 2) 
                {
                    list.Add(_activitiesData[i].id);
                }
            }
            LoginActivityRewardReq req = new LoginActivityRewardReq();
            req.id = list.ToArray();
            ProtocolManager.Send((int)CSProtoID.ID_LoginActivityRewardReq, req);
        }
    }

    /// <summary>
    /// 立即传送按钮点击
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickBtnTransfer(GameObject go)
    {
        // The function must be unlocked for the player. Only then does the transfer open the panel
        // named in the config address, passing a close parameter built from a fixed panel path.
        if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(_data.functionId))
        {
            TipsManager.ShowTip("活动未开启");
            return;
        }
        if (_btnTransfer.gameObject.activeInHierarchy)
        {
            CloseParam closeParam = new CloseParam();
            closeParam.name = "UI/Prefab/ExcitingAct/OpenServiceComPanel";
            closeParam.funEx = "2";
            var ui = ManagerTemplate<UIManager>.instance.ShowUIPanel(_data.address.panel, true, _data.address.func, 0, closeParam, 100,false);
        }
    }

    #endregion

    #region Function

    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="dayDis">与当前时间相差天数</param>
    /// <param name="completed">活动是否已完成</param>
    /// <param name="canGetReward">是否能领取活动奖励</param>
    private void _SetBtnsStatus(int dayDis, bool completed, bool canGetReward)
    {
        // Status starts as End. On days 0 and 1 it becomes Completed or Get, and Completed wins
        // over claimable. Only day 0 with nothing claimable and not completed becomes Transfer.
        // Example: dayDis 1 in that state stays End, while dayDis 0 in the same state becomes
        // Transfer.
        status = BTN_STATUS.End;

        if (dayDis == 0 || dayDis == 1)
        {    //当天或者是昨天
            if (completed)
            {
                status = BTN_STATUS.Completed;
            }
            else if (canGetReward)
            {
                status = BTN_STATUS.Get;
            }
        }

        if (status == BTN_STATUS.End && dayDis == 0 && !canGetReward)
        {    //当天且没有可领取的奖励
            status = BTN_STATUS.Transfer;
        }

        // The get and transfer buttons are never shown together. The get button also shows
        // Completed and End as a disabled label.
        _btnGet.gameObject.SetActive(status != BTN_STATUS.Transfer);
        switch (status)
        {
            case BTN_STATUS.Get:
                _btnGet.SetButtonLabel("领取", true);
                _btnGet.isEnabled = true;
                break;
            case BTN_STATUS.Completed:
                _btnGet.SetButtonLabel("完成", true);
                _btnGet.isEnabled = false;
                break;
            case BTN_STATUS.End:
                _btnGet.SetButtonLabel("结束", true);
                _btnGet.isEnabled = false;
                break;
        }
        _btnTransfer.gameObject.SetActive(status == BTN_STATUS.Transfer);
    }

    #endregion

}
