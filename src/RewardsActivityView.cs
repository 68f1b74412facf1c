/*
 * Forwards a data update to one of three child reward views, chosen by the UpdateType passed in
 * args[0].
 */
using UnityEngine;

public class RewardsActivityView : UIViewBase, IViewDataUpdate
{
    /// <summary>
    /// Each access searches the children again; the result is not cached.
    /// </summary>
    public OnlineAwardsView onlineAward
    {
        get
        {
            return this.GetComponentInChildren<OnlineAwardsView>();
        }
    }
    public LoginAwardView loginAward
    {
        get
        {
            return this.GetComponentInChildren<LoginAwardView>();
        }
    }
    public WifiAwardsView wifiAward
    {
        get
        {
             return this.GetComponentInChildren<WifiAwardsView>();
        }

    }

    public bool UpdateData(params object[] args)
    {
        // args[0] must box an int or an UpdateType. A value matching no case does nothing, yet
        // still returns true.
        if ((int)args[0] == (int)UpdateType.Online)
        {
            onlineAward.updateState();
        }
        else if((int)args[0]==(int)UpdateType.Login)
        {
            loginAward.UpdatePanel();
        }
        else if ((int)args[0] == (int)UpdateType.Wifi)
        {
            wifiAward.UpdatePanel();
        }
        return true;
    }

    /// <summary>
    /// The declaration order fixes the values: Online 0, Login 1, Wifi 2.
    /// </summary>
    public enum UpdateType
    {
        Online,
        Login,
        Wifi
    }
}
