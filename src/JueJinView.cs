/*
 * Scene view for the gold-mining dungeon. While enabled it listens for player coin changes and
 * adds each positive change to a pending amount. On each UpdateData call it folds the pending
 * amount into a running total and shows that total in the info view, creating an item slot icon
 * the first time. ClickLab asks the server for the next monster wave while waves remain.
 */
using PrireLin.Managers;
using UnityEngine;
using NetProtocol;

public class JueJinView : DungeonSceneBase
{
    /// <summary>
    /// -1 means the "no reward" title has not been shown yet, 0 means nothing is pending, and a
    /// positive value is coins not yet added to the displayed total.
    /// </summary>
    private int mCurChangeCoinNum = -1;
    /// <summary>
    /// Running total of coins shown in the reward line. It only grows as pending amounts are folded
    /// in.
    /// </summary>
    private int mMaxChangeCoinNum;
    private CommonItemSlot mItemSlot;

    private Vector3 mSlotPosition = new Vector3(136, -100, 0);
    private string mTittle = "奖励统计 : ";

    protected override void OnEnableView()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "PLAYER_COIN_CHANGE", OnCoinChange);
    }

    protected override void OnDisableView()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "PLAYER_COIN_CHANGE", OnCoinChange);

        // Unity's overloaded == makes a destroyed slot compare equal to null, so UpdateData
        // creates a new one after the view is re-enabled.
        if (mItemSlot == null)
        {
            return;
        }

        GameObject.Destroy(mItemSlot.gameObject);
    }

    protected override void ClickLab(string name)
    {
        // No request is sent once the current wave has reached the maximum.
        if (ManagerTemplate<DungeonsManager>.instance.nDungeonWaveInfoResp.cur >= ManagerTemplate<DungeonsManager>.instance.nDungeonWaveInfoResp.max)
        {
            return;
        }

        ProtocolManager.instance.SendMessage(CommandCode.NEXT_WAVE_MON_REQ, null);

        // The message names the next wave: with cur at 2, it reads wave 3.
        if (isCanGetNextMonster())
        {
            SetExContent("第" + (ManagerTemplate<DungeonsManager>.instance.nDungeonWaveInfoResp.cur + 1) + "波怪兽来袭，请做好准备");
        }
    }

    protected override void UpdateData()
    {
        if (GetScrollInfoView() == null)
        {
            return;
        }

        GetScrollInfoView().UpdateTime(0, -1, null);

        if (mCurChangeCoinNum == -1)
        {
            // If the line cannot be set, the sentinel stays at -1 and the title is tried again on
            // the next update.
            if (!SetTimeBoCiEx(1, SetDefaultColor(mTittle + "暂无奖励")))
            {
                mCurChangeCoinNum = -1;
                return;
            }

            mCurChangeCoinNum = 0;
        }
        else if (mCurChangeCoinNum > 0)
        {
            if (GetScrollInfoView() == null || GetScrollInfoView().GetSpriteBG() == null)
            {
                return;
            }

            // Folds pending coins into the total before formatting.
            mMaxChangeCoinNum += mCurChangeCoinNum;

            string number = "       X";

            // Totals above 10000 are shown in units of 万 with one decimal. For example, 25000
            // shows "2.5万", while exactly 10000 shows "10000".
            if (mMaxChangeCoinNum > 10000)
            {
                number += (mMaxChangeCoinNum / 10000.0f).ToString("#0.0") + "万";
            }
            else
            {
                number += mMaxChangeCoinNum.ToString();
            }

            if (!SetTimeBoCiEx(1, SetDefaultColor(mTittle) + ColorConst.colorString06 + number + "[-]"))
            {
                // The fold is undone on failure so the same pending amount is added only once, on
                // a later successful update.
                mMaxChangeCoinNum -= mCurChangeCoinNum;
                return;
            }

            // Pending coins are cleared only after the line has been written.
            mCurChangeCoinNum = 0;

            if (mItemSlot == null)
            {
                // The slot is parented to the info view's background, then scaled to 0.4 and
                // placed at mSlotPosition.
                mItemSlot = ManagerTemplate<UIManager>.instance.createItemSlot(GetScrollInfoView().GetSpriteBG().gameObject, UIManager.ObjectType.OT_ITEM);

                if (mItemSlot != null)
                {
                    mItemSlot.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1);
                    mItemSlot.gameObject.transform.localPosition = mSlotPosition;
                    mItemSlot.UpdateSlot(299990L, null);
                }
            }
        }
    }

    void OnCoinChange(params object[] args)
    {
        int change = (int)args[0];
        // Max(0, …) turns the -1 sentinel into 0 and ignores negative changes. For example,
        // pending -1 with a change of 500 gives 500, and a later change of -200 leaves it at 500.
        mCurChangeCoinNum = Mathf.Max(0, mCurChangeCoinNum) + Mathf.Max(0, change);
    }

    private bool isCanGetNextMonster()
    {
        bool canGet = false;
        // Returns false when there is no mDGSSR data or no mining dungeon config.
        if (ManagerTemplate<GuildManager>.instance.mDGSSR != null) {
            Config.DungeonTemplate curMapCfg = ManagerTemplate<GuildManager>.instance.GetNuggetDungeonEnterCfg();
            if (curMapCfg != null)
            {
                // True when fewer monsters remain than the config's monLimit. For example, max 30,
                // current 25 and limit 10 give 5 < 10, so it is true.
                if (ManagerTemplate<DungeonsManager>.instance.allMaxMonNum - ManagerTemplate<DungeonsManager>.instance.allCurMonNum < curMapCfg.monLimit)
                {
                    canGet = true;
                }
            }
        }
        return canGet;
    }
}
