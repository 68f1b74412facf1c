/*
 * Monthly sign-in panel. It lays out a 42-cell calendar from a template button and marks each day
 * of the current month as signed or not. It also shows the sign-in count and five cumulative
 * reward buttons, and sends sign-in, make-up and purchase requests as PureMVC notifications to
 * RewardCommand or MallCommand. UpdateTianData is the single refresh path: it rereads the make-up
 * item count and the sign-in count from the managers, then redraws everything. Buying a make-up
 * item starts a coroutine that polls the item count and refreshes once the count changes.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;

public class RewardPanel : Panel
{
    public UILabel CurQianDaoText;
    /// <summary>
    /// Cumulative sign-in count from RewardManager; it is compared with jiangliDianNumList to
    /// unlock the reward buttons.
    /// </summary>
    private int mQianDaoTianNum = 0;

    /// <summary>
    /// Calendar cells created so far; later refreshes reuse them by index instead of instantiating
    /// them again.
    /// </summary>
    private List<MeiTianBT> MeiTianList = new List<MeiTianBT>();
    public int text;

    public UILabel qiandaoItem;
    public GameObject buyKaObj;

    public MeiTianBT tempBt;
    public JiangLiBT[] LinQuJiangPing = new JiangLiBT[5];               //可领取的礼包
    /// <summary>
    /// Sign-in counts at which each LinQuJiangPing entry unlocks, matched by index, so this array
    /// needs at least as many entries as LinQuJiangPing.
    /// </summary>
    private int[] jiangliDianNumList = new int[] { 3, 7, 12, 18, 25 };

    private int mCurTian = 1;
    /// <summary>
    /// Days in the current month, recomputed in CreateMeiTianBt.
    /// </summary>
    private int mCurYueTianShu = 43;

    /// <summary>
    /// Count of item ItemId held, read in UpdateTianData; zero or less makes buQian open the buy
    /// panel instead of sending a request.
    /// </summary>
    private int buQianKa = 0;
    private long ItemId = 213001;
    /// <summary>
    /// Item count at the last refresh; UpdateGet compares against it to detect that a purchase has
    /// arrived.
    /// </summary>
    private int mItemNum = 0;

    protected override void _Init()
    {
        for (int i = 0; i < LinQuJiangPing.Length; i++)
        {
            // Entry i gets template i of group 2 from RewardManager.
            LinQuJiangPing[i].setInfo(ManagerTemplate<RewardManager>.instance.getTemplate(2, i));
        }
        UpdateTianData();
        buyKaObj.SetActive(false);
    }

    public void UpdateTianData()
    {
        int itemNum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(ItemId);
        mItemNum = itemNum;
        buQianKa = itemNum;
        qiandaoItem.text = "X" + itemNum;

        mQianDaoTianNum = ManagerTemplate<RewardManager>.instance.getQianDaoTianShu();
        // 42 cells cover six weeks of seven days, enough for a 31-day month that starts on
        // Saturday (6 blank cells plus 31).
        CreateMeiTianBt(42);

        setQianDaoTianNum(mQianDaoTianNum);
        setLinQuZhuangTai();
    }

    void setLinQuZhuangTai()
    {
        for (int i = 0; i < LinQuJiangPing.Length; i++)
        {
            LinQuJiangPing[i].gameObject.SetActive(true);
            // An entry unlocks when the count reaches its threshold. E.g. with 10 sign-ins, the 3-
            // and 7-day entries get type 1 and the 12-, 18- and 25-day entries get type 0.
            if (jiangliDianNumList[i] <= mQianDaoTianNum)
            {
                LinQuJiangPing[i].setBtType(1);
            }
            else
            {
                LinQuJiangPing[i].setBtType(0);
            }
        }
    }

    //关闭每日
    public void closePanel()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Reward/WeekTakePanel", true);
    }

    //领取奖励
    void setJiangLi(int days)
    {
        NetProtocol.PlayerSignAwardReq req = new NetProtocol.PlayerSignAwardReq();
        // The day count is sent as a byte.
        req.day_count = (byte)days;
        Facade.Instance.SendNotification(RewardCommand.NAME, req, "REWARD_LINJIANG");
    }

    //签到
    public void OnQiaoDao()
    {
        Facade.Instance.SendNotification(RewardCommand.NAME, null, "REWARD_QIANDAO"); // 请求签到
    }

    public void buQian()
    {
        // No make-up item held: show the purchase prompt rather than sending a request.
        if (buQianKa <= 0)
        {
            buyKaObj.SetActive(true);
            return;
        }
        Facade.Instance.SendNotification(RewardCommand.NAME, null, "REWARD_BUQIAN"); // 请求签到补签
    }

    public void BuyGoods()
    {
        if (ManagerTemplate<ItemManager>.instance.isBackpackFull() == true)
        {
            TipsManager.ShowTip("你的背包满了，请清空再购买");
            return;
        }
        // Refused only when both gold and bind_gold are under 100; either one at 100 or more lets
        // the request through.
        if (PlayerManager.me.gold < 100 && PlayerManager.me.bind_gold < 100)
        {
            TipsManager.ShowTip("你的钻石数不够");
            return;
        }
        Facade.Instance.SendNotification(MallCommand.NAME, ItemId, "mall_buy_req");
        // The purchase reply arrives later, so UpdateGet watches the item count instead of
        // refreshing here.
        StartCoroutine(UpdateGet());
        BackBuyPanel();
    }

    IEnumerator UpdateGet()
    {
        while (true)
        {
            int itemNum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(ItemId);
            // Any change from mItemNum ends the loop after one refresh; while the count stays the
            // same, the coroutine keeps polling every 0.1 seconds.
            if (mItemNum != itemNum)
            {
                UpdateTianData();
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void BackBuyPanel()
    {
        buyKaObj.SetActive(false);
    }

    void setQianDaoTianNum(int num)
    {
        CurQianDaoText.text = num.ToString();
    }

    void CreateMeiTianBt(int num)
    {
        mCurYueTianShu = DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month);
        System.DateTime date1 = new System.DateTime(DateTime.Now.Year, System.DateTime.Now.Month, 1);
        // DayOfWeek puts Sunday at 0, so days is the number of leading cells left blank before day
        // 1.
        int days = (int)date1.DayOfWeek;
        MeiTianBT bt = null;
        for (int i = 0; i < num; i++)
        {
            GameObject obj = null;
            bt = null;

            if (MeiTianList.Count <= i)
            {
                obj = GameObject.Instantiate(tempBt.gameObject);
                bt = obj.GetComponent<MeiTianBT>();
                Vector3 vec = tempBt.transform.localPosition;
                // lineNum is the column and rowNum the row. E.g. i = 9 gives column 2, row 1, so
                // the cell is shifted right by 2*(width+15) and down by height+19 from the
                // template.
                int lineNum = i % 7;
                int rowNum = i / 7;
                vec.x += lineNum*bt.widget.width + 15*lineNum;
                vec.y -= rowNum * bt.widget.height + 19 * rowNum;

                MeiTianList.Add(bt);
                obj.transform.parent = tempBt.transform.parent;
                obj.transform.localPosition = vec;
                obj.transform.localScale = tempBt.transform.localScale;
            }
            else
            {
                bt = MeiTianList[i];
                obj = bt.gameObject;
            }
            obj.SetActive(true);
            // Each cell is cleared before reuse so that no mark or date from a previous refresh
            // remains.
            bt.clear();
            // Only cells from days to days+month length-1 carry a date. E.g. a 30-day month
            // starting Wednesday (days = 3) fills cells 3 to 32 with days 1 to 30.
            if (i + 1 <= mCurYueTianShu + days && i >= days)
            {
                bt.setGou(ManagerTemplate<RewardManager>.instance.isHasQian(i + 1 - days), i+1-days);
            }
            // When the month fits in five rows (days plus month length at most 35), the sixth row,
            // cells 35 to 41, is hidden; in the example above, 33 ≤ 35 hides it.
            if (mCurYueTianShu + days <= 35 && i >= 35)
            {
                obj.SetActive(false);
            }
        }
    }
}
