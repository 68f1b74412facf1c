/*
 * Shows a short, scrolling preview of the most recent chat messages and opens the full chat panel
 * when its button is clicked. Messages arrive from the chat proxy at first init or through AddMsg.
 * Each one passes a duplicate check and then goes into two parallel fixed-size buffers: one holds
 * the data and one holds item objects cloned from the template. When the buffers are full, the
 * oldest entry is shifted out and its object destroyed, so at most bufferSize items exist. Each
 * addition renames the items and re-lays out the table and scroll view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ChatShotcutView : MonoBehaviour
{
    public UIButton btnChat;
    public PhalanxBox chatsBox;
    public GameObject template;
    public GameObject chatBackground;
    public UITable msgRoot;

    /// <summary>
    /// Capacity shared by both buffers; it must be at least 1, because the full path overwrites the
    /// last slot.
    /// </summary>
    public int bufferSize;
    private bool IsInit = false;
    public UIScrollView scrollView;

    private int index = 0;
    private List<ChatData> chatBuffers = new List<ChatData>();
    private List<GameObject> chatGoBuffers = new List<GameObject>();

    private List<ChatData> _finalData;

    private long lastAddTime = 0;

    void Start()
    {
        if (!IsInit)
        {
            Init();
        }
        // Runs a second layout pass one second after start, on top of the passes that OnEnable and
        // each AddMsg already make.
        Invoke("_Refresh", 1);
        Pool.GetComponent<UIEventListener>(btnChat).onClick = OnClickbtnChat;
    }

    void OnClickbtnChat(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_MSG_PANEL", 0);
    }

    void OnEnable()
    {
        _Refresh();
    }

    void _Refresh()
    {        msgRoot.Reposition();        scrollView.ResetPosition();    }
    public void Init()
    {
        if (IsInit)
        {
            return;
        }

        IsInit = true;

        // Adds up to the last four messages, oldest first, so the newest ends up last in the
        // buffers; with 2 messages only the Count-2 and Count-1 branches run.
        List<ChatData> allMsg = Proxy.GetChatListByType(0);

        if (allMsg != null)
        {
            if (allMsg.Count > 3)
            {
                AddMsg(allMsg[allMsg.Count - 4]);
            }        
            if (allMsg.Count > 2)
            {
                AddMsg(allMsg[allMsg.Count - 3]);
            }

            if (allMsg.Count > 1)
            {
                AddMsg(allMsg[allMsg.Count - 2]);                
            }

            if (allMsg.Count > 0)
            {
                AddMsg(allMsg[allMsg.Count - 1]);                
            }
        }
    }

    public void AddMsg(List<ChatData> data)
    {

        // Keeps only the last four: with 10 messages, startIndex is 6 and GetRange takes items 6
        // to 9.
        int startIndex = Mathf.Max(0, data.Count - 4);

        _finalData = data.GetRange(startIndex, data.Count - startIndex);

        // Coroutines cannot be started on an inactive object, so in that case all messages are
        // added at once.
        if ( gameObject.activeInHierarchy )
        {
            StartCoroutine ( AddMsgAsyn ( _finalData ) );    
        }
        else
        {
            for (int i = 0; i < _finalData.Count; i++)
            {
                AddMsg( _finalData[i] );
            }
        }
    }

    public IEnumerator AddMsgAsyn(List<ChatData> data)
    {
        for (int i = 0; i < data.Count; i++)        
        {
            AddMsg(data[i]);
            // Spreads the additions over frames, one message per frame.
            yield return null;
        }    
    }

    #region AddMsg Interface

    public void AddMsg(ChatData data)
    {
        lastAddTime = TimeManager.instance.CurServerTimeSec();
        int index = -1;

        // The duplicate check covers only messages still in the buffer, so an evicted ChatID would
        // be added again.
        if (chatBuffers.Exists(e => e.ChatID == data.ChatID))
        {
            return;
        }
		index = _AddToBuffer ( data );

        // _AddToBuffer returns 0 only when the buffer was full, so the oldest object at slot 0 is
        // destroyed; it stays in the list until _AddToGoBuffer shifts it out below.
        if ( index != -1 )
        {
            Destroy ( chatGoBuffers [ index ] );
        }

        GameObject chatRootIns = NGUITools.AddChild(msgRoot.gameObject, template);
        chatRootIns.GetComponent<ShotcutMsgItem>().AddMsg(data);
        chatRootIns.SetActive(true);

        _AddToGoBuffer ( chatRootIns );

        // The newest item is named "1" and the oldest gets the count; with 3 items, the names run
        // 3, 2, 1.
        for (int i = 0; i < chatGoBuffers.Count; i++)
        {
            chatGoBuffers[i].gameObject.name = (chatGoBuffers.Count-i).ToString();
        }

        _Refresh();
    }

    /// <summary>
    /// Returns 0 when the oldest entry was shifted out to make room, otherwise -1.
    /// </summary>
    private int _AddToBuffer(ChatData data)
    {

        int index = -1;
        if (chatBuffers.Count >= bufferSize)
        {
            index = 0;
            for ( int i = 0; i < chatBuffers.Count-1; i++ )
            {
                chatBuffers[i] = chatBuffers[i+1];
            }
            chatBuffers[chatBuffers.Count-1] = data;
        }else{
            chatBuffers.Add(data);        
        }

        return index;
    }

    /// <summary>
    /// Mirrors _AddToBuffer for item objects and returns the evicted object, or null when there was
    /// room.
    /// </summary>
    private GameObject _AddToGoBuffer(GameObject go)
    {
        GameObject ret = null;
        if (chatGoBuffers.Count >= bufferSize)
        {
            ret = chatGoBuffers[0];
            for ( int i = 0; i < chatGoBuffers.Count-1; i++ )
            {
                chatGoBuffers[i] = chatGoBuffers[i+1];
            }
            chatGoBuffers[chatGoBuffers.Count-1] = go;
        }else{
            chatGoBuffers.Add(go);        
        }
        return ret;
    }
    #endregion

    private void ShowBg()
    {
    }

    IEnumerator ResetSize(ShotcutMsgItem txtLabel, int soudBtnsLen)
    {
        // Waits one frame before measuring the labels.
        yield return 0;
        UILabel[] Labels = txtLabel.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in Labels)
        {
            if (label != null)
            {
                // With one sound button the limit is 950; a label at x 300 with width 800 ends at
                // 1100, so it is clamped to width 650.
                int limitWidth = 750 + soudBtnsLen * 200;
                if (label.transform.localPosition.x + label.width > limitWidth)
                {
                    label.overflowMethod = UILabel.Overflow.ClampContent;
                    float delt = limitWidth - label.transform.localPosition.x;
                    if (delt > 0)
                    {
                        label.width = (int)delt;
                    }else{
                        label.width = 0;
                    }
                }
            }
        }
        txtLabel.content.Reposition();
    }

    #region Get Proxy
    public ChatProxy Proxy
    {
        // Looked up on every access; the result is null when no ChatProxy is registered under that
        // name.
        get { return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy; }
    }
    #endregion
}
