/*
 * Works out whether the daily common escort and information escort entries are shown and whether
 * their red points are lit. OnEnter subscribes GoodsChange to the backpack-update event and OnExit
 * removes it. Between those calls, every backpack change reruns only the common check. The
 * information check runs only when called directly. Each check dispatches a show event carrying
 * the opened escort entry, then writes its red point to RedPointManager.
 */
using PrireLin.Managers;
using NetProtocol;

class EscortManagerRefreshRedPoint
{
    public EscortManagerRefreshRedPoint()
    { }

    public void OnEnter()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", GoodsChange);
    }

    public void OnExit()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", GoodsChange);
    }

    public void GoodsChange(params object[] args)
    {
        UpdateTypeCommon();
    }

    /// <summary>
    /// Any failed gate leaves both flags false. For example, with an open level of 40 and a player
    /// level of 30, the first branch hides the entry. Passing every gate but lacking enough goods
    /// shows the entry without a red point.
    /// </summary>
    public bool UpdateTypeCommon()
    {
        bool show = false;
        bool showRed = false;
        if (ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(99) > PlayerManager.me.lv)
        {
            show = false;
            showRed = false;
        }
        else if (ManagerTemplate<EscortManager>.instance.OpendDailyEscort_common == null)
        {
            show = false;
            showRed = false;
        }
        else if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(99))
        {
            show = false;
            showRed = false;
        }
        else
        {
            if (ManagerTemplate<EscortManager>.instance.IsDailyEscortCommonTimesEnough)
            {
                show = true;
                if (ManagerTemplate<EscortManager>.instance.IsGoodEnough(true))
                    showRed = true;
            }
        }

        EventManager.instance.DispatchEvent(EventManager.instance, "ShowDailyEscortCommonInTask", ManagerTemplate<EscortManager>.instance.OpendDailyEscort_common, show);
        // A red point also needs either double escort to be active or the red point to be unread.
        bool res = showRed && (ManagerTemplate<EscortManager>.instance.IsEscortDouble || !ManagerTemplate<EscortManager>.instance.isReadRedPoint);
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("DailyEscort_common", res);
        // Forces the same result onto the function-unit key, which here is "FunctionUnit99".
        ManagerTemplate<RedPointManager>.instance.ForceUpdateRedPoint("FunctionUnit" + 99, res);
        return res;
    }

    /// <summary>
    /// There is no level check here. The red point lights exactly when the entry is shown.
    /// </summary>
    public void UpdateTypeInformation()
    {
        bool show = false;
        bool showRed = false;
        if (ManagerTemplate<EscortManager>.instance.OpendDailyEscort_info == null)
        {
            show = false;
            showRed = false;
        }
        else if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(100))
        {
            show = false;
            showRed = false;
        }
        else
        {
            if (ManagerTemplate<EscortManager>.instance.IsDailyEscortInfoTimesEnough)
            {
                show = true;
                showRed = true;
            }
        }

        EventManager.instance.DispatchEvent(EventManager.instance, "ShowDailyEscortInformationInTask", ManagerTemplate<EscortManager>.instance.OpendDailyEscort_info, show);
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("DailyEscort_letter", showRed);
    }
}
