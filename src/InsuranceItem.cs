/*
 * Shows the insurance row for one equipment slot. InsurancePanle calls SetInfo with the equipped
 * item, its insurance config, the times already insured and the slot type. The row then shows cost
 * and count and keeps an item slot in step with the equipment. A buy click checks the count
 * against insureMax and the player's gold against the insure price before sending the type through
 * ItemManager.BuyInsureTime. When gold is short, it shows a tip and opens the charge jump panel
 * instead.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// 一个单独的投保物件
/// </summary>
public class InsuranceItem : MonoBehaviour
{
    //投保按钮
    public UIButton nBuy;
    //购买消耗显示 
    public UILabel nCost;
    //已投保次数 
    public UILabel nTimes;
    //位置
    public GameObject nIcoPos;

    //对应装备
    CommonItemSlot equip;
    //对应需要的投保信息
    InvGameItem mEva;
    //对应配置信息
    Config.EquipInsureConfig cfginfo;
    /// <summary>
    /// Slot type from the insurance config lookup, sent back as the request's type.
    /// </summary>
    byte typeinfo;
    /// <summary>
    /// Times already insured, compared with insureMax when buy is clicked.
    /// </summary>
    int timeinfo;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nBuy).onClick = OnClickbtnBuy;
    }

   
    void OnClickbtnBuy(GameObject go)
    {
        if (cfginfo != null)
        {
            if (timeinfo < cfginfo.insureMax)
            {
                if (PlayerManager.me.gold >= cfginfo.insureMoney.number)
                {
                    NetProtocol.PlayerEquipInsureReq send_info = new PlayerEquipInsureReq();
                    //索引
                    send_info.type = typeinfo;
                    //发协议
                    ManagerTemplate<ItemManager>.instance.BuyInsureTime(send_info);
                }
                else
                {
                    TipsManager.ShowTip(232);
                    CloseParam nCloseParam = new CloseParam();
                    nCloseParam.name = "UI/Prefab/BackPack/RoleComPanel";
                    nCloseParam.funEx = "2";
                    JumpChargePanel.Show(nCloseParam);
                }
            }
            else
            {
                TipsManager.ShowTip("已达最大投保次数!");
            }
        }
    }

    /// <summary>
    /// 设置投保信息
    /// </summary>
    /// <param name="iv">象征概念的装备</param>
    /// <param name="cfg">对应投保信息</param>
    /// <param name="timez">已保险次数</param>
    /// <param name="typez"> 索引 </param>
    public void SetInfo(InvGameItem iv, Config.EquipInsureConfig cfg, int timez, byte typez)
    {
        cfginfo = cfg;
        typeinfo = typez;
        timeinfo = timez;

        if (cfginfo != null)
        {
            nCost.text = "---";
            nTimes.text = "         ---";
            nCost.text = cfginfo.insureMoney.number.ToString();
            string sttr = string.Empty;
            // The count is red at exactly 1, green above 1, and has no colour tag at 0 or below.
            if (timez == 1)
            {
                sttr = "[ff0000]";
            }
            else if (timez > 1)
            {
                sttr = "[00ff00]";
            }
            nTimes.text = sttr + "投保次数:" + timez.ToString() + "/" + cfginfo.insureMax.ToString() + "[-]";
        }

        // The item slot is refreshed only when a different item object arrives, compared by
        // reference.
        if (mEva != iv)
        { 
            RefreshItem(iv);
            if (iv != null)
            {
                
                equip.UpdateCommonItemSlot(iv, true, false, false, CommonItemSlot.ShowLevelType.strength, true);
            }
            mEva = iv;
        }
    }
    /// <summary>
    ///  刷新装备
    /// </summary>
    /// <param name="iv"></param>
    void RefreshItem(InvGameItem iv)
    {
        // A non-null item creates the slot once at nIcoPos; a null item destroys an existing slot.
        if (iv != null)
        { 
            if (equip == null)
            {
                equip = ManagerTemplate<UIManager>.instance.createItemSlot(nIcoPos, UIManager.ObjectType.OT_ITEM);
                equip.gameObject.transform.localPosition = nIcoPos.transform.localPosition;
            }
        }
        else
        {
            //隐藏
            if (equip != null)
            {
                Destroy(equip.gameObject);
            }
        }
    }

    
}
