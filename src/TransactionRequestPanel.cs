/*
 * Shows the names of players who sent trade requests, read from
 * TransactionManager.RequestInfoResps and listed one per row in a loop scroll view rebuilt on
 * every enable. The clear button empties the manager's list, redraws the now-empty view,
 * dispatches the request event, sends a clean request to the server, then closes the panel.
 */
using PrireLin.Managers;
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;

public class TransactionRequestPanel : Panel {

    #region 编辑器部分

    public LoopScrollView LoopView;

    public UIButton ClosePanelButton;

    public UIButton CleanDataButton;
    #endregion

    protected override void _Start()
    {
        Pool.GetComponent<UIEventListener>(ClosePanelButton).onClick = go =>
        {
            UIManager.instance.CloseUIPanel(this, true);
        };
        Pool.GetComponent<UIEventListener>(CleanDataButton).onClick = OnClickCleanData;
    }

    protected override void _OnEnable()
    {
        InitData();
    }

    protected override void _OnDisable()
    {
        LoopView.Clean();
    }

    private void OnClickCleanData(GameObject go)
    {
        // The local list is emptied first, so InitData below sees no requests and hides the scroll
        // view.
        TransactionManager.instance.RemoveAllRequest();
        InitData();
        EventManager.instance.DispatchEvent(TransactionManager.instance, "TRANSACTION_ON_GET_OTHER_PLAYER_REQ");
        ProtocolManager.instance.SendMessage(CommandCode.TRANSACTION_CLEAN_REQUEST_REQ, new NetProtocol.TransactionCleanRequestReq());
        UIManager.instance.CloseUIPanel(this, true);
    }

    public void InitData()
    {
        List<NetProtocol.TransactionRequestInfoResp> list = TransactionManager.instance.RequestInfoResps;
        List<string> mInfos = new List<string>();
        for (int i = 0; i < list.Count; i++)
        {
            mInfos.Add(list[i].invoter_name);
        }
        InitScrollViewDataLit(mInfos);
    }

    #region LoopScrollerView

    private void InitScrollViewDataLit(List<string> listCfg)
    {
        // With no requests the view is hidden and left uninitialised.
        if (listCfg == null || listCfg.Count == 0)
        {
            LoopView.gameObject.SetActive(false);
            return;
        }

        LoopView.gameObject.SetActive(true);
        List<LoopScrollViewItemData> mList = new List<LoopScrollViewItemData>();
        int iCount = listCfg.Count;
        for (int i = 0; i < iCount; i += 1)
        {
            TransactionRequestScrollViewData mScrollViewData = new TransactionRequestScrollViewData();
            mScrollViewData.SetData(listCfg[i]);
            mList.Add(mScrollViewData);
        }
        // Asks the view for at least five row objects, while rows are created only for the names
        // present.
        LoopView.SetItemMinNum(5);
        LoopView.Init(mList, OnScrollViewItemInit, 0);
    }

    private void OnScrollViewItemInit(LoopScrollViewObject item, LoopScrollViewItemData _data)
    {
        //设置Item的数据
        TransactionRequestScrollViewData mTransactionRequestData = _data as TransactionRequestScrollViewData;
        TransactionRequestScrollView mTransactionRequesScrollView = item.mWidget.GetComponent<TransactionRequestScrollView>(); ;
        mTransactionRequesScrollView.SetData(mTransactionRequestData.GetData());
    }
    #endregion
}
