/*
 * Binds a loop-scroll widget to one day's reward info by forwarding it to its OneDayLoginAward.
 * The config row for info.day fills the card. The claim state is applied only when the daily login
 * gift response exists and info.day does not exceed the length of its reward array.
 */
using UnityEngine;
using Config;
using NetProtocol;
using PrireLin.Managers;

public class OneDayLoginAwardScrollView : MonoBehaviour
{
    public OneDayLoginAward mOneDayLoginAward;
    private LoginRewardConfigTbl loginRewardTbl;

    public void SetData(PlayerLoginRewardDataInfo info)
    {
        InitItem(info);
    }

    public void InitItem(PlayerLoginRewardDataInfo info)
    {
        // A null info leaves the card showing whatever it held before.
        if (info == null)
        {
            return;
        }
        Config.LoginRewardData cfgData = GetCfgData(info.day);
        if (cfgData != null)
        {
            mOneDayLoginAward.setOneDayLoginPanelDeta(cfgData);
        }

        if (ManagerTemplate<DailyLoginGiftManager>.instance.responeData != null &&
            info.day <= ManagerTemplate<DailyLoginGiftManager>.instance.responeData.login_reward_data.Length)
        {
            mOneDayLoginAward.SetState(info);
        }
    }

    Config.LoginRewardData GetCfgData(int day)
    {
        // The config table is fetched lazily on first lookup and cached; a null result is fetched
        // again on the next call.
        if (null == loginRewardTbl)
        {
            loginRewardTbl = ManagerTemplate<LoginAwardManager>.instance.getLoginRewardTbl;
        }

        if (loginRewardTbl == null || loginRewardTbl.data == null)
        {
            return null;
        }

        return loginRewardTbl.data.Find(delegate(Config.LoginRewardData e)
        {
            return e.id == day;
        });
    }
}
