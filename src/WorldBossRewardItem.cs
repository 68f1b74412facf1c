/*
 * Shows one world-boss damage reward row with its first award item, the threshold title and
 * progress, and a claim button. SetData fills the static parts from config and then calls
 * UpdateView, which reads server state for this threshold. UpdateView renames the row with a
 * prefix for alphabetic grid sorting and raises the red-point event.
 */
using UnityEngine;
using NetProtocol;

public class WorldBossRewardItem : MonoBehaviour {
    public UILabel txtProgress;
    public UILabel txtItemName;
    public UILabel txtTitle;
    public UIButton btnGet;
    public ClonePrefab itemView;

    private Config.CfgWorldBossDamageAward cfgData;
    private NetProtocol.WbDmaType netData;
    private WorldBossRewardView _rewardView;
    private int _currentSortIndex;
    void Awake() {
        Pool.GetComponent<UIEventListener>(btnGet).onClick = OnGetClicked;
    }
    void OnGetClicked(GameObject go) {
        GetReward();
    }
    public void SetData(Config.CfgWorldBossDamageAward cfgWorldBossDamageAward, WorldBossRewardView rewardView,int index) {
        cfgData = cfgWorldBossDamageAward;
        _rewardView = rewardView;
        _currentSortIndex = index;
        CommonItemSlot item = (CommonItemSlot)itemView.instance;
        item.transform.localScale = Vector3.one * 0.7f;
        // Only the first entry of damAward is shown.
        Config.Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfgWorldBossDamageAward.damAward[0].type);
        CommonItem commonItem = new CommonItem(goodsCfg.id, -1);
        commonItem.isShowItemName = false;
        item.UpdateCommonItemSlot(commonItem, CommonItemSlot.ShowLevelType.strength);
        txtItemName.text = commonItem.item.itemcfg.goodsName + "x" + cfgWorldBossDamageAward.damAward[0].num;
        txtTitle.text = "今日输出达到" + SimpleCalculator.FormatNum_Tenthousand(cfgWorldBossDamageAward.damVal, "f0") + "[-]领取";
        UpdateView();
    }
    public void UpdateView() {
        netData = ManagerTemplate<DungeonsManager>.instance.GetWorldBossReward(cfgData.damVal);
        // Without server data for this threshold, progress counts as zero and the button stays
        // disabled.
        int nowDamageValue = netData == null ? 0 : netData.dam;
        string sRed = string.Empty;
        if (nowDamageValue == cfgData.damVal) {
            sRed = "[44fd6c]";
        }
        txtProgress.text = "[a3bed1]进度：" + sRed + SimpleCalculator.FormatNum_Tenthousand(nowDamageValue, "f1") + " / " + SimpleCalculator.FormatNum_Tenthousand(cfgData.damVal, "f1");
        // Status 1 means claimable; status 2 renames the row with prefix b so alphabetic sorting
        // puts it after the a rows.
        btnGet.isEnabled = netData != null && netData.status == 1;
        var prefix = "a";
        if (netData != null && netData.status == 2) {
            prefix = "b";
        }
        name = prefix + _currentSortIndex;
        PrireLin.Managers.EventManager.instance.DispatchEvent(ManagerTemplate<DungeonsManager>.instance,"UPDATE_WORLDBOSS_REWARD_REDPOINT");
    }
    public void GetReward() {
        // The button is disabled at once, before the request's result arrives.
        btnGet.isEnabled = false;
        NetProtocol.WorldBossDamaGetReq msg = new NetProtocol.WorldBossDamaGetReq();
        msg.cfg = netData.cfg_dam;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.WORLD_BOSS_DAMA_GET_REQ, msg);
    }
    public bool CanGetReward() {
        if(netData == null) {
            return false;
        }
        return netData.status == 1;
    }
}
