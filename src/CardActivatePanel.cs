/*
 * Switches the card activation panel back to the chapter list, refreshing that list and hiding the
 * chapter detail view.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using PrireLin.Managers;

public class CardActivatePanel : UIViewBase
{



    public CardChapterShow cardChapterShow;//显示章节
    public CardChapterDetialShow cardChapterDetialShow;//显示章节详情面板

    /// <summary>
    /// 设置激活面板为章节开启界面
    /// </summary>
    public void ResetActivatePanelShow()
    {
        cardChapterShow.gameObject.SetActive(true);
        cardChapterShow.SetShow();
        cardChapterDetialShow.gameObject.SetActive(false);
    }
    
}
