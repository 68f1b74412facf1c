/*
 * Holds the level-buy offers sent by the server and reports whether any offer can still be bought.
 * OnInit loads the config list, subscribes to the info and purchase responses, and registers the
 * module red point. The info response replaces the item list and recomputes expireSeconds as the
 * latest item time. Both handlers then dispatch update, disabled and function-open-state events.
 * The nested ticker keeps raising the function-open-state event once that latest time has passed.
 */
using System.Collections.Generic;
using UnityEngine;

using PrireLin.Interfaces;
using PrireLin.Managers;
using PrireLin.Net;
using PrireLin.Net.Protocol;
using NetProtocol;

public class LevelBuyManager : ManagerTemplate<LevelBuyManager>
{
    #region Class LevelBuyTicker

    public class LevelBuyTicker : ITickObject
    {
        private long _lastActionTime = 0L;
        private long _duration = 1000L;

        public void Update()
        {
            // Throttles the check to once every 1000 units of CurServerTime; the expiry comparison
            // below uses the seconds clock.
            long currentTimeExact = ManagerTemplate<TimeManager>.instance.CurServerTime();
            if (Mathf.Abs(currentTimeExact - _lastActionTime) >= _duration)
            {
                _lastActionTime = currentTimeExact;

                var currentTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
                // Once expiry is reached, the event fires again on every interval. With no items,
                // expireSeconds stays 0, so it also fires on every interval.
                if (ManagerTemplate<LevelBuyManager>.instance.expireSeconds <= currentTime)
                {
                    EventManager.instance.DispatchEvent(ManagerTemplate<NewActivityManager>.instance, "EVENT_UPDATE_FUNCTION_OPEN_STATE", new object[0]);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Null until OnInit runs _InitConfigs, so GetLevelBuyConfig needs initialisation first.
    /// </summary>
    public List<Config.LvBuyCfg> levelBuyConfigs
    {
        get
        {
            return _levelBuyConfigs;
        }
        private set
        {
            _levelBuyConfigs = value;
        }
    }
    private List<Config.LvBuyCfg> _levelBuyConfigs = null;

    public List<LvBuyItem> allItems
    {
        get
        {
            // Created lazily, so the getter never returns null.
            if (_allItems == null)
            {
                _allItems = new List<LvBuyItem>();
            }

            return _allItems;
        }
        private set
        {
            _allItems = value;
        }
    }
    private List<LvBuyItem> _allItems = null;

    /// <summary>
    /// Latest item time in server seconds, or 0 when no items are held.
    /// </summary>
    public int expireSeconds = 0;
    
    public Config.LvBuyCfg GetLevelBuyConfig(int id)
    {
        // Returns null when no config has this id.
        return levelBuyConfigs.Find(e => e.id == id);
    }

    public bool isFunctionAvailable()
    {
        if (allItems == null || allItems.Count <= 0)
        {
            return false;
        }

        // Available while any item has is_bought 0 and its time is still ahead. For example, an
        // unbought item with time 500 at server second 400 counts, and the same item at 500 does
        // not.
        return allItems.FindIndex(e => e.is_bought == 0 &&
            ManagerTemplate<TimeManager>.instance.CurServerTimeSec() < e.time) >= 0;
    }

    protected override void OnInit()
    {
        base.OnInit();

        _InitConfigs();
        _InitListener();
        _InitRedpoint();
    }

    protected override void OnDispose()
    {
        base.OnDispose();
    }

    private void _InitConfigs()
    {
        levelBuyConfigs = ConfigDataManage.getInstance().DataLevelBuyTbl.data;
    }

    private void _InitRedpoint()
    {
        // The red point is tied to the function unit name "FunctionUnit107".
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("FM_MODULE_LEVEL_BUY", null,
            "FunctionUnit" + 107, false);
    }

    private void _InitListener()
    {
        ProtocolManager.instance.AddProtocolListent<PtAction<LvBuyInfoResp>>(CommandCode.LV_BUY_INFO_RESP, _OnLevelBuyItemsUpdated);
        ProtocolManager.instance.AddProtocolListent<PtAction<LvBuyResp>>(CommandCode.LV_BUY_RESP, _OnLevelBuyResp);
    }

    private void _OnLevelBuyItemsUpdated(int errCode, LvBuyInfoResp resp)
    {
        // Non-zero error codes are ignored and the current list is kept.
        if (0 == errCode)
        {
            // The list is replaced in place, so holders of the allItems reference see the new
            // contents.
            allItems.Clear();
            allItems.AddRange(resp.items);

            // Expiry is recomputed before any listener hears about the update.
            _ResetExpireTime();

            EventManager.instance.DispatchEvent(ManagerTemplate<LevelBuyManager>.instance, "GAME_EVENT_LEVEL_BUY_UPDATED", new object[0]);

            if (!isFunctionAvailable())
            {
                EventManager.instance.DispatchEvent(ManagerTemplate<LevelBuyManager>.instance, "GAME_EVENT_LEVEL_BUY_DISABLED", new object[0]);
            }

            // The function-open state is announced on every successful refresh, not only when
            // nothing is left to buy.
            EventManager.instance.DispatchEvent(ManagerTemplate<NewActivityManager>.instance, "EVENT_UPDATE_FUNCTION_OPEN_STATE", new object[0]);
        }
    }

    private void _OnLevelBuyResp(int errCode, LvBuyResp resp)
    {
        if (0 == errCode)
        {
            var item = allItems.Find(e => e.id == resp.id);
            if (item != null)
            {
                // Marks the purchase locally and does not wait for a fresh info response.
                item.is_bought = 1;
            }

            EventManager.instance.DispatchEvent(ManagerTemplate<LevelBuyManager>.instance, "GAME_EVENT_LEVEL_BUY_UPDATED", new object[0]);

            if (!isFunctionAvailable())
            {
                // Here the open-state event is sent only when the purchase left nothing buyable.
                EventManager.instance.DispatchEvent(ManagerTemplate<NewActivityManager>.instance, "EVENT_UPDATE_FUNCTION_OPEN_STATE", new object[0]);
                EventManager.instance.DispatchEvent(ManagerTemplate<LevelBuyManager>.instance, "GAME_EVENT_LEVEL_BUY_DISABLED", new object[0]);
            }
        }
    }

    private void _ResetExpireTime()
    {
        expireSeconds = 0;
        // Keeps the maximum item time: times 100, 300 and 200 give 300.
        for (int i = 0; i < allItems.Count; ++i)
        {
            if (expireSeconds < allItems[i].time)
            {
                expireSeconds = allItems[i].time;
            }
        }
    }
}
