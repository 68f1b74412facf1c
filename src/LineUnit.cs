/*
 * One row of the map line list. It shows a one-based line number and marks and disables the
 * current line. On click it asks the dungeons command to transfer to that line in the stored
 * chapter, then closes the dungeons panel.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;

public class LineUnit : MonoBehaviour {

    public UILabel txtLineTitle;
    public UIButton btnUnit;

    NetProtocol.LineInfo curInfo;
    int curChapter;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnUnit).onClick = OnClickLine;
    }

    void OnClickLine(GameObject go)
    {
        // Clicks on the current line do nothing, matching the disabled button.
        if (IsCurrent)
            return;

        DungeonMainLineTransferReq req = new DungeonMainLineTransferReq();
        req.chapter = (short)(curChapter);
        req.line = curInfo.line;
        
        Facade.Instance.SendNotification(DungeonsCommand.NAME, req, Stat_cfg.DUNGEONS_TRANS);

        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/DungeonsPanel", true);
    }
	
    public void UpdateLineInfo(NetProtocol.LineInfo info,int chapter)
    {
        curInfo = info;
        curChapter = chapter;
        
        btnUnit.isEnabled = !IsCurrent;
        string curWord = IsCurrent ? "(当前)" : string.Empty;
        txtLineTitle.text = (info.line+1).ToString() + "线" + curWord;
    }

    public bool IsCurrent
    {
        get
        {
            return curInfo.line + 1 == TownModule.GetMapLineName();
        }
    }
}
