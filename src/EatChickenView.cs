/*
 * Shows the eat-food activity panel. SetInfo fills fixed texts, sets the button state and creates
 * one reward slot, but only on its first call; later calls change nothing, including the button.
 * eat sends a RewardCommand notification with REWARD_EATFOOD and disables the button.
 */
using UnityEngine;
using Config;
using PureMVC.Patterns;

public class EatChickenView : UIViewBase {
    
    public UIButton nEat;
    public UILabel nLV;
    public UILabel nTime;
    public UILabel nContent;
    public GameObject nTempTrasPos;
    public GameObject nTipsPos;
    private CommonItemSlot mTrasCommonItemSlot ;
    /// <summary>
    /// Guard counter. It becomes 1 after the first SetInfo, which stops later calls from creating
    /// another slot.
    /// </summary>
    int _index = 0;

    public void SetInfo(bool CanEat)
    {
        if (_index == 0)
        {
            nLV.text = "[20ff00]" + "无限制[-]";

            nTime.text = "[20ff00]12:00-14:00  , 18:00-20:00[-]";
            nContent.text = "活动开启后，领取即可获得体力值奖励";

            nEat.isEnabled = CanEat;

            Vector3 locpos = nTempTrasPos.transform.localPosition;

            CommonItemSlot item = ManagerTemplate<UIManager>.instance.createItemSlot(nTempTrasPos, UIManager.ObjectType.OT_ITEM);
            item.gameObject.transform.localPosition = locpos;

            mTrasCommonItemSlot = item;
            mTrasCommonItemSlot.UpdateSlotWithNum(299997, nTipsPos.transform.localPosition + Vector3.left * 100, -1, mTrasCommonItemSlot.txtItemName, true,-1,false);
            mTrasCommonItemSlot.gameObject.SetActive(true);
            _index ++;
            // The click flag is set before the highlight refresh so the refresh sees it.
            ManagerTemplate<DungeonsManager>.instance.is_HHSY_Click = true;
            ManagerTemplate<DungeonsManager>.instance.UpdateShineFor_RiChang();
        }
    }

    public void eat()
    {
        Facade.Instance.SendNotification(RewardCommand.NAME, null, ProtocolNotes.REWARD_EATFOOD);
        nEat.isEnabled = false;
    }
}
