/*
 * Panel listing the manors that can be applied for. Enabling it requests the manor list, and
 * SetData passes one ManorInfo to each row in list order.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Config;

   
public class ApplyAreaView : MonoBehaviour
{
    public List<ApplyAreaItem> AreaList;
    public UILabel TxtApplyTip;
    // Use this for initialization
    private void Start()
    {
        TipsData tipsdata = ManagerTemplate<TipsManager>.instance.GetData(2853);
        if (tipsdata != null)
        {
            TxtApplyTip.text = tipsdata.content;
        }
        else
        {
            TxtApplyTip.text = string.Empty;
        }
    }

    /// <summary>
    /// Indexes manorInfo by row position, so the array needs at least AreaList.Count entries; any
    /// extra entries are ignored.
    /// </summary>
    internal void SetData(ManorInfo[] manorInfo)
    {
        for (int i = 0; i < AreaList.Count; i++)
        {
            AreaList[i].SetData(manorInfo[i]);
        }
    }

    void OnEnable()
    {
        Facade.Instance.SendNotification(GuildCommand.NAME, null, "GET_MANOR_LIST_INFO");
    }
}
