/*
 * Row data for the request list, holding one requester name that stays empty until SetData.
 */
using UnityEngine;

public class TransactionRequestScrollViewData : LoopScrollViewItemData {

    public string mInfo = string.Empty;

    public TransactionRequestScrollViewData()
    {
    }

    public void SetData(string info)
    {
        mInfo = info;
    }

    public string GetData()
    {
        return mInfo;
    }
}
