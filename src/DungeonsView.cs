using System.Collections.Generic;
using Config;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// The main-line dungeon panel (UI/Prefab/Dungeons/DungeonsPanel): a chapter list, the chapter map
/// (NewChaptePlane) with its side entries (nExperBT), and the planes for one stage: start, sweep
/// results, field-map transfer, chapter boss and stamina purchase. Opened with funType
/// "&lt;chapter&gt;#&lt;mode&gt;" (chapter 1-based, 100 = the last one chosen; mode 10 the field map, 13 the boss).
/// </summary>
public class DungeonsView : Panel
{
    /// <summary>Chapter index (0-based) and stage index of the last stage chosen on the map.</summary>
    public static int defChapter = 0;
    public static int defLv = 0;

    /// <summary>Chapter and stage the panel reopens on.</summary>
    public static int selectChapter = 0;
    public static int selectLv = 0;

    public const int MODE_MAP = 10;
    public const int MODE_BOSS = 13;

    public List<ChaptersBT> nChaptersBT = new List<ChaptersBT>();
    public NewChaptePlane nChaptePlane;
    public DungeonStartPanel nStartPanel;
    public DungeonShaoDangPlane nShaoDangPlane;
    public DungeonTransPanel nTransPanel;
    public DungeonBossPanel nBossPanel;
    public BuySTAView nStaPlane;

    /// <summary>Side entries of the chapter map: 0 field map, 1 experience dungeon, 2 boss.</summary>
    public List<ExperBT> nExperBT = new List<ExperBT>();

    /// <summary>Extra field-map entries, one per further map line.</summary>
    public List<GameObject> nExperExBT = new List<GameObject>();

    /// <summary>True when the panel was opened on a side entry rather than a stage.</summary>
    public bool nIsSelectTop;

    /// <summary>Chapter shown, 0-based.</summary>
    public int curChapterNum;

    public int dungeonsSelectedID;
    public string dungeonsSelectedSceneName;

    /// <summary>Set once the start panel has shown a stage.</summary>
    public bool isPlayLast;

    private int mMode;
    private int mCurNum;
    private int mMaxNum;

    public override void _FunPanel(string funType)
    {
        int chapter = 0;
        mMode = 0;
        string[] parts = (funType ?? string.Empty).Split('#');
        if (parts.Length > 0)
        {
            int.TryParse(parts[0], out chapter);
        }
        if (parts.Length > 1)
        {
            int.TryParse(parts[1], out mMode);
        }
        nIsSelectTop = mMode == MODE_MAP || mMode == MODE_BOSS;
        int count = ManagerTemplate<DungeonsManager>.instance.AllMaxChapter();
        int index = chapter >= 1 && chapter <= count ? chapter - 1 : selectChapter;
        ShowChapter(index);
    }

    /// <summary>Shows one chapter (0-based) on the map and marks it in the chapter list.</summary>
    public void ShowChapter(int chapterIndex)
    {
        curChapterNum = chapterIndex < 0 ? 0 : chapterIndex;
        selectChapter = curChapterNum;
        HidePlanes();
        UpdateChapterList();
        if (nChaptePlane != null)
        {
            nChaptePlane.setInfo(curChapterNum + 1);
        }
    }

    private void UpdateChapterList()
    {
        DungeonsManager manager = ManagerTemplate<DungeonsManager>.instance;
        int count = Mathf.Min(nChaptersBT.Count, manager.AllMaxChapter());
        for (int i = 0; i < nChaptersBT.Count; i++)
        {
            ChaptersBT bt = nChaptersBT[i];
            bt.gameObject.SetActive(i < count);
            if (i >= count)
            {
                continue;
            }
            int xing;
            int passLevel;
            manager.GetDungeonPassXingNum(i + 1, out xing, out passLevel);
            // A chapter opens once it is reached (the one before it cleared to its last stage).
            bool isSuo = manager.getChapterInfo(i + 1) == null;
            // Three stars per stage of the chapter.
            bt.setXingNum(xing, manager.getMaxChapterJie(i + 1) * 3, isSuo, i);
            bt.setMask(i == curChapterNum);
            int chapterIndex = i;
            bool locked = isSuo;
            Pool.GetComponent<UIEventListener>(bt.gameObject).onClick = go =>
            {
                if (!locked)
                {
                    nIsSelectTop = false;
                    mMode = 0;
                    ShowChapter(chapterIndex);
                }
            };
        }
    }

    private void HidePlanes()
    {
        SetActive(nStartPanel, false);
        SetActive(nShaoDangPlane, false);
        SetActive(nTransPanel, false);
        SetActive(nBossPanel, false);
        SetActive(nStaPlane, false);
    }

