/*
 * Weekly sign-in page. It shows seven WeekBT cells for Monday to Sunday, a progress slider, three
 * cumulative boxes at 3, 5 and 7 days, a make-up dialog and an activation-code entry, and sends
 * all its requests to RewardCommand as PureMVC notifications. UpdateTianData is the refresh path:
 * createWeekBt rebuilds the cells from RewardManager's sign records and the account's age, then
 * updateBox sets the box labels and a coroutine styles the boxes one frame later. Make-up sign-in
 * runs from a WeekBT click to OnClickBuQian and, when no make-up item is held, on to
 * OnClickBuQianEnter, with mSign carrying the chosen day between the two.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;

public class WeekTakePanel : Panel
{
    /// <summary>
    /// Created the first time reward details are shown, then reused.
    /// </summary>
    private CommonItemSlot mItemSlot = null;
    private List<WeekBT> weekBtList = new List<WeekBT>();
    public GameObject tempBt;
    public UISlider nSlider;

    public List<UIButton> nBoxSprite = new List<UIButton>();
    /// <summary>
    /// Indexed in parallel with nBoxSprite and nDays, so each needs at least as many entries as
    /// nBoxSprite.
    /// </summary>
    public GameObject[] nBoxEffectObject = new GameObject[3];

    public MiShuPanel mishuPanel;
    public List<GameObject> nTogglePlane = new List<GameObject>();

    private int[] mUIId = new int[]{18,14};
    public List<UILabel> nDays = new List<UILabel>();

    public GameObject objReward;        //3, 5, 7  Reward
    public UISprite boxItem;            //物品
    public UILabel boxLab;              //信息
    public UILabel boxName;             //名称
    public UILabel boxCurDay;           //目前

    public GameObject buQianPanle;      //补签panel
    public UILabel buQianLab;           //补签信息
    Config.SignTemplate mSign = null;   //补签id
    public VitalityPanel nVitalityPanel;
    public UIInput nCdkStr;
    public UIButton nQianDaoBt;
    public UILabel nLabQianDao;
    /// <summary>
    /// True when today's cell is already signed, as set by createWeekBt; OnQiaoDao refuses a second
    /// request while it is set.
    /// </summary>
    private bool mIsTake = false;

    //发送CDK
    public void sentCDKString()
    {
        // An empty code is refused locally with a tip.
        if (nCdkStr.value == string.Empty)
        {
            TipsManager.ShowTip("激活码不能为空");
            return;
        }
        NetProtocol.PlayerCdkeyReq req = new NetProtocol.PlayerCdkeyReq();
        req.cdk = nCdkStr.value;
        Facade.Instance.SendNotification(RewardCommand.NAME, req ,RewardCommand.REWARD_CDK);
    }

    public void closeBuQianPanle()
    {
        buQianPanle.SetActive(false);
    }
    protected override void _Init()
    {
        // The sign-in state RewardManager holds (13061, told at login) shows as the page opens, as RewardPanel's does.
        UpdateTianData();
    }

    protected override void _OnDisable()
    {
        // Every toggle plane is hidden whenever the panel is disabled.
        for (int i = 0; i < nTogglePlane.Count; i++)
        {
            nTogglePlane[i].SetActive(false);
        }
    }

    //是否可以打开
    public void IsCanOpen()
    {

    }

    //打开函数
    private void OpenPanel(int index)
    {

    }

    #region mishu
    public override void _FunPanel(string funType)
    {
        // funType must be an integer string, since int.Parse throws otherwise; a value of -1 skips
        // the GoTo call.
        int index = int.Parse(funType);
        OpenPanel(index);
        if (index != -1)
        {
            mishuPanel.GoTo(index);
        }
    }
    #endregion
    
    //关闭每日
    public void ClosePlane()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Reward/WeekTakePanel",true);
    }

    //点击补签
    public void OnClickBuQian(Config.SignTemplate st)
    {
        mSign = st;
        // Holding at least one item 213001 sends the request straight away; without one, the
        // confirm dialog opens and OnClickBuQianEnter sends the request later.
        if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(213001L) > 0)
        {
            NetProtocol.PlayerSignPastReq req = new NetProtocol.PlayerSignPastReq();
            req.day_of_week = (byte)mSign.index;
            Facade.Instance.SendNotification(RewardCommand.NAME, req, "REWARD_BUQIAN");
            return;
        }

        buQianPanle.SetActive(true);
        Config.Goodscfg temp = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(st.item[0].type);
        if (temp != null)
        {
            buQianLab.text = "补签可获得" + temp.goodsName + "X" + st.item[0].num.ToString() + ",并增加累计签到次数,花费10钻石补签？";
        }
    }

    //点击补签的确定
    public void OnClickBuQianEnter()
    {
        // The paid path needs at least 10 gold, matching the cost stated in the dialog text.
        if (PlayerManager.me.gold < 10)
        {
            TipsManager.ShowTip(232);
            return;
        }
        NetProtocol.PlayerSignPastReq req = new NetProtocol.PlayerSignPastReq();
        // Uses the day remembered in mSign by OnClickBuQian.
        req.day_of_week = (byte)mSign.index;
        Facade.Instance.SendNotification(RewardCommand.NAME, req, "REWARD_BUQIAN");
        closeBuQianPanle();
    }

    public void OnQiaoDao()
    {
        if (mIsTake == true)
        {
            TipsManager.ShowTip("今天已签到成功，无需重复签到");
            return;
        }
        Facade.Instance.SendNotification(RewardCommand.NAME, null, "REWARD_QIANDAO"); // 请求签到
    }

    void setInfoReward(int days)
    {
        boxName.text = string.Empty;
        boxLab.text = string.Empty;
        boxItem.spriteName = "xxx";
        // A reached, unclaimed box is claimed directly without opening the details; otherwise the
        // details popup shows. E.g. with 4 sign-ins, box 3 sends a claim while box 5 shows its
        // details.
        if (ManagerTemplate<RewardManager>.instance.isLinQuJianPin(days) == false && days <= ManagerTemplate<RewardManager>.instance.getQianDaoTianShu())
        {
            NetProtocol.PlayerSignAwardReq request = new NetProtocol.PlayerSignAwardReq();
            request.day_count = (byte)days;     //领取(3天-》3 5天-》5 7天-》7)
            Facade.Instance.SendNotification(RewardCommand.NAME, request, "REWARD_LINJIANG"); // 请求领取
            return;
        }

        boxCurDay.text = "累计签到" + days.ToString() + "日";
        // Details come from template group 2, keyed by the day count.
        Config.SignTemplate temp = ManagerTemplate<RewardManager>.instance.getTemplate(2, days);
        if (temp != null)
        {
            Config.Goodscfg itemTemp = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(temp.item[0].type);
            if (itemTemp != null)
            {
                if (mItemSlot == null)
                {
                    mItemSlot = ManagerTemplate<UIManager>.instance.createItemSlot(boxItem.gameObject, UIManager.ObjectType.OT_ITEM);
                }
                mItemSlot.UpdateSlot(temp.item[0].type, boxName);
                boxName.text = "物品: " + boxName.text;
                // '#' in the item intro marks a line break.
                boxLab.text = itemTemp.intro.Replace("#", "\n");
            }
        }
        objReward.SetActive(true);
    }
    
    //关闭显示的项
    public void CloseReward()
    {
        objReward.SetActive(false);
    }
    //领取的按钮 3天
    public void GetReward1()
    {
        setInfoReward(3);
    }
    //领取的按钮 5天
    public void GetReward2()
    {
        setInfoReward(5);
    }
    //领取的按钮 7天
    public void GetReward3()
    {
        setInfoReward(7);
    }

    //更新数据
    public void UpdateTianData()
    {
        createWeekBt(7);
        updateBox();
    }
    //更新领取的项
    private void updateBox()
    {
        for (int i = 0; i < nDays.Count; i++)
        {
            // Labels read 3, 5 and 7 days for i = 0, 1 and 2.
            int num = 3+2*i;
            nDays[i].text = num.ToString()+"天";
        }

        StartCoroutine(ShowBoxOr());
    }

    IEnumerator ShowBoxOr()
    {
        // Runs one frame after updateBox has rewritten the labels, so the colour prefix and suffix
        // added here don't pile up across refreshes.
        yield return 0;
        for (int i = 0; i < nBoxSprite.Count; i++)
        {
            int num = 3 + 2 * i;
            nBoxEffectObject[i].SetActive(false);
            if (ManagerTemplate<RewardManager>.instance.isLinQuJianPin(num) == true)
            {
                nBoxSprite[i].normalSprite = "QD_TB_9";
                nDays[i].text = "[00ff00]" + nDays[i].text + "(已领取)";
            }
            else
            {
                // Reached but unclaimed: the effect turns on and the label turns green; below the
                // count the label stays plain.
                if (num <= ManagerTemplate<RewardManager>.instance.getQianDaoTianShu())
                {
                    nBoxEffectObject[i].SetActive(true);
                    nDays[i].text = "[00ff00]" + nDays[i].text;
                }
                nBoxSprite[i].normalSprite = "QD_TB_8";
            }
        }
    }
    //生成Bt
    private void createWeekBt(int num)
    {
        int time = (int)DateTime.Now.DayOfWeek;
        // Sunday's 0 becomes Config.ConfigGroup.DAY_SUNDAY before it is compared with the 1-based
        // cell numbers.
        if (time == 0)
        {
            time = Config.ConfigGroup.DAY_SUNDAY;
        }
        // Shifts the local clock by create_time minus the current server seconds, giving the local
        // moment of account creation. span is then the account's age and span.Days its whole days,
        // e.g. 2 for an account 2.5 days old.
        DateTime info = DateTime.Now.AddSeconds(ManagerTemplate<PlayerManager>.instance.player.create_time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec());
        TimeSpan span = DateTime.Now - info;

        // Reset before the loop; signed cells then raise the slider and may lock the sign-in
        // button.
        nSlider.value = 0;              //进度
        mIsTake = false;
        nQianDaoBt.isEnabled = true;
        nLabQianDao.text = "签到领取";
        //签到
        for (int i = 0; i < num; i++)
        {
            GameObject obj = null;
            WeekBT bt = null;
            if (weekBtList.Count <= i)
            {
                obj = GameObject.Instantiate(tempBt);
                bt = obj.GetComponent<WeekBT>();
                Vector3 vec = tempBt.transform.localPosition;
                vec.x += i * 160;
                weekBtList.Add(bt);
                obj.transform.parent = tempBt.transform.parent;
                obj.transform.localPosition = vec;
                obj.transform.localScale = tempBt.transform.localScale;
            }
            else
            {
                bt = weekBtList[i];
                obj = bt.gameObject;
            }
            obj.SetActive(true);

            bool isSelect = (time == i+1);
            bt.setInfo(ManagerTemplate<RewardManager>.instance.getTemplate(1, i + 1));
            if (ManagerTemplate<RewardManager>.instance.isHasQian(i + 1) == true)
            {
                bt.setState(1,isSelect);
                // Each signed day adds 0.125, so seven signed days give 0.875.
                nSlider.value += 0.125f;
                if (isSelect == true)
                {
                    mIsTake = true;
                    nQianDaoBt.isEnabled = false;
                    nLabQianDao.text = "已领取";
                }
            }
            else
            {
                // Unsigned days are plain from today onward or before the account existed;
                // otherwise they offer make-up. E.g. on Thursday (time 4) with span.Days 1, the
                // bound is 4-1-1 = 2: Monday and Tuesday are plain, Wednesday offers make-up, and
                // Thursday to Sunday are plain.
                if (i >= time - 1 || time - span.Days - 1 > i)
                {
                    bt.setState(0,isSelect);
                }
                else
                {
                    bt.setState(2, isSelect);
                }
            }
        }
    }
}
