/*
 * Lists one reward row per world-boss damage reward config entry, sorted alphabetically by row
 * name, with a button that claims every claimable row. Enabling the panel requests the reward
 * state from the server; UpdateView refreshes each row and re-sorts the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;

public class WorldBossRewardView : Panel {
    public UIGrid gridItemList;
    public UIButton btnGetAll;
    public UIScrollView scrollView;
    public UILabel txtTips;
    public GameObject itemTemplate;

    private List<WorldBossRewardItem> itemViewList = new List<WorldBossRewardItem>();

    protected override void _Awake() {
        base._Awake();
        Pool.GetComponent<UIEventListener>(btnGetAll).onClick = OnClickGetAll;
        initRewardItemList();
    }
    protected override void _OnEnable() {
        base._OnEnable();
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.WORLD_BOSS_DAMA_REWARD_REQ);
    }
    public void UpdateView() {
        // Rows exist only after _Awake, so an earlier call does nothing.
        if (itemViewList.Count > 0) {
            itemViewList.ForEach(e => e.UpdateView());
            ResetPosition();
        }
    }
    private void initRewardItemList() {
        for (int i = 0; i < ManagerTemplate<DungeonsManager>.instance.nWorldBossRewardTbl.data.Count; i++) {
            GameObject go = NGUITools.AddChild(gridItemList.gameObject, itemTemplate);
            WorldBossRewardItem wbItem = go.GetComponent<WorldBossRewardItem>();
            wbItem.SetData(ManagerTemplate<DungeonsManager>.instance.nWorldBossRewardTbl.data[i], this,i);
            itemViewList.Add(wbItem);
        }
        gridItemList.sorting = UIGrid.Sorting.Alphabetic;
        gridItemList.Reposition();
        // The template is hidden only after cloning, because clones copy its active state.
        itemTemplate.gameObject.SetActive(false);
        // Get All starts disabled and is enabled if any row is claimable when the list is built.
        btnGetAll.isEnabled = false;
        itemViewList.ForEach(e => {
            if(e.CanGetReward()) {
                btnGetAll.isEnabled = true;
            }
        });
    }
    public void ResetPosition() {
        gridItemList.sorting = UIGrid.Sorting.Alphabetic;
        gridItemList.Reposition();
    }
    void OnClickGetAll(GameObject go) {
        // Sends one claim request for each row whose status is 1.
        itemViewList.ForEach(e => {
            if (e.CanGetReward()) {
                e.GetReward();
            }
        });
    }
}
