/*
 * Mediates between mall notifications and the shop user interface. Registered notifications open,
 * close or refresh the shop panel and the item dialog. A data-dirty notice is turned back into a
 * page-info request through MallCommand. The item dialog waits for its data by retrying on a short
 * tick timer. On register it also subscribes to player gold updates so the shown panel's currency
 * can be refreshed.
 */
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public partial class MallMediator : Mediator
{
    public static string NAME = "MallMediator";
    private MallScene _scene;
    private DelayRun delayRun;

    public MallMediator(object data) : base(NAME)
    {
    }

    /// <summary>
    /// Looked up again on every access. It is null whenever the shop panel is not open, which is
    /// why callers check it.
    /// </summary>
    private MallShopView _UI
    {
        get
        {
            return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Mall/ShopPanel") as MallShopView;
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
		list.Add(MallNotes.MALL_DATA_DIRTY);
		list.Add(MallNotes.MALL_SHOW_PANEL);
		list.Add(MallNotes.MALL_UPDATE_PANEL);
		list.Add(MallNotes.MALL_SHOW_DIALOG);
		list.Add(MallNotes.LEVEL_ITEM_SHOW_DIALOG);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            // The body is the shop type, passed straight on to MallCommand as a page-info request.
            case MallNotes.MALL_DATA_DIRTY:
                SendNotification(MallCommand.NAME, (int)notification.Body, MallNotes.MALL_PAGE_INFO_REQ);
                break;
            case MallNotes.MALL_SHOW_PANEL:
                // A null body maps to -1, which opens the shop without a page argument.
                if(notification.Body == null) 
                {
                    OnShowPanel(-1);
                }
                else
                {
                    OnShowPanel((int)notification.Body);
                }
                break;
            case MallNotes.MALL_UPDATE_PANEL:
                OnUpdatePanel((int)notification.Body);
                break;
            case MallNotes.MALL_SHOW_DIALOG:
                OnShowDialog((MallDialog.OpenOption)notification.Body);
                break;
        }
    }

    /// <summary>
    /// A close option only closes the dialog. Without shop info it issues the request and retries
    /// every 0.1 seconds, and each tick object removes itself before calling again. Request is
    /// called again on every retry until Info is set.
    /// </summary>
    void OnShowDialog(MallDialog.OpenOption openOption)
    {
        if (openOption.IsClose)
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Mall/MallDialog");
            return;
        }
        MallShopInfo info = openOption.Info;
        if (info == null)
        {
            openOption.Request();
            delayRun = new DelayRun(0.1f, (e) =>
            {
                PrireLin.ZALMERIOBaseEngine.RemoveTickObject(e);
                OnShowDialog(openOption);
            });
            PrireLin.ZALMERIOBaseEngine.AddTickObject(delayRun);
            return;
        }
        openOption.IsRequesting = false;
        GameObject gameObject = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mall/MallDialog", false);
        MallDialog dialog = gameObject.GetComponent<MallDialog>();
        dialog.Init(info);
    }

    void OnUpdatePanel(int p)
    {
        // Shop type 8 goes to the clash point shop panel. Every other type refreshes the main shop
        // panel, and either panel is skipped if it is not open.
        if(p != 8)
        {
            if(_UI != null)
            {
                _UI.UpdatePanelInfo(p);
            }
        }
        else
        {
            ClashMallShopView view = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Arena/ClashPointShopPanel") as ClashMallShopView;
            if(view != null)
            {
                view.UpdatePanelInfo(p);
            }
        }
    }

    /// <summary>
    /// Acts as a toggle: an open shop panel is closed and the page argument is ignored.
    /// </summary>
    void OnShowPanel(int pageIndex)
    {
        if(!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Mall/ShopPanel"))
        {
            if (pageIndex == -1)
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mall/ShopPanel");
            }
            else
            {
                // The page index is passed to the panel as a string argument.
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mall/ShopPanel", true, pageIndex + string.Empty);
            }
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Mall/ShopPanel");
        }
    }

    /// <summary>
    /// Listens for UPDATE_PLAYER_INFO and asks PlayerManager to raise it when gold changes.
    /// </summary>
    public override void OnRegister()
    {
        EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", OnPlayerInfoUpdate);
        GameEventNeedNotify notify = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        notify.addIntProp(PlayerProperty.IntPropertyUpdateType.gold);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(notify);
    }

    void OnPlayerInfoUpdate(params object[] args)
    {
        if (_UI)
        {
            _UI.UpdateCurrency();
        }
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", OnPlayerInfoUpdate);
    }
}
