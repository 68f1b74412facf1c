/*
 * Fills one King PK reward row from a CfgPkKingReward. Each reward entry gets a clone of the
 * itemTem slot under itemGrid at 0.7 scale. The name label depends on whether there is one reward
 * or several, and the description goes to txtTitle.
 */
using UnityEngine;
using NetProtocol;
using Config;

public class PkKingRewardItem : MonoBehaviour {

    public UILabel txtProgress;
    public UILabel txtItemName;
    public UILabel txtTitle;
    public UIButton btnGet;
    public UIGrid itemGrid;
    public CommonItemSlot itemTem;
    public CfgPkKingReward rewardCfg;

    void Awake()
    {
        // Registered in Awake, so the handler is in place before any Start runs.
        Pool.GetComponent<UIEventListener>(btnGet).onClick = OnClickGetRewardBtn;
    }

    void OnClickGetRewardBtn(GameObject go)
    {
    }
    
    public void UpdateItemView()
    {
    }

    public void SetData(CfgPkKingReward _rewardCfg)
    {
        rewardCfg = _rewardCfg;
        // One slot clone per reward entry; the template itself is hidden after the loop.
        for (int i = 0; i < _rewardCfg.reward.Count; i++)
        {
            GameObject itemCell = GameObject.Instantiate(itemTem.gameObject);
            itemCell.transform.parent = itemGrid.transform;
            itemCell.transform.localPosition = Vector3.zero;
            CommonItemSlot slot = itemCell.GetComponent<CommonItemSlot>();
            slot.transform.localScale = Vector3.one * 0.7f;
            // The reward's type field is used as the goods id for the config lookup.
            Config.Goodscfg item = ManagerTemplate<ItemManager>.instance.GetGoodsCfg( _rewardCfg.reward[i].type);
            CommonItem cItem = new CommonItem(item.id);
            cItem.isShowItemName = false;
            // With several rewards, each slot shows its own count and the shared name label is
            // cleared. With a single reward, the slot shows the full item with its strength level,
            // and the label reads name x count, for example "Sword x2" for an item named Sword
            // with num 2.
            if(_rewardCfg.reward.Count >1)
            {
                slot.UpdateSlotWithNum(cItem.item.itemcfg.id, Vector3.zero, _rewardCfg.reward[i].num);
                txtItemName.text = string.Empty;
            }
            else
            {
                slot.UpdateCommonItemSlot(cItem, CommonItemSlot.ShowLevelType.strength);
                txtItemName.text = cItem.item.itemcfg.goodsName + "x" + _rewardCfg.reward[i].num;
            }
         
        }
        itemTem.gameObject.SetActive(false);
        // Repositions the grid once, after all clones are parented.
        itemGrid.gameObject.GetComponent<UIGrid>().Reposition();
        //设置奖励描述
        txtTitle.text = _rewardCfg.desc;
    }

}
