/*
 * Shows reward messages in a stack of labels, moving them up one line at a time. Init fills every
 * slot with a placeholder and AddMsg queues text. Once a second, Loop schedules Play, which writes
 * the next message into the fourth label and plays the tween. OnTweenFinish then shifts every
 * label and message up one slot. Static counters on ShowMessage track valid and filler messages
 * across all instances; when the valid count reaches zero they reset and the object is recycled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TipsGetItem : MonoBehaviour
{
    public UIPlayTween playTween;
    public UIGrid grid;
    public List<UILabel> labelList;

    List<ShowMessage> msgList;
    bool isPlaying;
    Queue<ShowMessage> msgQueue = new Queue<ShowMessage>();

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("Loop", 0f, 1f);
    }

    private void Loop()
    {
        if (isPlaying)
            return;
        // Filler messages do not count, so the view closes once only blanks remain.
        if (ShowMessage.ValidMessageLen == 0)
        {
            ShowMessage.InValidMessageLen = 0;
            ShowMessage.ValidMessageLen = 0;
            Pool.Recycle(gameObject, false);
            return;
        }
        Invoke("Play", 0.5f);

        // After more than two seconds with no new message and three or fewer valid ones, a blank
        // filler is queued so the stack keeps scrolling.
        if (GetNow() - ShowMessage.LastTime > 2 && ShowMessage.ValidMessageLen <= 3)
        {
            AddMsg(string.Empty, false);
        }
    }

    // 做完移动弹起的动画
    public void OnTweenFinish()
    {
        grid.transform.localPosition = new Vector3(0f, 0);
        // 刷新界面到倒数第二个消息
        msgList[0].Destroy();
        for (int i = 0; i < labelList.Count - 1; i++)
        {
            labelList[i].text = labelList[i + 1].text;
            msgList[i] = msgList[i + 1];
        }
        isPlaying = false;
    }

    public void AddMsg(string msg, bool validMessage = true)
    {
        msgQueue.Enqueue(new ShowMessage(msg, validMessage));
    }

    void Play()
    {
        // 没有消息
        if (msgQueue.Count == 0)
            return;
        isPlaying = true;


        ShowMessage oneMsg = msgQueue.Dequeue();
        // New text always goes into the fourth slot, so labelList needs at least four labels.
        labelList[3].text = oneMsg.Message;
        msgList[3] = oneMsg;
        playTween.Play(true);
    }

    static long GetNow()
    {
        // Whole seconds since the Unix epoch, in UTC.
        return Convert.ToInt64((DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
    }

    internal void Init()
    {
        // 已经初始化过了
        if (msgList != null)
            return;
        msgList = new List<ShowMessage>();
        for (int i = 0; i < labelList.Count; i++)
        {
            msgList.Add(new ShowMessage(string.Empty, true));
        }
        // The placeholder constructors raise the counter by the label count, and this fixed value
        // of 3 then replaces that total.
        ShowMessage.ValidMessageLen = 3;
    }


    class ShowMessage
    {
        public string Message;
        public static int InValidMessageLen = 0;
        public static int ValidMessageLen = 0;
        /// <summary>
        /// Creation time in seconds of the newest message, shared by all instances.
        /// </summary>
        public static long LastTime = 0;
        bool validMessage = false;
        public ShowMessage(string msg, bool validMessage)
        {
            this.Message = msg;
            LastTime = GetNow();
            if (validMessage)
            {
                ++ValidMessageLen;
            }
            else
            {
                ++InValidMessageLen;
            }
            this.validMessage = validMessage;
        }
        public void Destroy()
        {
            if (validMessage)
            {
                --ValidMessageLen;
            }
            else
            {
                --InValidMessageLen;
            }
        }
    }
}
