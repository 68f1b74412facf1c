/*
 * Sends a fake-drop pick request once a delay has passed, through a callback queued on
 * DelayCallManager.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class DelayPickFakeDrop {

    public static void SetDelay(FakeDropInfo info,float delay)
    {
        DelayPickFakeDrop picker = new DelayPickFakeDrop();
        DelayCallManager.MsgCallback fun = new DelayCallManager.MsgCallback(picker.CallBack);
        // Seconds become frames at the current frame time, truncated and then increased by one:
        // 0.5 s at 0.02 s per frame gives 26.
        int framecount = (int)(delay / Time.deltaTime)+1;
        DelayCallManager.Instance().AddDelay(fun, info, framecount);
    }

    void CallBack(object msgArg)
    {
        FakeDropInfo info = msgArg as FakeDropInfo;

        var req = new FakeDropPickReq();
        req.id = info.id;
        ProtocolManager.instance.SendMessage(CommandCode.FAKE_DROP_PICK_REQ, req);

    }
}
