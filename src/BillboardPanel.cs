/*
 * Shows a paged ranking board with many categories. On first init, BillboardPanel builds the
 * category toggle buttons and header texts, and clones tempBt once per row. It requests a page
 * through SentRanks, which sends a RankPowerReq via the BillboardCommand notification.
 * UpdatePaiHan reads the response from BillboardManager.instance.nRandkPowerData and fills the
 * headers and page counter. It passes each entry to a BillboardBT row through SetInfo. mCurYeNum
 * and mMaxYeNum are the shared page state: SentRanks checks requests against them and UpdatePaiHan
 * resets them from each response.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;

/// <summary>
/// 战力排行榜单个Page
/// </summary>
public class BillboardBT : MonoBehaviour
{
    public UILabel nNameEx;
    public UILabel nNum;
    public UILabel nName;
    public UILabel nZhiYe;
    public UILabel nZhanLi;
    public UILabel nLeve;
    public UILabel nGuildName;
    /// <summary>
    /// Entry last passed to SetInfo; OnClick reads its id, so SetInfo has to run before the row can
    /// be clicked.
    /// </summary>
    private NetProtocol.RankPlayerPower mPlayer;
    public GameObject nMask;

    public UISprite nNumSpr;

    public UISprite badgeIcon;
    public UISprite badgeIcon2;


    /// <summary>
    /// Asks for the clicked player's details by sending CHECKPLAYER_REQ_TARGET_DATA with the row's
    /// player id.
    /// </summary>
    void OnClick()
    {
        Facade.Instance.SendNotification(PlayerNotes.CHECKPLAYER_REQ_TARGET_DATA, mPlayer.id);
    }

    /// <summary>
    /// type is the board id and decides which fields go into which labels. The guild board 201
    /// reuses player fields: guild_name goes in the name label, name in the guild label, career/100
    /// as metres, level in the job column and sex in the power column. Board 13 replaces the power
    /// text with a duke name.
    /// </summary>
    public void SetInfo(NetProtocol.RankPlayerPower rank, int type)
    {
        mPlayer = rank;

        // Ranks 1 to 3 show a sprite instead of the number label; every other rank shows the
        // number.
        nNum.gameObject.SetActive(rank.rank > 3);
        nNumSpr.gameObject.SetActive(rank.rank <= 3);

        nNum.text = rank.rank.ToString();

        nMask.SetActive(true);

        nZhanLi.text = rank.power.ToString();
    
        if (rank.rank <= 3)
        {
            // For example, rank 2 selects sprite "PH_TB_2".
            nNumSpr.spriteName = "PH_TB_" + rank.rank.ToString();
        }

        // lv is written to nLeve at the end, so it overrides any earlier nLeve assignment in the
        // branches below.
        string lv =  rank.level.ToString();
        nNameEx.text = string.Empty;
        string zhiYe = string.Empty;
        // Career codes 100, 200 and 300 map to the three class names; any other value leaves the
        // job column empty.
        if (rank.career == 100)
        {
            zhiYe = "战士";
        }
        else if (rank.career == 200)
        {
            zhiYe = "法师";
        }
        else if (rank.career == 300)
        {
            zhiYe = "圣职";
        }
        if (type == 101)
        {
            nName.text = rank.name;
            if (string.IsNullOrEmpty(rank.guild_name))
            {
                nGuildName.text = "--";
            }
            else
            {
                nGuildName.text = rank.guild_name;
            }
            nLeve.text = rank.level.ToString();
        }
        else if (type == 201)
        {
            nName.text = rank.guild_name;
            nGuildName.text = rank.name;
            // Example: career 12345 gives 123.45, shown as "123.45m".
            lv = Math.Round((double)rank.career / 100, 2).ToString("0.00") + "m";
            zhiYe = rank.level.ToString();
            nZhanLi.text = rank.sex.ToString();
        }
        else
        {
            nName.text = rank.name;
            nGuildName.text = rank.guild_name;
            if (rank.guild_name == string.Empty || rank.guild_name == null)
            {
                nGuildName.text = "--";
            }
        }

        // The power value is used as the key for the duke entry whose name is shown.
        if (type == 13)
        {
            nZhanLi.text = ManagerTemplate<DukeManager>.instance.GetDuke(rank.power).name;
        }
        nLeve.text = lv;
        nZhiYe.text = zhiYe;

        _UpdatBadge(rank, type);
    }

    /// <summary>
    /// A badge of 0, or one with no title config, hides both icons. Otherwise exactly one icon
    /// shows the title's titleSceneId sprite: badgeIcon2 on the guild board 201, badgeIcon on all
    /// others.
    /// </summary>
    void _UpdatBadge(NetProtocol.RankPlayerPower info, int type)
    {
        if (info.badge == 0)
        {
            badgeIcon.gameObject.SetActive(false);
            badgeIcon2.gameObject.SetActive(false);
            return;
        }

        Config.Titlecfg titleCfg = ManagerTemplate<DesignManager>.instance.GetTitleCfg(info.badge);
        if (titleCfg == null)
        {
            badgeIcon.gameObject.SetActive(false);
            badgeIcon2.gameObject.SetActive(false);
            return;
        }

        if (type == 201)
        {
            badgeIcon.gameObject.SetActive(false);
            badgeIcon2.gameObject.SetActive(true);
            badgeIcon2.spriteName = titleCfg.titleSceneId;
        }
        else
        {
            badgeIcon2.gameObject.SetActive(false);
            badgeIcon.gameObject.SetActive(true);
            badgeIcon.spriteName = titleCfg.titleSceneId;
        }
     
    }
}

/// <summary>
/// 战力排行榜主界面
/// </summary>
public class BillboardPanel : Panel
{
    /// <summary>
    /// Rows per page. _Init creates this many row clones, and the page maths in LookMySelf and
    /// UpdatePaiHan divides by it.
    /// </summary>
    public int pianHanNum = 8;

    public GameObject tempBt;

    public UILabel emptyTips;
    public UILabel rightConnerTips;

    public UIGrid grid;

    /// <summary>
    /// Row components cloned in _Init; a non-empty list marks that the buttons and rows are already
    /// built.
    /// </summary>
    List<BillboardBT> BTList = new List<BillboardBT>();

    /// <summary>
    /// Current page and last page, both 1-based. The last page comes from the latest response, and
    /// SentRanks rejects pages outside 1..mMaxYeNum.
    /// </summary>
    short mCurYeNum = 1;
    short mMaxYeNum = 1;

    /// <summary>
    /// Board id of the current request. It starts at 0, which matches no board, so the first
    /// ClickPaiHang always sends a request.
    /// </summary>
    private byte mCurSelectType = 0;

    public UILabel MyPaiHan;
    public UILabel TotalNum;

    public GameObject nTempBillBoardSelectBt;
    public GameObject nSelectBack;
    public UIScrollView nSV;
    public UIScrollToggle nScrollToggle;

    /// <summary>
    /// Last top-level button created; child buttons attach to it, so each child must be created
    /// right after its parent group.
    /// </summary>
    private SortSubBT nCurSortSunBt;

    public List<UILabel> nTitleList = new List<UILabel>();

    Dictionary<int, BillBoardSelectBT> mBillBoardSelectList = new Dictionary<int, BillBoardSelectBT>();
    /// <summary>
    /// Header texts per board id, filled by CreateTitle and looked up by the response type in
    /// UpdatePaiHan.
    /// </summary>
    Dictionary<int, List<string>> mBillBoardTitleStrList = new Dictionary<int, List<string>>();

    private Vector3 mPos = Vector3.zero;


    /// 读取左右按钮
    public void ScrollUp()
    {
        nSV.Scroll(-1.8f);
    }

    public void ScrollDown()
    {
        nSV.Scroll(1.8f);
    }

    /// 使用代码动态创建选择排行榜按钮 
    private void CreatePaiHang(int id, string keyName, bool isChild = false)
    {
        if (isChild)
        {
            nCurSortSunBt.AddSubBt(keyName, id, 60);
        }
        else
        {
            nCurSortSunBt = nScrollToggle.CreateSortSubBT(keyName, id, ClickEvent);
        }
    }

    /// <summary>
    /// Toggle callback; data is the board id given at creation, so it is cast back to int.
    /// </summary>
    public void ClickEvent(object data)
    {
        ClickPaiHang((int)data);
    }

    /// <summary>
    /// Ignores a click on the board already shown. Otherwise it resets to page 1, so SentRanks(0)
    /// asks for page 1, which always passes its range check because mMaxYeNum is at least 1.
    /// </summary>
    public void ClickPaiHang(int id)
    {
        if (mCurSelectType == id)
        {
            return;
        }
        mCurYeNum = 1;
        mCurSelectType = (byte)id;

        SentRanks(0);
      
    }

    /// <summary>
    /// The first registration for an id wins; later calls with the same id are ignored.
    /// </summary>
    void CreateTitle(int id, string[] title1)
    {
        if (mBillBoardTitleStrList.ContainsKey( id))
        {
            return;
        }

        List<string> newTitle = new List<string>(title1);
        mBillBoardTitleStrList[id] = newTitle;
    }


    /// <summary>
    /// Ids 1, 5, 12, 13, 14, 101, 104, 105 and 201 are top-level; the rest attach to the top-level
    /// entry above them. Every header list has six texts, and UpdatePaiHan reads one per entry of
    /// nTitleList.
    /// </summary>
    void InitSelectBt()
    {
        CreatePaiHang(1, "群雄排行");
        CreateTitle(1, new string[] { "排名", "玩家", "职业", "战力", "等级", "公会" });
        CreatePaiHang(2, "战士排行", true);
        CreateTitle(2, new string[] { "排名", "玩家", "职业", "战力", "等级", "公会" });
        CreatePaiHang(3, "法师排行", true);
        CreateTitle(3, new string[] { "排名", "玩家", "职业", "战力", "等级", "公会" });
        CreatePaiHang(4, "圣职排行", true);
        CreateTitle(4, new string[] { "排名", "玩家", "职业", "战力", "等级", "公会" });

        CreatePaiHang(5, "战力排行");
        CreateTitle(5, new string[] { "排名", "玩家", "职业", "战力", "等级", "公会" });
        CreatePaiHang(6, "装备排行", true);
        CreateTitle(6, new string[] { "排名", "玩家", "职业", "装备战力", "等级", "公会" });
        CreatePaiHang(7, "技能排行", true);
        CreateTitle(7, new string[] { "排名", "玩家", "职业", "技能战力", "等级", "公会" });
        CreatePaiHang(8, "坐骑排行", true);
        CreateTitle(8, new string[] { "排名", "玩家", "职业", "坐骑战力", "等级", "公会" });
        CreatePaiHang(9, "羽翼排行", true);
        CreateTitle(9, new string[] { "排名", "玩家", "职业", "羽翼战力", "等级", "公会" });
        CreatePaiHang(10, "神兵排行", true);
        CreateTitle(10, new string[] { "排名", "玩家", "职业", "神兵战力", "等级", "公会" });
        CreatePaiHang(11, "神甲排行", true);
        CreateTitle(11, new string[] { "排名", "玩家", "职业", "神甲战力", "等级", "公会" });
     
        CreatePaiHang(12, "财富排行");
        CreateTitle(12, new string[] { "排名", "玩家", "职业", "金币数量", "等级", "公会" });
        CreatePaiHang(13, "爵位排行");
        CreateTitle(13, new string[] { "排名", "玩家", "职业", "爵位", "等级", "公会" });

        CreatePaiHang(14, "荣誉排行");
        CreateTitle(14, new string[] { "排名", "玩家", "职业", "荣誉", "等级", "公会" });

        CreatePaiHang(101, "寻宝排行");
        CreateTitle(101, new string[] { "排名", "玩家", "职业", "寻宝次数", "等级", "公会" });
        CreatePaiHang(102, "钻石寻宝", true);
        CreateTitle(102, new string[] { "排名", "玩家", "职业", "寻宝次数", "等级", "公会" });
        CreatePaiHang(103, "金币寻宝", true);
        CreateTitle(103, new string[] { "排名", "玩家", "职业", "寻宝次数", "等级", "公会" });
        CreatePaiHang(104, "BOSS排行");
        CreateTitle(104, new string[] { "排名", "玩家", "职业", "击杀BOSS", "等级", "公会" });
        CreatePaiHang(105, "击杀排行");
        CreateTitle(105, new string[] { "排名", "玩家", "职业", "击杀数", "等级", "公会" }); 

        CreatePaiHang(201, "公会排行");
        CreateTitle(201, new string[] { "排名", "公会", "等级", "人数", "公会树", "会长" });


    }

    /// <summary>
    /// The BTList check makes buttons and rows get built only once even if _Init runs again.
    /// </summary>
    protected override void _Init()
    {
        nTempBillBoardSelectBt.SetActive(false);
        if (BTList.Count <= 0)
        {
            InitSelectBt();

            for (int i = 0; i < pianHanNum; ++i )
            {
                // Each clone copies the template's parent, position and scale; grid.repositionNow
                // then lays them out.
                GameObject paihang = Instantiate(tempBt);
                paihang.transform.parent = tempBt.transform.parent;
                paihang.transform.localPosition = tempBt.transform.localPosition;
                paihang.transform.localScale = tempBt.transform.localScale;

                BTList.Add(paihang.GetComponent<BillboardBT>());
            }

            grid.repositionNow = true;
        }

    }

    /// <summary>
    /// i is an offset from the current page. Example: current page 3 of 5, i = 1 requests page 4,
    /// while i = 3 would mean page 6 and is dropped without a request.
    /// </summary>
    public void SentRanks(short i)
    {
        if (mCurYeNum + i < 1 || mCurYeNum + i > mMaxYeNum)
        {
            return;
        }

        RankPowerReq req = new RankPowerReq();
        req.page = (short)(mCurYeNum + i);
        req.type = mCurSelectType;
        Facade.Instance.SendNotification(BillboardCommand.NAME, req, "BILLBOARD_RANK");
    }

    public void UpClick()
    {
        SentRanks(-1);
    }

    public void DownClick()
    {
        SentRanks(1);
    }

    public void LookMySelf()
    {
        NetProtocol.RankPowerResp rank = BillboardManager.instance.nRandkPowerData;
        if (rank != null)
        {
            // Converts the own rank to a zero-based page and then to an offset. Rank 17 with 8
            // rows gives 16/8 = 2, i.e. the third page. On page 1 that is offset 2, and the
            // request is for page 3.
            short curPage = (short)((rank.rank - 1) / pianHanNum);
            short netPage = (short)(curPage - mCurYeNum + 1);

            SentRanks(netPage);
        }
       
    }

    /// <summary>
    /// Hides every row; rows reappear only when UpdatePaiHan activates them for new data.
    /// </summary>
    protected override void _OnDisable()
    {
        for (int index = 0; index < BTList.Count; ++index)
        {
            BTList[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// funType is a board id string, and "0" means board 1; int.Parse throws on non-numeric text.
    /// The toggle is selected, the page requested and the list scrolled, in that order.
    /// </summary>
    public override void _FunPanel(string funType)
    {
        if (funType == "0")
        {
            funType = "1";
        }
        int id = int.Parse(funType);
        nScrollToggle.ClickSubBT(id);
        ClickPaiHang(id);
        ScrollPoint(id);
    }

    /// <summary>
    /// Ids below 10 leave the scroll position unchanged; larger ids scroll by an offset taken from
    /// their button's local y.
    /// </summary>
    public void ScrollPoint(int id)
    {
        if (id < 10)
        {
            return;
        }

        SortSubBT bt = nScrollToggle.GetSubBt(id);
        if (bt != null)
        {
            nSV.MoveRelative(new Vector3(-18, -414 - bt.transform.localPosition.y));
        }
    }

    public void OnClosePanel()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Billboard/BillboardPanel", true);

    }


    /// <summary>
    /// 更新排行榜数据
    /// </summary>
    public void UpdatePaiHan()
    {
        NetProtocol.RankPowerResp rank = BillboardManager.instance.nRandkPowerData;
        if (rank == null)
        {
            return;
        }
        // A response type without a registered header list throws here, because the dictionary
        // indexer is used.
        List<string> titleStrList = mBillBoardTitleStrList[rank.type];
        for (int i = 0; i < nTitleList.Count; ++i)
        {
            nTitleList[i].text = titleStrList[i];
        }

        // Rank 0 or above 100 shows the unranked text instead of a number.
        if (rank.rank > 100 || rank.rank == 0)
        {
            MyPaiHan.text = "未上榜";
        }
        else
        {
            MyPaiHan.text = rank.rank.ToString();
        }

        if (rank.total == 0)
        {
            TotalNum.text = "1/1";
            mMaxYeNum = 1;
        }
        else
        {
            // Page count is a ceiling division: total 17 with 8 rows gives 16/8 + 1 = 3, total 16
            // gives 15/8 + 1 = 2.
            TotalNum.text = rank.page.ToString() + "/" + ((rank.total - 1) / pianHanNum + 1).ToString();
            mMaxYeNum = (short)((rank.total - 1) / pianHanNum + 1);
        }
        // Adopting the returned page makes later previous/next requests relative to what the
        // server sent back.
        mCurYeNum = rank.page;

        // Rows beyond the entry count are hidden; entries beyond the row count are not shown.
        for (int i = 0; i < BTList.Count; ++i)
        {
            if (rank.lists.Length > i)
            {
                BTList[i].SetInfo(rank.lists[i], rank.type);
                BTList[i].gameObject.SetActive(true);
            }
            else
            {
                BTList[i].gameObject.SetActive(false);
            }
        }



        if (rank.lists.Length <= 0)
        {
            emptyTips.gameObject.SetActive(true);
        }
        else
        {
            emptyTips.gameObject.SetActive(false);
            grid.repositionNow = true;
        }

        _UpdateTips(rank);

    }

    /// <summary>
    /// Chooses by mCurSelectType, not by the response type. Boards 1 to 12, 101 to 104 and 201 get
    /// the hourly texts; every other id, such as 13, 14 and 105, gets the midnight texts.
    /// </summary>
    void _UpdateTips( NetProtocol.RankPowerResp resp )
    {
        switch (mCurSelectType)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 101:
            case 102:
            case 103:
            case 104:
            case 201:
                emptyTips.text = "当前暂无";
                rightConnerTips.text = "每小时更新";
                break;
            default:
                emptyTips.text = "每天凌晨0点刷新排行榜，当前暂无";
                rightConnerTips.text = "排行榜每天0点结算";
                break;
        }
    }


}
