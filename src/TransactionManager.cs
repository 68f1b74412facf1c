/*
 * Keeps the client side of player-to-player trading: OnInit subscribes seven protocol handlers to
 * their command codes and OnDispose removes the same pairs. Most handlers read their payload from
 * args[1], store it in a public field and, if the cast succeeds, rebroadcast the original args
 * through EventManager under a TRANSACTION_ event name, open the trade panel or show a tip.
 * Incoming trade invitations are queued in a list with one entry per inviter, which the request
 * popup reads and prunes by name through the public lookup and delete methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrireLin.Managers;
using NetProtocol;

public class TransactionManager : ManagerTemplate<TransactionManager>
{
    /// <summary>
    /// Latest payload of each response kind; a handler that assigns its field does so before the
    /// null check, so a payload of another type leaves the field null instead of the older value.
    /// </summary>
    public TransactionRequestResp RequestResp;
    public TransactionRefreshGoodsResp RefreshGoodsResp;
    public TransactionRefreshStateResp RefreshStateResp;
    public TransactionCancelResp CancelResp;
    public TransactionLinkResp LinkResp;


    /// <summary>
    /// Pending invitations from other players, at most one per invoter_id; a newer invitation from
    /// the same inviter replaces the older one and goes to the end.
    /// </summary>
    List<TransactionRequestInfoResp> _requestInfoResps = new List<TransactionRequestInfoResp>();
    public List<TransactionRequestInfoResp> RequestInfoResps
    {
        get
        {
            return _requestInfoResps;
        }
    }

    /// <summary>
    /// Finish keeps no cached state; the whole args array is forwarded unchanged as
    /// TRANSACTION_FINISH.
    /// </summary>
    void OnTransactionFinishResp(params object[] args)
    {
        EventManager.instance.DispatchEvent(TransactionManager.instance, "TRANSACTION_FINISH", args);
    }

    /// <summary>
    /// 获取到其他玩家的交易请求
    /// </summary>
    /// <param name="args"></param>
    void OnGetOtherPlayerTransactionReq(params object[] args)
    {
        TransactionRequestInfoResp resp = args[1] as TransactionRequestInfoResp;
        // Invitations are dropped silently while the local player's level is below 40, before the
        // null check, so nothing is queued or dispatched.
        if (PlayerManager.me.lv < 40)
        {
            return;
        }
        if (resp == null)
        {
            return;
        }
        // Replace rather than duplicate: two invitations from inviter 7 leave a single entry, the
        // later one, appended at the end.
        _requestInfoResps.RemoveAll((e) =>
        {
            return e.invoter_id == resp.invoter_id;
        });
        _requestInfoResps.Add(resp);
        EventManager.instance.DispatchEvent(TransactionManager.instance, "TRANSACTION_ON_GET_OTHER_PLAYER_REQ", args);
    }

    /// <summary>
    /// 交易建立响应
    /// </summary>
    /// <param name="args"></param>
    void OnTransactionEstablishResp(params object[] args)
    {
        // If the trade panel is already open, the link is ignored and LinkResp keeps its previous
        // value.
        if (UIManager.instance.isPanelShow("UI/Prefab/Transaction/TransactionPanel"))
        {
            return;
        }
        LinkResp = args[1] as TransactionLinkResp;
        if (LinkResp == null)
        {
            return;
        }
        UIManager.instance.ShowUIPanel("UI/Prefab/Transaction/TransactionPanel", true, string.Empty, 0, null, 100, false);
    }

    void OnGetCancelTransactionResp(params object[] args)
    {
        CancelResp = args[1] as TransactionCancelResp;

        if (CancelResp == null)
        {
            return;
        }
        EventManager.instance.DispatchEvent(TransactionManager.instance, "TRANSACTION_CANCEL", args);
    }
    /// <summary>
    /// 对方刷新状态响应
    /// </summary>
    /// <param name="args"></param>
    void OnGetOtherPlayerStateResp(params object[] args)
    {
        RefreshStateResp = args[1] as TransactionRefreshStateResp;

        if (RefreshStateResp == null)
        {
            return;
        }
        EventManager.instance.DispatchEvent(TransactionManager.instance, "TRANSACTION_ON_OTHER_PLAYER_CHANGE_TRANSACTION_STATE", args);
    }

    /// <summary>
    /// 对方刷新玩家或者宠物信息响应
    /// </summary>
    /// <param name="args"></param>
    void OnGetOtherPlayerGoodsResp(params object[] args)
    {
        RefreshGoodsResp = args[1] as TransactionRefreshGoodsResp;
        if (RefreshGoodsResp == null)
        {
            return;
        }
        EventManager.instance.DispatchEvent(TransactionManager.instance, "TRANSACTION_ON_OTHER_PLAYER_CHANGE_GOODS", args);
    }

    /// <summary>
    /// 获取到交易请求响应
    /// </summary>
    /// <param name="args"></param>
    void OnGetTransactionResp(params object[] args)
    {
        RequestResp = args[1] as TransactionRequestResp;
        if (RequestResp == null)
        {
            return;
        }
        // Results 1 and 2 each show a tip; any other value, including 0, shows nothing and only
        // updates RequestResp.
        if (RequestResp.result == 1)
        {
            TipsManager.ShowTip("对方已在进行交易中,请稍后...");
        }
        else if (RequestResp.result == 2)
        {
            TipsManager.ShowTip("对方拒绝交易请求");
        }
    }
    /// <summary>
    /// 根据名字删除交易请求
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public int DeleteRequestByName(string name)
    {
        // Removes every invitation whose invoter_name equals name and returns how many remain; an
        // empty list returns 0 without searching. Example: entries named A, B, A with name A leave
        // one entry, so 1 is returned.
        if (_requestInfoResps == null)
        {
            return 0;
        }
        if (_requestInfoResps.Count < 1)
        {
            return 0;
        }
        _requestInfoResps.RemoveAll((e) => { return e.invoter_name == name; });
        return _requestInfoResps.Count;
    }

    /// <summary>
    /// 根据名字查询交易请求
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public TransactionRequestInfoResp GetRequestByName(string name)
    {
        // Returns the first invitation with that invoter_name, or null when the list is empty or
        // nothing matches.
        if (_requestInfoResps == null || _requestInfoResps.Count < 1)
        {
            return null;
        }
        return _requestInfoResps.Find((e) => { return e.invoter_name == name; });
    }

    public void RemoveAllRequest()
    {
        if (_requestInfoResps == null || _requestInfoResps.Count < 1)
        {
            return;
        }
        _requestInfoResps.Clear();
    }

    /// <summary>
    /// OnDispose removes exactly these code and handler pairs, so a code added here needs a
    /// matching removal there.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        ProtocolManager.instance.AddProtocolListent(CommandCode.TRANSACTION_REQUEST_RESP, OnGetTransactionResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.TRANSACTION_REFRESH_GOODS_RESP, OnGetOtherPlayerGoodsResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.TRANSACTION_REFRESH_STATE_RESP, OnGetOtherPlayerStateResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.TRANSACTION_CANCEL_RESP, OnGetCancelTransactionResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.TRANSACTION_LINK_RESP, OnTransactionEstablishResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.TRANSACTION_REQUEST_INFO_RESP, OnGetOtherPlayerTransactionReq);
        ProtocolManager.instance.AddProtocolListent(CommandCode.TRANSACTION_FINISH_RESP, OnTransactionFinishResp);
    }


    protected override void OnDispose()
    {
        base.OnDispose();
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TRANSACTION_REQUEST_RESP, OnGetTransactionResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TRANSACTION_REFRESH_GOODS_RESP, OnGetOtherPlayerGoodsResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TRANSACTION_REFRESH_STATE_RESP, OnGetOtherPlayerStateResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TRANSACTION_CANCEL_RESP, OnGetCancelTransactionResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TRANSACTION_LINK_RESP, OnTransactionEstablishResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TRANSACTION_REQUEST_INFO_RESP, OnGetOtherPlayerTransactionReq);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TRANSACTION_FINISH_RESP, OnTransactionFinishResp);
    }

}