    private static void SetActive(Component c, bool active)
    {
        if (c != null)
        {
            c.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// The chapter map has drawn its path; a panel opened on a side entry now opens that entry
    /// (the boss for mode 13, else the field map) when the field map is open.
    /// </summary>
    public void CreateDianOver(bool isOpenTop)
    {
        if (!nIsSelectTop)
        {
            return;
        }
        nIsSelectTop = false;
        int index = mMode == MODE_BOSS ? 2 : 0;
        if (isOpenTop && index < nExperBT.Count && nExperBT[index].gameObject.activeSelf)
        {
            nExperBT[index].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>A stage was chosen on the map (curNum stars of maxNum): opens the start panel for it.</summary>
    public void ReadyToChallegeLV(int curNum, int maxNum)
    {
        mCurNum = curNum;
        mMaxNum = maxNum;
        selectLv = defLv;
        OnOpenStartPanel();
    }

    public void OnOpenStartPanel()
    {
        if (nStartPanel == null)
        {
            return;
        }
        nStartPanel.gameObject.SetActive(true);
        CurDungeonDataEx data = new CurDungeonDataEx();
        data.nCheapt = curChapterNum + 1;
        data.nJie = defLv;
        nStartPanel.Init(this, mMaxNum, mCurNum, 0, dungeonsSelectedSceneName, dungeonsSelectedID, data);
    }

    public void OnCloseStartPanel()
    {
        SetActive(nStartPanel, false);
    }

    /// <summary>Enters the chosen stage; floor picks the stage's difficulty layer (0 the first).</summary>
    public void OnEnterDungeons(int floor)
    {
        DungeonEnterReq req = new DungeonEnterReq();
        req.dungeon_id = dungeonsSelectedID;
        req.dungeon_layer = (short)GetLayer(floor);
        Facade.Instance.SendNotification(DungeonsCommand.NAME, req, DungeonsNotes.DUNGEONS_FLOOR_ENTER);
    }

    /// <summary>Sweeps the chosen stage times times and shows the results as they arrive.</summary>
    public void ShowShaoDangPlane(int times)
    {
        Sweep(0, times);
    }

    /// <summary>The sweep button of a stage: with no tries left it offers the reset instead.</summary>
    public void ClickShaoDang(int floor, int timece, string ciShu, string tiLi)
    {
        if (timece <= 0)
        {
            ShowResetPlane();
            return;
        }
        Sweep(floor, 1);
    }

    private void Sweep(int floor, int times)
    {
        ManagerTemplate<DungeonsManager>.instance.nMainLineOneKeyResp = null;
        DungeonMainLineOneKeyReq req = new DungeonMainLineOneKeyReq();
        req.dungeon = dungeonsSelectedID;
        req.layer = (byte)GetLayer(floor);
        req.times = (short)times;
        Facade.Instance.SendNotification(DungeonsCommand.NAME, req, DungeonsNotes.DUNGEONS_SHAODANG);
        SetActive(nStartPanel, false);
        SetActive(nShaoDangPlane, true);
    }

    private int GetLayer(int floor)
    {
        DungeonTemplate template = ManagerTemplate<DungeonsManager>.instance.GetDungeonTemplateEx(dungeonsSelectedID, floor);
        return template != null ? template.dungeonLayer : floor;
    }

    /// <summary>Resets the chosen stage's tries for today; the new main-line info shows them on the start panel.</summary>
    public void ShowResetPlane()
    {
        Facade.Instance.SendNotification(DungeonsCommand.NAME, dungeonsSelectedID, DungeonsNotes.DUNGEONS_RESET_MAIN);
    }

    protected override void _OnEnable()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, GameEvent.MAIN_LINE_DUNGEON_INFO_UPDATE, OnMainLineInfoUpdate);
    }

    protected override void _OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, GameEvent.MAIN_LINE_DUNGEON_INFO_UPDATE, OnMainLineInfoUpdate);
    }

    /// <summary>The stages' tries changed (a reset): the open start panel shows the chosen stage again.</summary>
    private void OnMainLineInfoUpdate(params object[] args)
    {
        if (nStartPanel != null && nStartPanel.gameObject.activeSelf)
        {
            OnOpenStartPanel();
        }
    }

    /// <summary>Not enough stamina: offers the stamina purchase.</summary>
    public void ShowStaPlane()
    {
        if (nStaPlane == null)
        {
            return;
        }
        nStaPlane.gameObject.SetActive(true);
        nStaPlane.ShowPlane();
    }

    /// <summary>The experience dungeon entry opens the floor panel on its experience tab.</summary>
    public void OpenExpPlane()
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/FloorPanel", true, "5");
    }

    /// <summary>The field-map entry of the chapter: the transfer plane for that map line.</summary>
    public void showTranPlane(string name, bool isSuo, int line)
    {
        if (nTransPanel == null)
        {
            return;
        }
        nTransPanel.gameObject.SetActive(true);
        nTransPanel.showTranPlane(name, isSuo, line, curChapterNum);
    }

    /// <summary>The boss entry of the chapter: the boss plane for that chapter.</summary>
    public void showBossHome(string timeDec, int chapter, bool isCanGo)
    {
        if (nBossPanel == null)
        {
            return;
        }
        nBossPanel.gameObject.SetActive(true);
        nBossPanel.Init(timeDec, chapter, isCanGo, curChapterNum);
    }
}
