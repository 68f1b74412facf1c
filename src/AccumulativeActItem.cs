/*
 * Shows one accumulation-reward row: a description, the reward goods for the player's career, and
 * a claim button whose state comes from the server status. updateInfo fills the row from a server
 * reward and its config entry. Clicking the button sends a claim request, with activityType and
 * the config id, through the PureMVC facade.
 */
using NetProtocol;
using PrireLin.Managers;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

class AccumulativeActItem : MonoBehaviour
{
    public UILabel descLab;

    public UIButton getRewardBtn;

    public PoolViewItem poolReward;

    Config.RechargeConsumeActivityRewardData _info;

    public byte activityType;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(getRewardBtn).onClick = OnGetReward;
    }

    void OnGetReward(GameObject go)
    {
        // The button is disabled and marked as claimed before the request is sent, so a second
        // click cannot resend it. A later updateInfo call resets it from the server status.
        getRewardBtn.isEnabled = false;
        getRewardBtn.SetButtonLabel("已领取");

        ExchangeAccumulationRewardReq req = new ExchangeAccumulationRewardReq();
        req.type = activityType;
        req.reward_id = (byte)_info.id;

        Facade.Instance.SendNotification(ActivityCommand.NAME, req, "GET_ACCUMULATION_REWARD");
    }

    public void updateInfo(NewActivityReward reward, Config.RechargeConsumeActivityRewardData info)
    {
        updateReward(info);
        // Only status 1 enables the button. Status 2 shows the claimed label, and any other status
        // shows the plain claim label on a disabled button.
        getRewardBtn.isEnabled = reward.status == 1;
        if (reward.status == 2) getRewardBtn.SetButtonLabel("已领取");
        else getRewardBtn.SetButtonLabel("领取");
    }

    void updateReward(Config.RechargeConsumeActivityRewardData info)
    {
        // If the config id is the same as last time, the pool is not cleared and rebuilt.
        if (_info != null && _info.id == info.id) return;
        _info = info;
        descLab.text = _info.desc;

        poolReward.Init();
        // Only the goods entry whose career exactly equals the player's career is shown.
        _info.rewardGoods.Find(e => e.career == PlayerManager.me.career).goods.ForEach(createRewardItem);
        poolReward.Reposition();
    }

    void createRewardItem(Config.RechargeConsumeActivityRewardGoods goods)
    {
        if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(goods.goodsId)) return;

        ClonePrefab clonePrefab = poolReward.Add<ClonePrefab>();
        clonePrefab.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        CommonItemSlot cipItem = clonePrefab.GetObject<CommonItemSlot>();
        CommonItem ci = new CommonItem(goods.goodsId, (short)goods.number);
        ci.hasBorder = true;
        cipItem.UpdateCommonItemSlot(ci, CommonItemSlot.ShowLevelType.strength);
    }
}
