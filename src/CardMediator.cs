/*
 * Connects the card UI to PureMVC notifications and CardManager events. Each notification it lists
 * is routed to a method that opens, resets or updates the card panel, or sends a raise-star
 * request. The panel is fetched from UIManager on every access, so each action does nothing when
 * the panel is not open. chapterId remembers the chapter last opened in detail, so an activated
 * card combination refreshes that chapter's detail view when it is visible. Listeners are added in
 * OnRegister and removed in OnRemove.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Config;
using PrireLin.Managers;
using NetProtocol;
public class CardMediator : Mediator
{
    private int chapterId = 0;
    /// <summary>
    /// Registration name; it hides the base Mediator's NAME, and CardModule uses it to remove this
    /// mediator.
    /// </summary>
    public static new string NAME = "CardMediator";                  //該 Mediator 的名字
    //引用该界面的面板引用
    public CardPanel _CardUI
    {
        get
        {
            // Null when the panel is not open or is not a CardPanel.
            return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Card/CardPanel") as CardPanel;
        }
    }
    //构造函数
    public CardMediator(object data) : base(NAME)
    { }

    public override void OnRegister()
    {
        //添加监听
		EventManager.AddListener (ManagerTemplate<CardManager>.instance, "ON_GET_ALL_PLAYER_CARDS_INFO", _OnGetAllPlayerInfo,false,false);
		EventManager.AddListener (ManagerTemplate<CardManager>.instance, "ON_PLAYER_ACTIVATED_CARD_COMBINE", _OnGetActiveCombine,false,false);

    }

    public override void OnRemove()
    {
		EventManager.RemoveListener (ManagerTemplate<CardManager>.instance, "ON_GET_ALL_PLAYER_CARDS_INFO", _OnGetAllPlayerInfo);
		EventManager.RemoveListener (ManagerTemplate<CardManager>.instance, "ON_PLAYER_ACTIVATED_CARD_COMBINE", _OnGetActiveCombine);
    }

    /// <summary>
    /// When all card info arrives, shows the collect tab, hides the activate tab and then fills the
    /// collect panel.
    /// </summary>
    private void _OnGetAllPlayerInfo(params object[] args)
    {
        ResetCardPanel();
        OpenCardCollectPanel();
    }

	private void _OnRaiseCard(params object[] args) {
		OpenCardCollectPanel ();
	}

    private void _OnGetActiveCombine(params object[] args)
    {
        SetChapterDetialShow(chapterId);
    }

    //处理自己关心的事件，即在 ListNotificationInterests 定义中返回。
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "FILL_CARD_COLLECT_PANEL":
                {
                    OpenCardCollectPanel();
                    break;
                }
            case "OPEN_CARD_ACTIVATE_PANEL":
                {
                    OpenCardActivatePanel();
                    break;
                }
            case "OPEN_CARD_PANEL":
                {
                    OpenCardPanel();
                    break;
                }
            case "OPEN_CARD_CHAPTER_DETIAL_PABEL":
                {
                    if (notification.Body != null)
                    {
                        // The body must be a boxed int; the id is kept for later refreshes after a
                        // combination is activated.
                        chapterId = (int)notification.Body;
                        OpenCardChapterDetialPanel(chapterId);
                    }
                    break;
                }
            case "LEVEL_UP_CARD":
                {
                    if (notification.Body != null)
                    {
                        _OnSendLevelCard(notification.Body as NetProtocol.RaiseStarReq);
                    }
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
    public void OpenCardChapterDetialPanel(int chapterID)
    {
        if (_CardUI != null)
        {
            // Toggle panel 1 holds the CardActivatePanel; its chapter list is hidden and the
            // detail view for the chapter is shown in its place.
            CardActivatePanel cardActivatePanel = _CardUI.TogglePanels[1].instance as CardActivatePanel;
            cardActivatePanel.cardChapterShow.gameObject.SetActive(false);
            cardActivatePanel.cardChapterDetialShow.gameObject.SetActive(true);
			cardActivatePanel.cardChapterDetialShow.SetChapterDetialShow (chapterID);
        }

    }
    public void OpenCardPanel()
    {
        ResetCardPanel();
        OpenCardCollectPanel();
    }
    public void ResetCardPanel()
    {
        if (_CardUI != null)
        { 
            // Toggle panel 0 is the collect view and toggle panel 1 is the activate view.
            _CardUI.TogglePanels[0].gameObject.SetActive(true);
            _CardUI.TogglePanels[1].gameObject.SetActive(false);
        }
    }
    public void OpenCardActivatePanel()
    {
        if (_CardUI != null)
        {
            _CardUI.OpenCardActivatePanel();
        }
    }
    public void OpenCardCollectPanel()
    {
        if (_CardUI != null)
        {
            _CardUI.OpenCardCollectPanel();
        }
    }

    /// <summary>
    /// A name handled in HandleNotification is delivered only if it is listed here.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> retList = new List<string> ();
        retList.Add("FILL_CARD_COLLECT_PANEL");
        retList.Add("OPEN_CARD_ACTIVATE_PANEL");
        retList.Add("OPEN_CARD_PANEL");
        retList.Add("OPEN_CARD_CHAPTER_DETIAL_PABEL");
		retList.Add("LEVEL_UP_CARD");
        return retList;
    }

    //发送升级卡牌协议
	private void _OnSendLevelCard(NetProtocol.RaiseStarReq req) {
		PrireLin.Managers.ProtocolManager.Send (CommandCode.RAISE_STAR_REQ, req);
    }

    // 点击收集卡牌面板中的卡牌章节以设置当前显示的卡牌面板
    private void SetChapterDetialShow(int chapterID)
    {
        if (_CardUI != null)
        {
            CardActivatePanel cardActivatePanel = _CardUI.TogglePanels[1].instance as CardActivatePanel;
            // Refreshes only while the detail view is active, so a combination activated elsewhere
            // leaves the hidden view alone.
            if(cardActivatePanel.cardChapterDetialShow.isActiveAndEnabled)
            {
                 cardActivatePanel.cardChapterDetialShow.SetChapterDetialShow(chapterID);
            }
        }
    }
}
