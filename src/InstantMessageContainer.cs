/*
 * Holds a fixed set of instant-message slots built once from a template under a grid, with
 * mInMessages keeping the message for each slot index. Build or BuildMsgList must run first; until
 * isBuilt is set, RefreshMsgList and Fill do nothing. Both copy messages into slots by index
 * through Replace, and slots beyond the list stay hidden.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class InstantMessageContainer : MonoBehaviour
{
    public GameObject		template;
    public UIPanel			Container;
    public UIGrid			grid;
    private bool			isBuilt;
    private List<InstantMessage>		mInMessages = new List<InstantMessage>();
    public int				maxMsgCount = 10;
    public int				spacing = 50;
    public int				padding = 10;

    private List<GameObject> messageSlot = new List<GameObject>();
    private List<InstantMessageSlot> slotlist = new List<InstantMessageSlot>();

    /// <summary>
    /// Pads with nulls up to maxMsgCount, so every slot index below it can be read or written.
    /// </summary>
    public List<InstantMessage> inmessages
    {
        get
        {
            while (mInMessages.Count < maxMsgCount)
            {
                mInMessages.Add(null);
            }
            return mInMessages;
        }
    }

    public InstantMessage GetMessage(int slot)
    {
        // Indexes past the padded list give null instead of throwing.
        return slot >= inmessages.Count ? null : mInMessages[slot];
    }

    /// <summary>
    /// Returns the message previously in the slot; for a slot at or past maxMsgCount nothing is
    /// stored and the given message comes back.
    /// </summary>
    public InstantMessage Replace(int slot, InstantMessage message)
    {
        if (slot < maxMsgCount)
        {
            InstantMessage one = inmessages[slot];
            mInMessages[slot] = message;
            return one;
        }
        else
            return message;
    }

    void Start()
    {
    }

    private void BuildMsgList()
    {
        if (template != null)
        {
            // Uses maxMsgCount as the slot count; isBuilt is set inside the loop, so a count of 0
            // leaves it false.
            for (int i = 0; i < maxMsgCount; ++i)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, template);
                InstantMessageSlot slot = go.GetComponent<InstantMessageSlot>();
                if (slot != null)
                {
                    slot.messageContainer = this;
                    slot.slot = i;
                    slotlist.Add(slot);
                }
                go.SetActive(false);
                grid.Reposition();
                isBuilt = true;
            }
        }
    }

    public void RefreshMsgList()
    {
        if (isBuilt)
        {
            List<InstantMessage> aList =  ManagerTemplate<InstantMessageManager>.instance.messageList;
            for (int i = 0; i < aList.Count; ++i)
            {
                if (slotlist.Count > i)
                {
                    slotlist[i].gameObject.SetActive(true);
                    // Shows and stores a slot for each manager message; messages beyond the slot
                    // count are ignored.
                    Replace(i, aList[i]);
                }
            }
            EventManager.instance.DispatchEvent(EventManager.instance, "INSTANTMESSAGE_LIST_UPDATE");
        }
      
    }

    public void Build(int size)
    {
        if (template != null && !isBuilt)
        {
            // maxMsgCount follows size so padding and clearing match the built slots; later calls
            // are ignored once isBuilt is set.
            maxMsgCount = size;
            for (int i = 0; i < size; ++i)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, template);
                InstantMessageSlot slot = go.GetComponent<InstantMessageSlot>();
                if (slot != null)
                {
                    slot.messageContainer = this;
                    slot.slot = i;
                    slotlist.Add(slot);
                }
                go.SetActive(false);
                grid.Reposition();
                isBuilt = true;
            }
        }
    }

    public void Fill(List<InstantMessage> msglist)
    {
        if (msglist.Count > 0)
        {
            if (isBuilt)
            {
                // Clearing first means a shorter list leaves no old messages visible; each filled
                // slot then redraws through UpdateSlotInfo.
                ClearMsgList();
                for (int i = 0; i < msglist.Count; ++i)
                {
                    if (slotlist.Count > i)
                    {
                        slotlist[i].gameObject.SetActive(true);
                        Replace(i, msglist[i]);
                        slotlist[i].UpdateSlotInfo();
                    }
                }
                grid.Reposition();
            }
        }
        else
        {
            // An empty list leaves the slots alone and requests the message panel instead.
            Facade.Instance.SendNotification("INSTANTMESSAGE_SHOW_PANEL");
        }
    }

    public void ClearMsgList()
    {
        for (int i = 0; i < maxMsgCount; ++i)
        {
            Replace(i, null);
        }
        foreach(InstantMessageSlot slot in slotlist)
        {
            // Hidden slots also get their accept button label reset.
            slot.btnAccept.SetButtonLabel("同意", true);
            slot.gameObject.SetActive(false);
        }
    }

    public void Reply()
    {

    }
}
