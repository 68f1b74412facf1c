/*
 * Plays broadcast text one message at a time from a queue. AddMsg queues a message and starts
 * playback when idle. Play shows the queue head without removing it, records the label's start
 * position and starts the tween half a second later. After the tween finishes and missInterval
 * seconds pass, test removes the shown message and plays the next. When the queue is empty it
 * resets the label and returns the object to the pool instead.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class Mareen : MonoBehaviour
{
    public UILabel textLabel;
    public TweenPosition tweenPosition;
    public UIPlayTween playerTween;
    public UISprite bg;
    public UIButton btnBlessing;              // 祝福按钮
    public float missInterval = 3f;           // 删除的间隔时间
    bool isPlaying;
    Vector3 originPos;

    /// <summary>
    /// Message currently on screen; it stays at the queue head until test removes it.
    /// </summary>
    MareenData cruMareenData; 

    Queue<MareenData> msgQueue = new Queue<MareenData>();                             // 播放的队列

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnBlessing).onClick = OnClickBlessing;
    }

    void OnClickBlessing(GameObject go)
    {
        // The button hides on the first click, so the blessing is sent once for this message.
        go.gameObject.SetActive(false);
        if(IsShowBlessing())
            Facade.Instance.SendNotification(Social_NewCommand.NAME, cruMareenData.playerId, "_SOCIAL_BLESSING");
    }

    bool IsShowBlessing()
    {
        // Blessing is offered only for flagged messages from another player with a positive id.
        return cruMareenData != null && cruMareenData.isBlessing && cruMareenData.playerId>0 && cruMareenData.playerId!=PlayerManager.me.id;
    }

    /// <summary>
    /// 收到异服跑马灯的内容
    /// </summary>
    /// <param name="text"></param>
    /// <param name="isBlessing"></param>
    /// <param name="playerId"></param>
    internal void AddMsg(string text, bool isBlessing, long playerId)
    {
        MareenData data = new MareenData();
        data.msg = text;
        data.isBlessing = isBlessing;
        data.playerId = playerId;
        msgQueue.Enqueue(data);
        if (!isPlaying)
        {
            Play();
        }
    }

    void Play()
    {
        isPlaying = true;
        cruMareenData = msgQueue.Peek();
        textLabel.text = cruMareenData.msg;
        btnBlessing.gameObject.SetActive(IsShowBlessing());
        originPos = textLabel.transform.localPosition;                      // 记录下初始位置
        tweenPosition.ResetToBeginning();
        // Only the end y is kept from the tween; x and z come from the label's recorded start, so
        // the label moves along y.
        tweenPosition.to = new Vector3(originPos.x, tweenPosition.to.y, originPos.z);      // 设置移动的终点
        Invoke("OnPlay", 0.5f);
    }

    void OnPlay()
    {
        playerTween.Play(true);
    }

    System.Collections.IEnumerator YieldMiss()
    {
        yield return new WaitForSeconds(missInterval);
        test();
    }

    public void OnTweenFinish()
    {
        // 播放完毕
        StartCoroutine(YieldMiss());        // 循环播放
    }

    void test()
    {
        // 准备消失
        isPlaying = false;
        // Removes only the shown message; the count check keeps Dequeue from throwing on an empty
        // queue.
        if (msgQueue.Count > 0 && msgQueue.Peek() != null)
        {
            msgQueue.Dequeue();
        }
        if (msgQueue.Count == 0)
        {
            // The label returns to its recorded start so a reused object begins in place.
            textLabel.transform.localPosition = originPos;
            Pool.Recycle(gameObject, false);
        }
        else
        {
            Play();
        }
    }
}

public class MareenData{
    public string msg;                  // 广播文本
    public bool isBlessing;             // 是否显示祝福按钮
    public long playerId;               // 玩家id
}
