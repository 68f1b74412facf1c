/*
 * Tower floor scene on the shared dungeon base. UpdateData fills five info rows: countdown,
 * monsters left, best floor, boost count and a "g" link. Clicking the link opens the boost panel.
 * The boost panel resets an expired boost level to 0 and shows the next tier's gold price. The two
 * add methods check coin or gold against that tier and send a buy request. OnEnableView registers
 * this instance in the static nFloorView and listens for picked responses.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;
using Config;
using PureMVC.Patterns;
using PrireLin.Managers;

public class FloorScenceView : DungeonSceneBase {

    int mAllGuaiNum = 0;
    int mCurGuaiNum = 0;

    DungeonPickedResp resp = null;

    public UILabel nDec;

    public GameObject nGuPlane;

    public static FloorScenceView nFloorView;

    public bool nIsShow = false;
   int mDp = 10;



    public List<ClonePrefab> nMoneyList = new List<ClonePrefab>();

    public void ShowGuWuPlane(bool isShwo)
    {
        if (isShwo)
        {
            // The buff response is created empty when absent, so the reads below always have an
            // object.
            if (ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp == null)
            {
                ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp = new DungeonChonglouBuffResp();
            }
            long tim = ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp.time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            // When the buff's end time is not after the current server time, the level is treated
            // as 0.
            if (tim <= 0)
            {
                ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp.level = 0;
            }

            if (ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp.level <= 5)
            {
                ChonglouBuff tcfg = ManagerTemplate<DungeonsManager>.instance.getChongBuff(ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp.level + 1);

                // At level 5 the current tier's price is shown, since level 6 is not read; above 5
                // the panel is refused with a limit tip.
                if (ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp.level == 5)
                {
                    tcfg = ManagerTemplate<DungeonsManager>.instance.getChongBuff(ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp.level);
                }

                if (tcfg != null)
                {
                    ((MoneyTool)nMoneyList[1].instance).SetData(ConfigGroup.PLAYER_CURRENCY_GOLD, "[feff8a]" + tcfg.price[1].num.ToString());
                }
                nGuPlane.SetActive(isShwo);
                nDec.text = "[d7bc9f]每次鼓舞增加攻击[feff8a]10%[-][d7bc9f],已鼓舞[feff8a]" + ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp.level.ToString() + "/5[-]次";
            }
            else
            {
                TipsManager.ShowTip("鼓舞次数已达上限,无法继续鼓舞");
            }
        }
        else
        {
            nGuPlane.SetActive(isShwo);
        }
    }

    public void addMoneyGuWu()
    {
        ChonglouBuff tcfg = ManagerTemplate<DungeonsManager>.instance.getChongBuff(ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp.level + 1);
        if (tcfg == null) return;

        // price[0] is the coin cost of the next tier; a missing tier config stops the request
        // silently.
        if (PlayerManager.me.coin < tcfg.price[0].num)
        {
            TipsManager.ShowTip("金币不够");
            return;
        }

        DungeonChonglouBuffReq nreq = new DungeonChonglouBuffReq();
        nreq.type = 1; //1 金币
        Facade.Instance.SendNotification(DungeonsCommand.NAME, nreq, "DUNGEONS_BUF");
        // nIsShow is set only after a request is sent and reset on enable and disable.
        nIsShow = true;
    }

    public void addGoldGuWu()
    {
        ChonglouBuff tcfg = ManagerTemplate<DungeonsManager>.instance.getChongBuff(ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp.level + 1);
        if (tcfg == null) return;

        // price[1] is the gold cost, the same price the boost panel shows.
        if (PlayerManager.me.gold < tcfg.price[1].num)
        {
            TipsManager.ShowTip("钻石不够");
            return;
        }

        DungeonChonglouBuffReq nreq = new DungeonChonglouBuffReq();
        nreq.type = 2;
        Facade.Instance.SendNotification(DungeonsCommand.NAME, nreq, "DUNGEONS_BUF");
        nIsShow = true;
    }


    #region 公共处理

    protected override void OnEnableView()
    {
        nIsShow = false;
        FloorScenceView.nFloorView = this;
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_PICKED_RESP, DungeonPicked);
       
        ShowGuWuPlane(false);
    }

    protected override void OnDisableView()
    {
        nIsShow = false;
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_PICKED_RESP, DungeonPicked);
    }

    protected override void ClickLab(string name)
    {
        if (name == "g")
        {
            ShowGuWuPlane(true);
        }
    }

    void DungeonPicked(params object[] args)
    {
        resp = args[1] as DungeonPickedResp;
    }
    protected override void UpdateData()
    {
        if (ManagerTemplate<DungeonsManager>.instance.nStateTimeResp != null)
        {
           
          // Seconds left come from the manager's finish time minus server time.
          long  nTi = ManagerTemplate<DungeonsManager>.instance.GetFinshiTime() - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            UpdateTime(nTi);
        }

        mAllGuaiNum = ManagerTemplate<DungeonsManager>.instance.allMaxMonNum;
        mCurGuaiNum = ManagerTemplate<DungeonsManager>.instance.allCurMonNum;

        string nWaveColor = "[ff0000]";

        // Green only when current equals max, i.e. no monsters left; e.g. max 20, current 20 shows
        // 0/20 in green.
        if (mAllGuaiNum == mCurGuaiNum)
        {
            nWaveColor = "[44fd6c]";
        }

        string nLeftMonstString = "[f9d5a1]剩余怪物 : [-]";
        nLeftMonstString += nWaveColor + (mAllGuaiNum - mCurGuaiNum) + "/" + mAllGuaiNum + "";
        SetTimeBoCiEx(1, nLeftMonstString);

        string nLeftTopRecord = "[f9d5a1]最高纪录 : [-]";
        if (ManagerTemplate<DungeonsManager>.instance.chongLouStateResp != null)
        {
            int nTop = ManagerTemplate<DungeonsManager>.instance.chongLouStateResp.max;
            nLeftTopRecord += "[44fd6c]" + nTop.ToString() + "层[-]";
        }
        SetTimeBoCiEx(2, nLeftTopRecord);

        string nLeftGuWu = "[f9d5a1]鼓舞次数 : [-]";
        if (ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp != null)
        {
            nLeftGuWu += ManagerTemplate<DungeonsManager>.instance.nDungeonChonglouBuffResp.level.ToString() + "/5[-]次";
        }
        SetTimeBoCiEx(3, nLeftGuWu);

        SetTimeBoCiEx(4, "[f9d5a1][url=g]操       作: [-][44fd6c][u]战力鼓舞[-][/url][/u]");
    }

    /// <summary>
    /// Formats seconds as hh:mm:ss, e.g. 3725 gives 01:02:05; hours are not capped at 24. Above 30
    /// seconds it shows green, otherwise red. At zero or below, row 0 keeps its last text.
    /// </summary>
    void UpdateTime(long timeTemp)
    {
        if (timeTemp > 0)
        {
            long nxx = timeTemp % 60;
            long nyy = timeTemp / 60 % 60;
            long nzz = timeTemp / 3600;
            string nDecStrxx = string.Empty;
            string nDecStryy = string.Empty;
            string nDecStrzz = string.Empty;
            if (nxx < 10)
            {
                nDecStrxx = "0";
            }
            nDecStrxx += nxx.ToString();
            if (nyy < 10)
            {
                nDecStryy = "0";
            }
            nDecStryy += nyy.ToString();
            if (nzz < 10)
            {
                nDecStrzz = "0";
            }
            nDecStrzz += nzz.ToString();

            string nColor = "[ff0000]";
            if (timeTemp > 30)
            {
                nColor = "[44fd6c]";
            }
            else
            {
                if (mDp-- < 0)
                {
                    mDp = 10;
                }
            }
            string nLeftTime = "[f9d5a1]倒计时间 : [-]";
            nLeftTime = nLeftTime + nColor + nDecStrzz + ":" + nDecStryy + ":" + nDecStrxx;
            SetTimeBoCiEx(0, nLeftTime);
        }
    }
    #endregion
}
