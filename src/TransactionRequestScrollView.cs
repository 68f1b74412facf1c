/*
 * Fills one request row's message template with a requester name, leaving it unchanged when the
 * name is null or empty.
 */
using UnityEngine;

public class TransactionRequestScrollView : MonoBehaviour {
    public TransactionMessageTemplate mTransactionMessageItem;
    public void SetData(string info)
    {
        InitItem(info);
    }

    private void InitItem(string info)
    {
        if (string.IsNullOrEmpty(info))
        {
            return;
        }
        mTransactionMessageItem.SetInfo(info);
    }
}
